/*
 * On pickup, raises the bonus-time-up event with addedTime, which defaults to one second.
 */
using UnityEngine;

public class Item_BonusTimeUp : ItemBase
{

	public float addedTime=1.0f;
	
	protected override void ActivateFunction ()
	{
		base.ActivateFunction ();
		GameEventCanter.GetInstance().TriggerEvent_MGame_BonusTimeUp(addedTime);
	}
}
