/*
 * Plays a HOTween sequence of scale steps. Begin snaps to saParms[0], appends one tween for each
 * later entry, and plays after delay seconds.
 */
using Holoville.HOTween;
using System;
using UnityEngine;

public class ScaleAnima : MonoBehaviour
{
	public ScaleAnimaParms[] saParms;

	public float delay;

	public Action callback;

	public int loop;

	private Sequence animas;

	private Transform myTransform;

	private void Awake()
	{
		myTransform = base.transform;
		// loop is read only here in Awake, so setting it later has no effect on the sequence.
		animas = new Sequence(new SequenceParms().OnComplete(OnComplete).Loops(loop, LoopType.Restart));
	}

	public void Begin()
	{
		myTransform.localScale = saParms[0].scales;
		for (int i = 1; i < saParms.Length; i++)
		{
			TweenParms to = new TweenParms().Prop("localScale", saParms[i].scales);
			Sequence s = animas;
			s.Append(HOTween.To(myTransform, saParms[i].time, to));
		}
		Invoke("delayPlay", delay);
	}

	private void delayPlay()
	{
		animas.PlayForward();
	}

	public void OnComplete()
	{
		if (callback != null)
		{
			callback();
		}
	}
}
