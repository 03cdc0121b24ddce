/*
 * Abstract base for pooled objects. Subclasses supply ResetObject, Uninstall and Prestrain; the
 * base holds the prefab hash that ObjectFactory assigns, a used flag that subclasses set, and a
 * cached Transform.
 */
using UnityEngine;
using System;

public abstract class PoolMonoBehaviour : MonoBehaviour , IFactoryObject{

	private int typeHash;
	public int TypeHash{
		get { return typeHash;}
		set{ typeHash = value;}
	}

	protected bool used;

	public abstract void ResetObject ();

	public abstract void Uninstall(Action onComplete);

	public abstract bool Prestrain ();

	private Transform mTransform;
	public Transform Transform
	{
		get
		{
			// The transform is looked up once and cached. The Unity null check fetches it again if
			// the cached reference was destroyed.
			if (!mTransform) mTransform = transform;
			return mTransform;
		}
	}

	public bool IsUsed(){
		return used;
	}
}
