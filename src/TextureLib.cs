/*
 * Keeps two keyed caches of Texture2D objects in one shared instance: a general cache and a
 * separate one for the "spx" label. Textures come in either by a coroutine download (InitLoad,
 * LoadDync) or by synchronous decoding of file bytes (Load). GetTexture, Remove and Release then
 * work on whichever cache the label selects. A key already present in the selected cache skips
 * loading and reports success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextureLib
{
	public const string ALL ="all";
	public const string SPX ="spx";
	public const string TEX ="tex";
	private TextureLib ()
	{
		texture=new Dictionary<string, Texture2D>();
		spx_texture = new Dictionary<string, Texture2D>();
	}

	public static readonly TextureLib instance = new TextureLib();
	
	public static string GetStreamingAssetsPath()
	{
		return Application.streamingAssetsPath + "/";
	}
	
	/// <summary>
	/// Always fills the general cache, from a path relative to the streaming assets folder. The
	/// callback gets true once the request finishes, and a failed download just adds no entry.
	/// </summary>
	public IEnumerator InitLoad(string key, string file,Action<bool> onLastLoad)
	{
		if (texture.ContainsKey (key)) {
			onLastLoad (true);
			yield break; 
		}

		string url = GetStreamingAssetsPath() + file;
		WWW www = new WWW (url);
		yield return www;
		if (www.isDone) {
			if (www.error == null) {
				
				texture.Add (key, www.texture);
			}
			if (onLastLoad != null)onLastLoad (true);
		}

	}
	
	/// <summary>
	/// Takes a full URL or path as given. The key is checked again after the wait because another
	/// load of the same key may have finished meanwhile. A download error reports false.
	/// </summary>
	public IEnumerator LoadDync(string key, string path,Action<bool> onLastLoad,string label="")
	{
		bool isspx = label.Equals(SPX);
		if(isspx){
			if (spx_texture.ContainsKey (key)) {
				onLastLoad (true);
				yield break; 
			}
		}else{
			if (texture.ContainsKey (key)) {
				onLastLoad (true);
				yield break; 
			}	
		}
		
		WWW www = new WWW (path);

		yield return www;
		if (www.isDone) {
			if (www.error == null) {
				if(isspx){
					if (!spx_texture.ContainsKey (key)) {
						spx_texture.Add (key, www.texture);
					}
				}else if(!texture.ContainsKey(key)){
					texture.Add (key, www.texture);
				}
			
			
				if (onLastLoad != null)
					onLastLoad (true);
			}else{
				if (onLastLoad != null)
					onLastLoad (false);
			}
		}
	}
	
	public void Load(string key,string file,Action<bool> onLastLoad,string label="")
	{
		
		bool isspx = label.Equals(SPX);
		if(isspx){
			if (spx_texture.ContainsKey (key)) {
				if (onLastLoad != null) onLastLoad (true);
				return; 
			}
		}else{
			if (texture.ContainsKey (key)) {
				if (onLastLoad != null) onLastLoad (true);
				return; 
			}	
		}
		
		// Decodes the bytes synchronously; a missing file reports false and caches nothing.
		if(MiddleApi.hasFileInStreamingAssets(file)){
			
			Texture2D tex = new Texture2D(1,1,TextureFormat.RGBA32,false,true);
            tex.LoadImage(XLoader.instance.load(file));
            tex.filterMode = FilterMode.Bilinear ;
            
            if(isspx){
				spx_texture.Add (key, tex);
			}else{
				texture.Add(key,tex);
			}
			
			if(onLastLoad != null) onLastLoad(true);
		}else{
			if(onLastLoad != null)  onLastLoad(false);
		}
		
		
		
		
	}
	
	public Texture2D GetTexture(string key,string label="")
	{
		if(label.Equals(SPX)){
			if (spx_texture.ContainsKey (key)){
				return spx_texture [key];
			}
		}else{
			if (texture.ContainsKey (key)){
				return texture [key];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Any label other than "spx", including the default empty one, clears the general cache; "all"
	/// clears both.
	/// </summary>
	public void Release(string label="")
	{
		if(label.Equals(ALL)){
			spx_texture.Clear();
			texture.Clear();
		}
		if(label.Equals(SPX)){
			spx_texture.Clear();
		}else{
			texture.Clear();
		}
	}
	
	public void Remove(string key,string label="")
	{
		if(label.Equals(SPX)){
			spx_texture.Remove(key);
		}else{
			texture.Remove(key);
		}
	}
	
	
	
	
	
	
	
	Dictionary<string, Texture2D> texture;
	
	Dictionary<string, Texture2D> spx_texture;
	
	
}
