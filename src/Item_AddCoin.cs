/*
 * Adds baseCoin to the run's coin total on pickup, on top of any table values.
 */
using UnityEngine;

public class Item_AddCoin : ItemBase
{
	public float baseCoin;
	
	protected override void ActivateFunction ()
	{
		GameData.GetInstance().Once_coin+=baseCoin;
	}
}
