/*
 * Passes its radius, base IDs, new ID and effect prefab to the game flow's SJerry routine, and
 * stops that routine on clear.
 */
using UnityEngine;

public class Buff_Sjelly : Buff {
    public	string[]	baseIDs;
	public	string		newID;
	public	Effect		changEffectPrefab;
    public float changRadius = 500;

    protected override void _ActiveBuffImpl()
    {
        MGameMain.GetInstance().gameFlow.StartSJerry((int)changRadius, baseIDs, newID, changEffectPrefab);
    }

    protected override void _ClearBuff()
    {
        MGameMain.GetInstance().gameFlow.StopSJerry();
    }
}
