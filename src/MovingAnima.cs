/*
 * Tweens localPosition along a curved path through every point in path over time seconds, starting
 * after delay. It snaps to path[0] first and calls callback when the tween completes.
 */
using System;
using UnityEngine;

public class MovingAnima : MonoBehaviour
{
	public Vector3[] path;

	public float delay;

	public Action callback;

	private Transform myTransform;

	public float time = 1f;

	private void Awake()
	{
		myTransform = base.transform;
	}

	public void Begin()
	{
		myTransform.localPosition = new Vector3(path[0].x, path[0].y, path[0].z);
		Holoville.HOTween.HOTween.To(myTransform, time, new Holoville.HOTween.TweenParms().Prop("localPosition", new Holoville.HOTween.Plugins.PlugVector3Path(path, Holoville.HOTween.PathType.Curved)).OnComplete(OnComplete).Delay(delay));
	}

	public void OnComplete()
	{
		if (callback != null)
		{
			callback();
		}
	}
}
