/*
 * A pooled animated sprite that restarts its frame sequence and slides in from x -215 to its
 * placed position. Ending it pauses the animation and returns it to the pool.
 */
using UnityEngine;

public class Effect_Arena : Effect {
	protected XSprite xSprite;
	protected MeshRenderer meshRenderer;

	protected virtual void Awake(){
		xSprite=GetComponent<XSprite>();
		meshRenderer=renderer as MeshRenderer;
	}
	public override void StartEffect ()
	{
		xSprite.SequenceFrame=0;
		xSprite.Play(false);
		//动画
		Vector3 pos= CacheTranform.localPosition;
		// Only x and y are kept here, so z is 0 until the tween restores the saved position.
		CacheTranform.localPosition=new Vector3(-215,pos.y);
		// EaseOutBack overshoots the target slightly before settling, over 0.5 s.
		Holoville.HOTween.HOTween.To(CacheTranform,0.5f,new Holoville.HOTween.TweenParms().Prop("localPosition",pos).Ease(Holoville.HOTween.EaseType.EaseOutBack));
	}
	
	public override void OverEffect ()
	{
		base.OverEffect ();
		xSprite.Pause ();
		ObjectFactory.DeteleObject (this);
	}
	
	#region PoolObject Implements
	public override void ResetObject ()
	{
		used=true;
		meshRenderer.enabled=true;
		xSprite.enabled=true;
		if(FollowStageMove)
			MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
	}
	public override void Uninstall (System.Action onComplete)	{
		if(FollowStageMove)
			MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
		used=false;
		meshRenderer.enabled=false;
		xSprite.enabled=false;
		if(onComplete!=null)
			onComplete();
	}
	#endregion
}
