/*
 * Base for pooled effects that can scroll with the stage. Subclasses implement StartEffect and
 * usually override OverEffect, which returns the object under the main game's effect layer and
 * fires the completion callback once.
 */
using UnityEngine;
using System;

public abstract class Effect : PoolMonoBehaviour, IMoveObject
{
	public bool FollowStageMove = true;
	public float OffScreenOverEffectDistance = 200;

	protected Vector3 rawScale = Vector3.zero;
	protected Action callback_OnComple;

	public virtual void StartEffect (Action onComple)
	{
		callback_OnComple = onComple;
		StartEffect ();
	}

	public abstract void StartEffect ();

	public virtual void OverEffect ()
	{
		if (MGameMain.GetInstance () != null && !CacheTranform.parent.Equals (MGameMain.GetInstance ().effectLayer))
			CacheTranform.parent = MGameMain.GetInstance ().effectLayer;
		if (callback_OnComple != null) {
			callback_OnComple ();
			callback_OnComple = null;
		}
	}

	public virtual void SetScaleMultiple (Vector3 added)
	{
		// The first call records the unscaled size, so later calls multiply the original: raw
		// (2,2,1) times (1.5,1.5,1) gives (3,3,1) however often it is repeated.
		if (rawScale.Equals (Vector3.zero))
			rawScale = Transform.localScale;
		Transform.localScale = new Vector3 (rawScale.x * added.x, rawScale.y * added.y, rawScale.z * added.z);
	}

	public override bool Prestrain ()
	{
		return false;
	}

	private GameObject mGameObject;

	public Transform CacheTranform {
		get { return Transform; }
	}

	public GameObject CacheGameObject {
		get {
			if (mGameObject == null)
				mGameObject = gameObject;
			return mGameObject;
		}
	}

	#region IMoveObject implementation

	public void Move (float worldMovedDis)
	{
		Vector3 pos = CacheTranform.localPosition;
		CacheTranform.localPosition = new Vector3 (pos.x + worldMovedDis, pos.y, pos.z);
		// The limit grows with x scale: a distance of 200 at scale 2 ends the effect once x drops
		// below -400.
		if (CacheTranform.localPosition.x < -OffScreenOverEffectDistance * CacheTranform.localScale.x)
			OverEffect ();
	}

	#endregion
}
