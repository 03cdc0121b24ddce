using UnityEngine;
using System.Collections;

/// <summary>
/// Spins a sprite about its z axis at rotateSpeed degrees per second until OverEffect, which stops
/// the spin and returns the sprite to the pool.
/// </summary>
public class Effect_BonusShine : Effect {
	public SpriteRenderer spriteRenderer;
	public int rotateSpeed=360;
	IEnumerator coro;
	public override void StartEffect ()
	{
		// The enumerator is kept so this exact coroutine can be stopped later.
		coro=CoroUpdate();
		StartCoroutine(coro);
	}
	public override void OverEffect ()
	{
		base.OverEffect ();
		StopCoroutine(coro);
		coro=null;
		ObjectFactory.DeteleObject(this);
	}
	
	public override void ResetObject ()
	{
		used=true;
		spriteRenderer.enabled=true;
	}
	public override void Uninstall (System.Action onComplete)
	{
		used=false;
		spriteRenderer.enabled=false;
		Transform.parent=MGameMain.GetInstance().effectLayer;
		if(onComplete!=null)
			onComplete();
	}
		
	IEnumerator CoroUpdate(){
		while(true){
			Transform.Rotate(Vector3.forward,rotateSpeed*Time.deltaTime);
			yield return 0;
		}
	}	
}
