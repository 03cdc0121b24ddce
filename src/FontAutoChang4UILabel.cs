/*
 * Swaps a UILabel's font to a shared dynamic Font once one is available, then removes itself. The
 * static TTFFont is filled either from Resources by LoadFont or from an asset bundle by
 * FontDownload, so labels created before it exists stay unchanged until Start or a later enable
 * finds it.
 */
using UnityEngine;

[RequireComponent( typeof(UILabel) )]

public class FontAutoChang4UILabel : MonoBehaviour 
{
	//使用一个static 字段来表示新加载的font
	public static Font TTFFont;

	void Awake()
	{
		if(TTFFont != null)
		{
			FixFont();
		}
	}

	void Start()
	{
		// FixFont checks the font itself, so calling it here with no font does nothing.
		FixFont();
	}

	void OnEnable()
	{
		if(TTFFont != null)
		{
			FixFont();
		}
	}
	//替换字体
	void FixFont()
	{
		if( TTFFont != null )
		{
			UILabel label = GetComponent<UILabel>();
			string oldtxt = label.text;
			Color oldcolor = label.color ;
			label.trueTypeFont = TTFFont;
			label.text = oldtxt;
			label.color = oldcolor;
			// Only this component is destroyed; the label keeps the new font, and later Awake or
			// OnEnable calls no longer happen.
			Destroy( this );	//替换完毕了自己就可以删掉了
		}
	}

	//调用这个方法加载字体
	public static void LoadFont()
	{

		if(TTFFont == null)
		{
			TTFFont = Resources.Load<Font>("font/ChuYuan");
		}
	}
}

public class FontDownload
{
	public DownloadOverCallback callback;
	private WWW www;

	public System.Collections.IEnumerator Coro_DownLoad(string url, int version)
	{
		www = WWW.LoadFromCacheOrDownload (url, version);
		yield return www;
		if (www.error == null) {
			AssetBundle asset = www.assetBundle;
            // A bundle whose main asset is not a Font leaves TTFFont null; Unload(false) keeps the
            // loaded font usable.
            if ((bool)asset)
            {
                FontAutoChang4UILabel.TTFFont = asset.mainAsset as Font;
            }
			asset.Unload (false);
            
			if(callback != null)
			{
				callback(true);
			}
		} else {
            Debug.LogError(www.error);
			if(callback != null)
			{
				callback(false);
			}
		}
        // The callback is cleared after one call, so it has to be set again before each download.
        callback = null;
	}

	public float GetProgress()
	{
		// www exists only after Coro_DownLoad has started; calling this earlier throws
		// NullReferenceException.
		return www.progress;
	}

	public delegate void DownloadOverCallback(bool success);
}
