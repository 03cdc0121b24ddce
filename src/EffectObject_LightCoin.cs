/*
 * A pooled coin whose trail is enabled with a 1 second length on StartEffect.
 */
using UnityEngine;

public class EffectObject_LightCoin : PoolMonoBehaviour{
	public TrailRenderer trail;
	public XSprite xsprite;

	private Transform cTransform;
	public Transform CachedTransform{
		get{
			return cTransform;
		}
	}

	void Awake(){
  		cTransform=transform;
	}
	public void StartEffect(){
		trail.time=1f;
		trail.enabled=true;
	}	
	
	public override void ResetObject ()
	{
        used=true;
	}

	public override void Uninstall (System.Action onComplete)
	{
		// Shortening the trail and waiting 0.1 s lets it shrink away before the coin is marked
		// free and the trail is disabled.
		trail.time=0.1f;
		StartCoroutine( VTools.WaitInvoke(0.1f,()=>{
            used=false;
			trail.enabled=false;
            if(onComplete!=null)
                onComplete();
		}));
	}

	public override bool Prestrain ()
	{
		return false;
	}
}
