/*
 * Coroutines, started with StartCoroutine, that run a callback after a delay in seconds or on the
 * next frame.
 */
using UnityEngine;
using System;
using System.Collections;

public class DelayFunction
{
	public static IEnumerator Invoke(float time, Action cb)
	{
		yield return new WaitForSeconds(time);
		cb();
	}

	public static IEnumerator WaitTimeout(float time, Action cb)
	{
		yield return new WaitForSeconds(time);
		cb();
	}

	public static IEnumerator InvokeNextFrame(Action cb)
	{
		yield return 0;
		cb();
	}
}
