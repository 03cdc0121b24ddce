/*
 * Invincibility buff: activation adds the configured powers to the player and starts its flashing;
 * clearing removes both.
 */
using UnityEngine;

//无敌buff
public class Buff_Unbeatable : Buff {

	[PowerMask]
	public	int	powers;
	private	GameCharacter	role;
	
	protected override void _ActiveBuffImpl ()
	{
		role = MGameMain.GetInstance ().Player;
		role.AddPowers (powers);
		role.StartFlash ();
	}
	
	protected override void _ClearBuff ()
	{
		role.RemovePowers (powers);
		role.StopFlash ();
	}
}
