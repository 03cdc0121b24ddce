/*
 * Applies addedBuff to the player on pickup, passing duration when it is set and using the
 * overload without a duration when it is null.
 */
using UnityEngine;

public class Item_AddBuff : ItemBase
{
	public Buff addedBuff;
	
	protected override void ActivateFunction ()
	{
		if(addedBuff!=null){
			if(duration==null)
			   MGameMain.GetInstance().Player.ApplyBuff(addedBuff);
			else
				MGameMain.GetInstance().Player.ApplyBuff(addedBuff,duration.Value);
		}
	}
}
