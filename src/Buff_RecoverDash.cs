/*
 * Adds the configured powers to the player when the buff activates and removes the same powers
 * when it is cleared.
 */
using UnityEngine;

//玩家技能时间恢复
public class Buff_RecoverDash : Buff
{
	[PowerMask]
	public	int	powers;
	private GameCharacter	role;
	
	protected override void _ActiveBuffImpl ()
	{
		role = MGameMain.GetInstance().Player;
		role.AddPowers(powers);
	}

	protected override void _ClearBuff ()
	{
		role.RemovePowers(powers);
	}

}
