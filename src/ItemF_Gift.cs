/*
 * Fly item whose pickup adds one to the fly-gift counter.
 */
using UnityEngine;

public class ItemF_Gift : Item_FlyItem
{
	protected override void ActivateFunction()
	{
		gameData.GettedFlyGift++;
	}
}
