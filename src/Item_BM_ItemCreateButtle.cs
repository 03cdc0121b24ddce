/*
 * On pickup, raises the boss-mode event with buttleIndex and this item's local position.
 */
using UnityEngine;

public class Item_BM_ItemCreateButtle : ItemBase
{
	public int buttleIndex;
	
	protected override void ActivateFunction ()
	{
		base.ActivateFunction ();
		GameEventCanter.GetInstance().TriggerEvent_BossMode_FireButtleForGainItem(buttleIndex,myTransform.localPosition);
	}
}
