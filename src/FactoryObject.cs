/*
 * Pooled object with lazily cached GameObject and Transform accessors: ResetObject marks it used
 * and activates it, while Uninstall resets, deactivates and releases it before invoking the
 * callback.
 */
using UnityEngine;
using System;

public class FactoryObject : PoolMonoBehaviour
{
	private GameObject myGameObject;
	private Transform myTransform;
	
	public GameObject MyGameObject {
		get {
			if(myGameObject == null){
				myGameObject = gameObject;
			}
			return myGameObject;
		}
		set{
			myGameObject = value;
		}
	}
	
	public Transform MyTransform {
		get {
			if(myTransform == null){
				myTransform = transform;
			}
			return myTransform;
		}
		set{
			myTransform = value;	
		}
	}
	
	public override void ResetObject ()
	{
		used = true;
		MyGameObject.SetActive(true);
	}
	
	public override void Uninstall(Action onComplete){
		// Local position goes back to the parent's origin, so a reused object starts from zero.
		transform.localPosition = Vector3.zero;
		MyGameObject.SetActive(false);
		used = false;
		if(onComplete != null){
			onComplete();
		}
	}
	
	public override bool Prestrain ()
	{
		return false;
	}
}
