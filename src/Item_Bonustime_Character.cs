/*
 * Item whose pickup only runs the base scoring and effects, with no extra function.
 */
using UnityEngine;

public class Item_Bonustime_Character : ItemBase
{
	public int characterID;
	
	protected override void ActivateFunction ()
	{
	}
	
}
