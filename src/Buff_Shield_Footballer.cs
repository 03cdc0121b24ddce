/*
 * Shield buff. Activation adds powers to the player, attaches a shield effect to the player's
 * transform and loops the shield sound. Clearing removes the powers, swaps the loop for a
 * disappear sound and ends the effect.
 */
using UnityEngine;

//护盾集合buff
public class Buff_Shield_Footballer : Buff
{
	public Effect	shildEffect;
	public Effect	shildOldEffect;
	[PowerMask]
	public	int	powers;
	GameCharacter	role;
	Transform		roleTransform;
	Effect		effect;
	
	protected override void _ActiveBuffImpl ()
	{
		base._ActiveBuffImpl ();
		role = MGameMain.GetInstance ().Player;
		role.AddPowers (powers);
		roleTransform = role.transform;
		// When the game setting supUseNewShieldEffect is true, shildEffect is used; otherwise
		// shildOldEffect is used.
		Effect prefab = (GameData.GetInstance().supUseNewShieldEffect) ? shildEffect : shildOldEffect;
		effect = ObjectFactory.CreateObject(prefab, roleTransform) as Effect;
		// The effect is raised half the character box height above the pivot, so a box 100 tall
		// puts it at y = 50.
		effect.transform.localPosition = new Vector2(0, role.generalBoxSize.y * 0.5f);
		effect.transform.localScale = Vector3.one;
		
		effect.StartEffect();
		
		AudioManager.Instance ().PlayLoop (AudioIDManager.Single.shieldBuffAudio, true);
	}
	
	protected override void	_ClearBuff ()
	{
		base._ClearBuff ();
		role.RemovePowers (powers);
		
		AudioManager.Instance ().StopLoop (AudioIDManager.Single.shieldBuffAudio);
		AudioManager.Instance ().Play (AudioIDManager.Single.shieldDisappearAudio);
		if(effect){
			effect.OverEffect();
		}
	}
	
	protected override void _ActiveAfterDisposal ()
	{
		// Once the buff's disposal step runs, a living player gets an unbeatable buff; a dead one
		// does not.
		if (!role.IsDead)
			role.AddUnbeatableBuff ();
	}
}
