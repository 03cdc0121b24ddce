/*
 * Loads sprite animation data from StreamingAssets and caches it per path: the .sin bytes and a
 * material built from the matching .png with the Evnolor/Sprite shader. LoadDataByPath applies the
 * cached data to an XSprite, AddXSpriteComponent adds one and loads it, GetAnimaNamesForPath
 * returns action names, and Clear empties the caches.
 */
using System.Collections.Generic;
using UnityEngine;

public static class XSpriteUtility{
	//从StreamingAssets目录中加载Xprite
	static Dictionary<string, byte[]> xsBytes = new Dictionary<string, byte[]>(); 
	/// <summary>
	/// Filled together with xsBytes, so a path found in xsBytes is also a key here.
	/// </summary>
	static Dictionary<string, Material> xsMaterial = new Dictionary<string, Material>(); 
	public static XSprite AddXSpriteComponent(this GameObject gameObject, string pathForStreamingAssets)
	{
		XSprite _xsprite = gameObject.AddComponent<XSprite>();
		_xsprite.LoadDataByPath( pathForStreamingAssets);
       
		return _xsprite;
	}

	public static void LoadDataByPath(this XSprite xsprite, string pathForStreamingAssets)
	{
		byte[] _xBytes;
		Material _mtr;

		// On a miss both files are read once; later calls for the same path skip disk reads and
		// share one material.
		if (xsBytes.ContainsKey (pathForStreamingAssets))
		{
			_xBytes = xsBytes[pathForStreamingAssets]; 
			_mtr = xsMaterial[pathForStreamingAssets];
		}
		else
		{
			int _size = 0; 
			_xBytes = MiddleApi.getFileDataFromStreamingAssets(pathForStreamingAssets + ".sin", ref _size);
			xsBytes.Add(pathForStreamingAssets, _xBytes);
			 byte[] _pBytes = MiddleApi.getFileDataFromStreamingAssets(pathForStreamingAssets + ".png", ref _size);

			// Created at size 0; LoadImage resizes it to the decoded PNG.
			Texture2D _texture = new Texture2D(0, 0, TextureFormat.ARGB32, false, true);
			_texture.LoadImage(_pBytes);



			 _mtr = new Material(Shader.Find("Evnolor/Sprite"));
			_mtr.mainTexture = _texture;
			xsMaterial.Add(pathForStreamingAssets, _mtr);
		}
        
		// Needs a MeshRenderer already on the XSprite's object; shadows are turned off and the
		// shared material assigned.
		MeshRenderer _dada = xsprite.GetComponent<MeshRenderer>();
		_dada.castShadows = false;
		_dada.receiveShadows = false;
		_dada.material = _mtr;

		if(XLoader.instance.dataloader == null)
		{
			XLoader.instance.dataloader = new LoadScript();
		}
		SpActionStruc _actionStruc;
		_actionStruc = XSpriteTool.Instance.LoadActionFromStreamingAssets(pathForStreamingAssets);
		// Action names can be used only when action data exists for this path.
		if (_actionStruc!= null)
		{
			xsprite.canUseActionName = true;
           xsprite.spriteFilePath = pathForStreamingAssets;
		}
		else
		{
			xsprite.canUseActionName = false;
            xsprite.spriteFilePath = string.Empty;
		}

		xsprite.LoadDataByBytes(_xBytes, _mtr);
	}

	//取得StreamingAssets动画文件里面的动作名字
	public static string[] GetAnimaNamesForPath(string pathForStreamingAssets)
	{
		byte[] _xBytes;
		Material _mtr;
		if (xsBytes.ContainsKey(pathForStreamingAssets))
		{
			_xBytes = xsBytes[pathForStreamingAssets];
			_mtr = xsMaterial[pathForStreamingAssets];
		}
		else
		{
			int _size = 0;
			_xBytes = MiddleApi.getFileDataFromStreamingAssets(pathForStreamingAssets + ".sin", ref _size);
			xsBytes.Add(pathForStreamingAssets, _xBytes);
			byte[] _pBytes = MiddleApi.getFileDataFromStreamingAssets(pathForStreamingAssets + ".png", ref _size);

			Texture2D _texture = new Texture2D(0, 0, TextureFormat.ARGB32, false, true);
			_texture.LoadImage(_pBytes);



			_mtr = new Material(Shader.Find("Evnolor/Sprite"));
			_mtr.mainTexture = _texture;
			xsMaterial.Add(pathForStreamingAssets, _mtr);
		}

		if (XLoader.instance.dataloader == null)
		{
			XLoader.instance.dataloader = new LoadScript();
		}
		SpActionStruc _actionStruc;
		_actionStruc = XSpriteTool.Instance.LoadActionFromStreamingAssets(pathForStreamingAssets);
		// The cache filling and action load above come first; getActions then reads the names for
		// the path.
		return XSpriteTool.Instance.getActions(pathForStreamingAssets);

	}

    public static void Clear() {
        // Only empties the dictionaries, so the next request for any path reads its files again.
        xsBytes.Clear();
        xsMaterial.Clear();
    }
}
