/*
 * Adds diamondNum diamonds on pickup and reports a score of zero.
 */
using UnityEngine;

public class Item_Diamond : ItemBase
{
	public int diamondNum;
	

	protected override void ActivateFunction ()
	{
		base.ActivateFunction ();
		gameData.Once_Diamond+=diamondNum;
	}
	
	public override int GetItemScore ()
	{
		return 0;
	}
	
}
