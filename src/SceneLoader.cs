/*
 * Loads a scene asynchronously from a temporary GameObject kept alive across the load, runs the
 * optional callback once loading finishes, then destroys that host object.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneLoader : MonoBehaviour
{
	public SceneLoader ()
	{
	}

	public static void LoadScene (string sName, Action onComple)
	{
		GameObject go = new GameObject ();
		// Without this, the scene change would destroy the host and stop its coroutine.
		DontDestroyOnLoad (go);
		SceneLoader sl = go.AddComponent <SceneLoader> ();
		sl.StartLoaded (sName, onComple);
	}

	public void StartLoaded (string sName, Action onComple)
	{
		StartCoroutine (Loadind (sName, onComple));
	}

	private IEnumerator Loadind (string sName, Action onComple)
	{
		AsyncOperation ao = Application.LoadLevelAsync (sName);
		yield return ao;
		if (onComple != null) {
			onComple ();
		}
		Destroy (gameObject);
	}

}
