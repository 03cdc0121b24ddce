/*
 * Adds the configured powers to the player and starts floor repair on activation; clearing removes
 * those powers and stops the repair.
 */
using UnityEngine;
public class Buff_RepairFloor : Buff {

    [PowerMask]
	public	int	powers;

    protected override void _ActiveBuffImpl()
    {
        MGameMain.GetInstance().Player.AddPowers(powers);

        MGameMain.GetInstance().gameFlow.StartRepairFloor();
    }



    protected override void _ClearBuff()
    {
        MGameMain.GetInstance().Player.RemovePowers(powers);
        MGameMain.GetInstance().gameFlow.StopRepairFloor();
    }
}
