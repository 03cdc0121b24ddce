/*
 * Adds the configured powers to the player when the skill buff activates and removes them when it
 * clears.
 */
using UnityEngine;

//武志技能
public class Buff_TakeshiSkill : Buff
{
	[PowerMask]
	public	int	powers;
	private	GameCharacter	role;
	
	protected override void _ActiveBuffImpl ()
	{
		role = MGameMain.GetInstance().Player;
		role.AddPowers (powers);
	}

	protected override void _ClearBuff ()
	{
		role.RemovePowers (powers);
	}
}
