/*
 * Loads a scene asynchronously and runs a callback once it is loaded; WaitLoad creates a host
 * object that survives the scene change and destroys it after the callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class VLoadForWait : MonoBehaviour {
	void Awake(){
		// Keeps the coroutine alive through the load.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}

	public void LoadScene(string sceneName, Action over){
		StartCoroutine (CoroLoad (sceneName, over));
	}

	IEnumerator CoroLoad(string sceneName, Action over){
		AsyncOperation ao = Application.LoadLevelAsync (sceneName);
		yield return ao;
		if (over != null) {
			over ();
		}

	}

	public static void WaitLoad(string sceneName, Action over){
		GameObject go = new GameObject ();
		VLoadForWait vlfw = go.AddComponent<VLoadForWait> ();
		vlfw.LoadScene (sceneName, () => {
			if(over != null){
				over();
			}
			GameObject.Destroy(go);
		});
	}

}
