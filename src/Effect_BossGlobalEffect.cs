/*
 * Lets callers pick the animation, loop count and speed of an inherited sprite effect.
 */
using UnityEngine;

public class Effect_BossGlobalEffect : Effect_XSpritePlay, IBossEffect {
	private float baseFps;
	protected override void Awake(){
		base.Awake();
		// Speeds scale this saved rate, so repeated calls don't compound.
		baseFps=xSprite.frameSpeed;
	}
	
	public void SetAnimation(int id,int loop,float speed){
		xSprite.Action=id;
		xSprite.LoopTimes=loop;
        xSprite.frameSpeed=baseFps*speed;
	}	
	
	public void StartEffect(bool loop,float speed)	{
		xSprite.LoopTimes=loop?0:1;
        xSprite.frameSpeed=baseFps*speed;
		StartEffect();
	}	
}
