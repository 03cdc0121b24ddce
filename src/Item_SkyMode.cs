/*
 * On pickup, switches the game flow into bonus time.
 */
using UnityEngine;

public class Item_SkyMode : ItemBase
{

	protected override void ActivateFunction ()
	{
		MGameMain.GetInstance().gameFlow.EnterBonusTime();
	}
}
