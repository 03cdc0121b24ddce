/*
 * Fades a tiled sprite in to cover the screen, and on ending fades it back out before returning it
 * to the pool.
 */
using UnityEngine;

public class Effect_BossScreenMask : Effect {
	public SpriteRenderer spriteRenderer;
	public float inDuration=0.5f;
	private Color spcolor;
	void Awake(){
		spcolor=spriteRenderer.color;
	}
	
	public override void StartEffect ()
	{
		// The scale counts how many sprite widths and heights cover a 1136-wide, gameHeight-high
		// area, rounded up; a 100-wide sprite gives 12.
		Transform.localScale=new Vector3(Mathf.CeilToInt(1136/spriteRenderer.sprite.textureRect.width),Mathf.CeilToInt(MGameMain.GetInstance().gameHeight/spriteRenderer.sprite.textureRect.height),1);
		
		spcolor.a=0;
		spriteRenderer.color=spcolor;
		// The alpha is 0 on the renderer but 1 in the tween target, so the tween fades the sprite
		// in.
		spcolor.a=1;
		Holoville.HOTween.HOTween.To(spriteRenderer,inDuration,new Holoville.HOTween.TweenParms().Prop("color",spcolor).Ease(Holoville.HOTween.EaseType.EaseOutQuad));	
	}
	public override void OverEffect ()
	{
		base.OverEffect ();
		spcolor.a=0;
		Holoville.HOTween.HOTween.To(spriteRenderer,inDuration,new Holoville.HOTween.TweenParms().Prop("color",spcolor).Ease(Holoville.HOTween.EaseType.EaseOutQuad).OnComplete(OutOver));
	}
	void OutOver(){
		ObjectFactory.DeteleObject(this);
	}
	#region PoolObject Implements
	public override void ResetObject ()
	{
		used=true;
	}
	public override void Uninstall (System.Action onComplete)
	{
		used=false;
		if(onComplete!=null)
			onComplete();
	}
	#endregion
}
