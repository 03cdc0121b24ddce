/*
 * A UITexture whose image is chosen by setting Uri: it loads "<uri>.png" through TextureLib, and
 * on failure shows a 1x1 red texture while retrying from a remote address when XLoader has a host
 * behaviour.
 */
using UnityEngine;

public class XNTexture : UITexture
{
	[SerializeField]
	string uri;


	public string Uri {
		get {
			return uri;
		}
		set {		
			// Null or empty values are ignored, so they neither clear uri nor reload.
			if (value == null)
				return;
			if (value.Length == 0)
				return;
			uri = value;
			load ();
		}
	}

	void load(){

		string texpath = uri + ".png";
		TextureLib.instance.Load (uri, texpath, (o) => {
			if (o) {
				mainTexture = TextureLib.instance.GetTexture (uri, "tex");

				mChanged = true;
				MakePixelPerfect ();
			} else {


				Texture2D tex = new Texture2D (1, 1);
				tex.SetPixel (0, 0, Color.red);
				tex.Apply ();
				mainTexture = tex;

				mChanged = true;
				MakePixelPerfect ();
				if (XLoader.instance.mono != null) {
					// The remote path uses only the file name after the last '/'.
					texpath = "http://res.example/DoraemonQRun/res/" + uri.Substring (uri.LastIndexOf ("/") + 1) + ".png";
					XLoader.instance.mono.StartCoroutine (TextureLib.instance.LoadDync (uri, texpath, (b) => {

						if (b) {
							tex = TextureLib.instance.GetTexture (uri, "tex");
							mainTexture = tex;
							
							mChanged = true;
							MakePixelPerfect ();
						}
						
						
					}, "tex"));
			
				}
			}
			
			
		}, "tex");


	}

    public void Release()
    {

      
        mainTexture = null;
        drawCall = null;
    }
    void OnDestroy()
    {
        Release();
    }

}
