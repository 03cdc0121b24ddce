/*
 * Plays the bubble and smoke animations together from frame 0, and returns the effect to the pool
 * once the bubble's loops are done.
 */
using UnityEngine;

public class Effect_ChangeBubble : Effect {
	public XSprite bubbleSprite,smokeSprite;
	private MeshRenderer bubbleRenderer,smokeRenderer;
	
	void Awake(){
		bubbleRenderer=bubbleSprite.renderer as MeshRenderer;
		smokeRenderer=smokeSprite.renderer as MeshRenderer;
	}
	
	public override void StartEffect ()
	{
		bubbleSprite.SequenceFrame=0;
		bubbleSprite.Play(false);
		smokeSprite.SequenceFrame=0;
		smokeSprite.Play(false);
		if(bubbleSprite.LoopTimes!=0)
			StartCoroutine(VTools.WaitInvoke(bubbleSprite.TotalFrameInCurrentAction/bubbleSprite.frameSpeed*bubbleSprite.LoopTimes,OverEffect));
	}
	public override void OverEffect ()
	{
		base.OverEffect ();
		ObjectFactory.DeteleObject(this);
	}
	
	#region PoolObject Implements
	public override void ResetObject ()
	{
		used=true;
		bubbleSprite.enabled=true;
		bubbleRenderer.enabled=true;
		smokeSprite.enabled=true;
		smokeRenderer.enabled=true;
	}
	public override void Uninstall (System.Action onComplete)
	{
		used=false;
		// Stops any pending timed end.
		StopAllCoroutines();
		bubbleSprite.enabled=false;
		bubbleRenderer.enabled=false;
		
		smokeSprite.enabled=false;
		smokeRenderer.enabled=false;
		if(onComplete!=null)
			onComplete();
	}
	#endregion
	
}
