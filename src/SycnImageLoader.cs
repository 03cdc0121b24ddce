/*
 * Downloads a URL in a coroutine, shows the result on the target texture, then fires the load
 * event once and clears it; errors are only logged.
 */
using UnityEngine;
using System.Collections;

public class SycnImageLoader : MonoBehaviour {

	public UITexture image;

	public delegate void loader();

	public event loader load;

	public void  loadURLImage (string url){
		StartCoroutine (loadNet (url));
	}

	IEnumerator loadNet(string url){
		WWW w = new WWW (url);
		yield return w;
		if (w.error == null) {
			image.mainTexture = w.texture;		
			if(load != null){
				load();
				load =null;
			}
		} else {
			Debug.Log(w.error);
		}
	}


}
