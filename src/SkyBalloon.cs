/*
 * A pickup that drifts left by flowsky.skySpeed every unpaused frame, ignoring the distance passed
 * in, then checks whether it has left the screen. ResetObject caches the transform that SetPos
 * writes to, so a reset must come before SetPos.
 */
using UnityEngine;
using Holoville.HOTween;

public class SkyBalloon : ItemBase {
	[HideInInspector] public int[] with;
	public FlowSkyState flowsky;
	
	private Transform _tf;

    public SkyBalloon()
        : base()
    {
	}
	
	public override void ResetObject(){
		base.ResetObject();
		_tf = transform;
	}
	
	public void SetPos(float x,float y){
		_tf.localPosition = new Vector2(x,y);
	}
	
	public override void Move (float worldMovedDis){
		if(Time.timeScale == 0){return;}
		CacheTranform.Translate(new Vector2(-flowsky.skySpeed,0));
		CheckOutScreen();
	}
	
	protected override void SetSize(){
		spriteWidth = 10;
		spriteHeight = 10;
	}
	
	public override void PickItem(){
		base.PickItem();
	}
}
