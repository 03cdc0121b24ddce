/*
 * Sweeps an animated sprite horizontally across the screen at its current height, then returns it
 * to the pool.
 */
using UnityEngine;

public class Effect_BossComeOn_Fly : Effect {
	public float flyTime=1f;
	public XSprite xSprite;
	float saveY;
	Renderer myRenderer;
	
	void Awake(){
		myRenderer=renderer as Renderer;
	}
	public override void StartEffect ()
	{
		saveY=Transform.localPosition.y;
		Transform.localPosition=new Vector2(-100f,saveY);
		
		// Moves from x -100 to x 1350 over flyTime, with z ending at 0; the tween's completion
		// calls OverEffect.
		Holoville.HOTween.HOTween.To(Transform,flyTime,new Holoville.HOTween.TweenParms().Prop("localPosition",new Vector3(1350,saveY)).OnComplete(OverEffect));	
	}
	public override void OverEffect ()
	{
		base.OverEffect();
		ObjectFactory.DeteleObject(this);
	}
	
	#region PoolObject Implements
	public override void ResetObject ()
	{
		used=true;
		xSprite.enabled=true;
		myRenderer.enabled=true;
	}
	public override void Uninstall (System.Action onComplete)
	{
		used=false;
		xSprite.enabled=false;
		myRenderer.enabled=false;
		if(onComplete!=null)
			onComplete();
	}
	#endregion
}
