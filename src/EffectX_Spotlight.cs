/*
 * A pooled effect with no start behaviour of its own; ending it returns it to ObjectFactory.
 */
using UnityEngine;

public class EffectX_Spotlight : Effect {
	private GameObject myGameObject;
	private Transform myTransform;

	void Awake(){
		myGameObject=gameObject;
		myTransform=transform;
	}

	public override void StartEffect ()
	{
	}	
	public override void OverEffect ()
	{
		base.OverEffect ();
		ObjectFactory.DeteleObject (this);
	}
	
	#region PoolObject Implements
	public override void ResetObject ()
	{
		used=true;
		myGameObject.SetActive(true);
	}
	public override void Uninstall (System.Action onComplete)
	{
		myGameObject.SetActive(false);
		used=false;
		if(onComplete!=null)
			onComplete();
	}
	#endregion
	
	#region PoolMonobehavior Implements
	public override bool Prestrain ()
	{
		// Prestrain parks it far off screen at (5000,5000), runs it, and schedules OverEffect one
		// second later so it goes back to the pool.
		myTransform.localPosition=new Vector2(5000,5000);
		StartEffect();
		Invoke("OverEffect",1f);
		return false;
	}
	#endregion
}
