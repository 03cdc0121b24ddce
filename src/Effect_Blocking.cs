/*
 * Pops a sprite in with a bouncing shrink from triple size and holds it for duration seconds. It
 * then fades and grows the sprite over 0.1 s before returning it to the pool.
 */
using UnityEngine;

public class Effect_Blocking : Effect {
	public float scaleTime=0.333f;
	public float duration=1;
	public float alpha=1;
	private SpriteRenderer spriteRenderer;
	private GameObject myGameObject;
	
	private Transform myTransform;
	
	private Color color;
	
	
	void Awake(){
		spriteRenderer=renderer as SpriteRenderer;
		myGameObject=gameObject;	
		myTransform=transform;
	}
	
	public override void StartEffect ()
	{
		color=spriteRenderer.color;
		color.a=alpha;
		spriteRenderer.color=color;
	
		iTween.ScaleFrom(myGameObject,iTween.Hash("scale",new Vector3(3,3,3),"time",scaleTime,"easetype",iTween.EaseType.easeOutBounce));
		Invoke("OverEffect",duration);	 					
	}

	public override void OverEffect ()
	{
		base.OverEffect ();
		iTween.ValueTo(myGameObject,iTween.Hash("from",1f,"to",0f,"time",0.1f,"onupdate","OverValueUpdate","oncomplete","OverValueComplete"));
	}
	void OverValueUpdate(float vaule){
		// At v = 0.5 the alpha is half of alpha and the scale is 1.5; at v = 0 the scale reaches
		// 2.
		color.a=alpha*vaule;
		spriteRenderer.color=color;
		myTransform.localScale=Vector3.one*( 2-vaule);
	}
	void OverValueComplete(){
		ObjectFactory.DeteleObject(this);	
	}
	
	#region PoolObject Implements
	public override void ResetObject ()
	{
		used=true;
		myGameObject.SetActive(true);
		// White restores full alpha; StartEffect then applies alpha.
		spriteRenderer.color=Color.white;
		if(FollowStageMove)
			MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
	}
	public override void Uninstall (System.Action onComplete){
		used=false;
		myTransform.localPosition=Vector3.zero;
		// Resets the scale of 2 left by the fade, so the next ScaleFrom animates back to one.
		myTransform.localScale=Vector3.one;
		if(FollowStageMove)
			MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
		myGameObject.SetActive(false);
		if(onComplete!=null)
			onComplete();
	}
	#endregion
}
