/*
 * Stealth buff. Activation gives the player powers, enters stealth and loops the stealth sound;
 * clearing reverses all three. During the end warning the player flashes, and the flashing flag
 * makes StopFlash run only if StartFlash did.
 */
using UnityEngine;

//隐身buff
public class Buff_Stealth : Buff
{
	[PowerMask]
	public	int	powers;
	GameCharacter	role;
	bool	flashing;
	
	protected override void _ActiveBuffImpl ()
	{
		role = MGameMain.GetInstance ().Player;
		role.AddPowers (powers);
		role.StealthEnter ();
		
		
		AudioManager.Instance ().PlayLoop (AudioIDManager.Single.stealthBuffAudio, true);
	}
	
	protected override void _ClearBuff ()
	{
		role.RemovePowers (powers);
		
		role.StealthOver ();
		
		role = null;
		
		
		AudioManager.Instance ().StopLoop (AudioIDManager.Single.stealthBuffAudio);
	}
	
	protected override void _OpenOverTip ()
	{
		base._OpenOverTip ();
		role.StartFlash ();
		flashing = true;
	}
	
	protected override void _CloseOverTips ()
	{
		base._CloseOverTips ();
		
		if (flashing) {
			role.StopFlash ();
			flashing = false;
		}
	}

}
