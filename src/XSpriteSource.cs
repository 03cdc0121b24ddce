/*
 * Caches sprite data and materials so callers can refer to a loaded sprite by an integer index.
 * Every loader picks one of two key/data list pairs by format, TIANI or any other. The index a
 * loader returns is the position in that pair, and it is later passed with the same format to
 * GetSpriteData. Materials sit in mats under file name plus label, while matlib holds one Material
 * per file name plus shader, so repeated requests share one instance. The external loader fills
 * the material's texture through TextureLib, possibly asynchronously, and reports through a
 * callback. CustomFrameData builds mesh arrays from a cached sprite's tile corners and its
 * material's texture size.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class XSpriteSource
{
	/// <summary>
	/// Lists for formats other than TIANI; a key's index in keys_r is the index of its data in
	/// xspds_r, and that shared index is what the loaders return.
	/// </summary>
	private List<string> keys_r;
	private List<XSpriteData> xspds_r;
	/// <summary>
	/// The same pairing for the TIANI format, kept apart so one path can be cached under both
	/// formats with independent indices.
	/// </summary>
	private List<string> keys_t;
	private List<XSpriteData> xspds_t;

	/// <summary>
	/// Frames built by CustomFrameData, keyed by the caller's frame key; Release clears them only
	/// when andClearCustom is true.
	/// </summary>
	Dictionary<string,XCustomSpriteFrame> c_frames;

	//exsiting sprite material
	private Dictionary<string,Material> mats;
	/// <summary>
	/// Keyed by file name plus shader name, so every label using the same shader for the same file
	/// shares one Material, and entries in mats may refer to these same instances.
	/// </summary>
	private Dictionary<string,Material> matlib;

    static XSpriteSource _instance;

	private XSpriteSource ()
	{
		xspds_r = new List<XSpriteData>();
		keys_r = new List<string>();
		xspds_t = new List<XSpriteData>();
		keys_t = new List<string>();
		c_frames = new Dictionary<string, XCustomSpriteFrame> ();
		mats = new Dictionary<string, Material> ();
		matlib = new Dictionary<string, Material> ();
	}

	/// <summary>
	/// Created once when the type initializes; GetSingleton returns this same object.
	/// </summary>
	public static readonly XSpriteSource Instance = new XSpriteSource();

	public static XSpriteSource GetSingleton()
	{
		return Instance;
	}

	/// <summary>
	/// Passes every argument unchanged to LoadSpriteFromExternal, so both entry points share one
	/// cache.
	/// </summary>
	public void LoadSpriteFromStreamingAssets(MonoBehaviour mono,string source_path,
		XSpriteData.DataFormat format,Action<int> onLoaded,string shader,float scale,string label="")
	{
		LoadSpriteFromExternal (mono, source_path, format, onLoaded, shader, scale, label);
	}

	/// <summary>
	/// Loads or reuses the sprite data for spath and reports its index through onLoaded, possibly
	/// later and possibly more than once as the texture arrives. A null or empty path returns
	/// without calling onLoaded. The material key is the text after the last slash plus label, e.g.
	/// "fx/boom" with label "_a" gives "boom_a".
	/// </summary>
	public void LoadSpriteFromExternal(MonoBehaviour mono,string spath,XSpriteData.DataFormat format,Action<int> onLoaded,string shader,float scale,string label="")
	{
		if (spath == null || spath.Length < 1)
			return;
		string sprite_path = spath;
		
		List<string> keys;
		List<XSpriteData> xspds;
		if(format == XSpriteData.DataFormat.TIANI)
		{
			keys = keys_t;
			xspds = xspds_t;
		}else{
			keys = keys_r;
			xspds = xspds_r;
		}
		
		int i = keys.IndexOf(sprite_path);
		string matkey = string.Empty;
		
		string filename = string.Empty;
		int substart = sprite_path.LastIndexOf ("/");
		if (substart < 0) {
			filename = sprite_path;
		} else {
			filename = sprite_path.Substring (substart + 1);
		}
		matkey = filename + label;
		
		// First request for this path: the key and its data are appended together so their indices
		// stay equal, which makes Count - 1 the new index.
		if(i < 0)
		{
			keys.Add(sprite_path);
			
			XSpriteData xspd = LoadSpriteDataExternal(sprite_path,format,scale);
			xspds.Add(xspd);
			
			int did = xspds.Count-1;

			// When a material under this key already exists, the texture is not looked up again
			// and the index is reported at once.
			if(!mats.ContainsKey(matkey))
			{
				LoadSpriteMaterial(sprite_path,did,filename,shader,matkey,onLoaded);
			}else{
				onLoaded(did);
			}
			
		}
		else
		{
			// A key whose index has no data slot is removed along with its material, and -1 tells
			// the caller nothing was loaded.
			if(xspds.Count <= i)
			{
				keys.Remove(sprite_path);
				if(mats.ContainsKey(matkey))
				{
					mats.Remove(matkey);
				}
				onLoaded(-1);
			}else{
				// A null slot is refilled with LoadSpriteData, which reads the file through
				// FileInfo instead of the external reader, and the material step is skipped.
				if(xspds[i] == null)
				{
					xspds[i] = LoadSpriteData(sprite_path,format,scale);
					
					onLoaded(i);
				}else{
					LoadSpriteMaterial(sprite_path,i,filename,shader,matkey,onLoaded);
					
					// onLoaded fires more than once for one request: here immediately, and again
					// from LoadSpriteMaterial once the material has its texture.
					onLoaded(i);
				}
			}
		}
	}

	/// <summary>
	/// Attaches the texture that TextureLib caches under source_path with tag "spx" to the shared
	/// material, then stores it under matkey. If no texture is cached, it loads source_path plus
	/// ".png". On failure a red 1x1 texture is put in place and onLoaded fires. If
	/// XLoader.instance.mono is set, a coroutine then tries a remote copy named after the file and
	/// fires onLoaded again on success.
	/// </summary>
	private void LoadSpriteMaterial(string source_path,int idindex,string filename,string shader,string matkey,Action<int> onLoaded)
	{
		Material mat = LoadMaterial (filename, shader);

		Texture2D tex = TextureLib.instance.GetTexture (source_path, "spx");

		if (tex == null) {
			string texpath = source_path + ".png";
			TextureLib.instance.Load (source_path, texpath, delegate(bool obj) {
				if (obj) {
					tex = TextureLib.instance.GetTexture (source_path, "spx");
					reAddMaterial (tex, mat,matkey);
					onLoaded (idindex);
				} else {
					// The placeholder lets callers proceed with a textured material;
					// CustomFrameData treats a 1x1 texture as 512x512.
					tex = new Texture2D (1, 1);
					tex.SetPixel (0, 0, Color.red);
					tex.Apply ();
					reAddMaterial (tex, mat,matkey);
					onLoaded (idindex);
					// The remote attempt needs a MonoBehaviour to run its coroutine; without one
					// the red placeholder stays.
					if (XLoader.instance.mono != null) {
						texpath = "http://assets.example/game/res/" + source_path.Substring (source_path.LastIndexOf ("/") + 1) + ".png";
						XLoader.instance.mono.StartCoroutine (TextureLib.instance.LoadDync (source_path, texpath, delegate(bool b) {
							if (b) {
								tex = TextureLib.instance.GetTexture (source_path, "spx");
								reAddMaterial (tex, mat,matkey);
								onLoaded (idindex);
							}
						}, "spx"));
					}
				}
			}, "spx");
		} else {
			reAddMaterial(tex, mat,matkey);
			onLoaded (idindex);
		}
	}

	/// <summary>
	/// The texture is set only if the shader exposes _MainTex; any existing entry is removed first
	/// because Dictionary.Add throws on a duplicate key.
	/// </summary>
	private void reAddMaterial(Texture2D tex,Material mat,string matkey)
	{
		if (mat.HasProperty ("_MainTex")) {
			mat.mainTexture = tex;
				}
		if (mats.ContainsKey (matkey)) {
			mats.Remove (matkey);
				}
		mats.Add (matkey, mat);
	}
	
	/// <summary>
	/// Creates the Material from Shader.Find on first use of a file name and shader pair. Because
	/// the instance is shared, a texture set on it by reAddMaterial affects every key holding it.
	/// </summary>
	private Material LoadMaterial(string filename,string shader)
	{
		Material mat = null;
		string matlibkey = filename + shader;
		if (matlib.ContainsKey (matlibkey)) {
			mat = matlib[matlibkey];
		} else {
			mat = new Material(Shader.Find(shader));
			
			matlib.Add(matlibkey,mat);
		}
		return mat;
	}

	private XSpriteData LoadSpriteDataExternal(string source_path,XSpriteData.DataFormat format,float scale)
	{
		XSpriteData xspd = new XSpriteData ();
		xspd.format = format;
		xspd.scale = scale;
		xspd.LoadSPXExternal (source_path + ".sin");
		return xspd;
	}
	
	/// <summary>
	/// Like LoadSpriteDataExternal, but LoadSPX reads the ".sin" file through a FileInfo.
	/// </summary>
	private XSpriteData LoadSpriteData(string source_path,XSpriteData.DataFormat format,float scale)
	{
		XSpriteData xspd = new XSpriteData();
		xspd.format = format;
		xspd.scale = scale;
		xspd.LoadSPX(new FileInfo(source_path + ".sin"));
		return xspd;
	}

    /// <summary>
    /// Synchronous path loader. For a new path it registers a material from Resources at
    /// source_path + matLabel under filename + matLabel, or at source_path under filename when the
    /// label is empty. Returns the index in the format's lists, or -1 for an empty path or a key
    /// without data.
    /// </summary>
    public int LoadSprite(string source_path, XSpriteData.DataFormat format, string matLabel, float scale )
	{
        if (source_path == null || source_path.Length < 1)
            return -1;
        
        List<string> keys;
        List<XSpriteData> xspds;
        if(format == XSpriteData.DataFormat.TIANI)
        {
            keys = keys_t;
            xspds = xspds_t;
        }else{
            keys = keys_r;
            xspds = xspds_r;
        }

		int i = keys.IndexOf(source_path);
		string filename = source_path;

		int substart = source_path.LastIndexOf ("/");
		
		if (substart >= 0) {
			filename = source_path.Substring (substart + 1);
		}
        
        if(i < 0)
        {
			keys.Add(source_path);
			XSpriteData xspd = new XSpriteData();
			xspd.format = format;
            xspd.scale = scale;
            xspd.LoadSPX(source_path);
			xspds.Add(xspd);
            
			// An existing material under the same key is kept, so "a/hero" and "b/hero" both map
			// to "hero" and the second reuses the first one's material.
			if(matLabel.Length > 0)
			{
				string matkey = filename + matLabel;
				if(!mats.ContainsKey(matkey))
				{
					mats.Add(matkey,Resources.Load(source_path+matLabel,typeof(Material)) as Material);
				}
			}else if(!mats.ContainsKey(filename))
			{
				mats.Add(filename,Resources.Load(source_path,typeof(Material)) as Material);
			}
			
            return xspds.Count-1;
        }
		else
		{
			if(xspds.Count <= i)
			{
				keys.Remove(source_path);
				if(mats.ContainsKey(filename))
				{
					mats.Remove(filename);
				}
				return -1;
			}else{
            	// A null slot is rebuilt in place so the returned index does not change.
            	if(xspds[i] == null)
            	{
					XSpriteData xspd = new XSpriteData();
					xspd.format = format;
            	    xspd.scale = scale;
            	    xspd.LoadSPX(source_path);
					xspds[i] = xspd;
            	}
            	return i;
			}
		}
    }

	/// <summary>
	/// Keyed by the asset's name instead of a path; the given material is stored as is under name +
	/// matLabel, or under the name alone when matLabel is empty, so matLabel must not be null.
	/// </summary>
	public int LoadSprite(TextAsset asset, Material mat, XSpriteData.DataFormat format, string matLabel, float scale )
	{
		if (asset == null)
						return -1;
		
		List<string> keys;
		List<XSpriteData> xspds;
		if(format == XSpriteData.DataFormat.TIANI)
		{
			keys = keys_t;
			xspds = xspds_t;
		}else{
			keys = keys_r;
			xspds = xspds_r;
		}
		
		string filename = asset.name;
		
		int i = keys.IndexOf(filename);
		
		
		if(i < 0)
		{
			keys.Add(filename);
			XSpriteData xspd = new XSpriteData();
			xspd.format = format;
			xspd.scale = scale;
			xspd.LoadSPX(asset);
			xspds.Add(xspd);
			
			if(matLabel.Length > 0)
			{
				string matkey = filename + matLabel;
				if(!mats.ContainsKey(matkey))
				{
					mats.Add(matkey,mat);
				}
			}else if(!mats.ContainsKey(filename))
			{
				mats.Add(filename,mat);
			}
			
			return xspds.Count-1;
		}
		else
		{
			if(xspds.Count <= i)
			{
				keys.Remove(filename);
				if(mats.ContainsKey(filename))
				{
					mats.Remove(filename);
				}
				return -1;
			}else{
				if(xspds[i] == null)
				{
					XSpriteData xspd = new XSpriteData();
					xspd.format = format;
					xspd.scale = scale;
					xspd.LoadSPX(asset);
					xspds[i] = xspd;
				}
				return i;
			}
		}
	}

    /// <summary>
    /// Keyed by the caller's key; a null or empty byte array returns -1 before anything is cached,
    /// otherwise it behaves like the TextAsset overload with the bytes parsed by LoadSPX.
    /// </summary>
    public int LoadSprite(byte[] bytes, string key, Material mat, XSpriteData.DataFormat format, string matLabel, float scale )
    {
        if (bytes == null || bytes.Length == 0 )
            return -1;
        
        List<string> keys;
        List<XSpriteData> xspds;
        if(format == XSpriteData.DataFormat.TIANI)
        {
            keys = keys_t;
            xspds = xspds_t;
        }else{
            keys = keys_r;
            xspds = xspds_r;
        }
        
        string filename = key;
        
        int i = keys.IndexOf(filename);
        
        
        if(i < 0)
        {
            keys.Add(filename);
            XSpriteData xspd = new XSpriteData();
            xspd.format = format;
            xspd.scale = scale;
            xspd.LoadSPX(bytes);
            xspds.Add(xspd);
			
			if(matLabel.Length > 0)
			{
				string matkey = filename + matLabel;
				if(!mats.ContainsKey(matkey))
				{
					mats.Add(matkey,mat);
				}
			}else if(!mats.ContainsKey(filename))
			{
				mats.Add(filename,mat);
			}
            
            return xspds.Count-1;
        }
		else
		{
			if(xspds.Count <= i)
			{
				keys.Remove(filename);
				if(mats.ContainsKey(filename))
				{
					mats.Remove(filename);
				}
				return -1;
			}else{
				if(xspds[i] == null)
				{
					XSpriteData xspd = new XSpriteData();
					xspd.format = format;
					xspd.scale = scale;
					xspd.LoadSPX(bytes);
					xspds[i] = xspd;
				}
				return i;
			}
		}
    }
	
	/// <summary>
	/// Release this instance.
	/// </summary>
	/// <param name="andClearCustom">If set to <c>true</c> and clear custom.</param>
	public void Release(bool andClearCustom = false)
	{
		// XSpriteTool is released first, then all key, data and material caches are emptied, so
		// every index handed out earlier becomes invalid.
		XSpriteTool.Instance.Release ();
		keys_r.Clear ();
		xspds_r.Clear ();
		keys_t.Clear ();
		xspds_t.Clear ();
		mats.Clear ();
		matlib.Clear ();
		if (andClearCustom) {
			c_frames.Clear ();
				}
	}

    /// <summary>
    /// The index must come from a loader called with the same format; an index out of range for
    /// that list throws ArgumentOutOfRangeException.
    /// </summary>
    public XSpriteData GetSpriteData(int i,XSpriteData.DataFormat format)
    {
        if(format == XSpriteData.DataFormat.TIANI)
        {
            return xspds_t[i];
        }else{
            return xspds_r[i];
        }
    }
    
    /// <summary>
    /// Looks up material + label, or the bare name when label is empty; an absent key throws
    /// KeyNotFoundException, so a loader must have registered it first.
    /// </summary>
    public Material GetMaterial(string material,string label)
    {
		if(label.Length > 0)
		{
			string matkey = material + label;
			return mats[matkey];
		}
		return mats[material];
    }

	/// <summary>
	/// Reuses the matlib instance for the file name and shader and assigns any texture TextureLib
	/// already holds, without checking for _MainTex and without adding the material to mats.
	/// </summary>
	public Material GetMaterialByShader(string sourcepath,string shader)
	{
		int substart = sourcepath.LastIndexOf ("/");
		string filename = substart >= 0 ? sourcepath.Substring (substart + 1) : sourcepath;
		Material mat = LoadMaterial (filename, shader);
		Texture2D tex = TextureLib.instance.GetTexture (sourcepath, "spx");
		if (tex != null) {
			mat.mainTexture = tex;
				}
		return mat;
	}

	/// <summary>
	/// Customs the frame data.
	/// </summary>
	/// <returns>The frame data.</returns>
	/// <param name="framekey">Framekey.</param>
	/// <param name="source_path">Source path.</param>
	/// <param name="tileid">Tileid.</param>
	/// <param name="position">Position.</param>
	/// <param name="color">Color.</param>
	/// <param name="format">Format.</param>
	/// <param name="label">Label.</param>
	/// <param name="drawMethod">0-draw, otherwise-strip by quad width</param>
	/// <param name="values">For strip. Values = [ space, maxpixels, minpixels ]</param>
	public XCustomSpriteFrame CustomFrameData(string framekey,
	                                          string source_path,
	                                          List<int> tileid,
	                                          List<Vector3> position,
	                                          List<Color> color,
	                                          XSpriteData.DataFormat format, 
	                                          string label,
	                                          int drawMethod = 0,
	                                          object values = null)
    {
		// A cached frame is returned as is, even if the other arguments differ from those that
		// built it.
		if (c_frames.ContainsKey (framekey)) {
			return c_frames[framekey];
				}

		int width = 0;
		int height = 0;

        XSpriteData data = null;

		string texid = string.Empty;
		string filename = string.Empty;

		int substart = source_path.LastIndexOf ("/");
		if (substart >= 0) {
			filename = source_path.Substring (substart + 1);
		} else {
			filename = source_path;
				}
		texid = filename + label;

		// The texture size in pixels turns UV differences into vertex offsets; without a material
		// under filename + label, null is returned and nothing is cached. The 1x1 placeholder size
		// counts as 512x512.
		if (mats.ContainsKey (texid)) {
			Texture tex = mats[texid].mainTexture;
			if (tex.width == 1 && tex.height == 1) {
				width = height = 512;
			} else {
				width = tex.width;
				height = tex.height;
			}
		} else {
			return null;
				}

		XCustomSpriteFrame cframe = new XCustomSpriteFrame ();

		List<int> ids = new List<int> ();
		List<Vector2> uvs = new List<Vector2> ();
		List<Vector3> vertices = new List<Vector3> ();

		// Tiles pair with positions up to the shorter list; e.g. 5 tile ids and 3 positions give 3
		// tiles.
		int cnt = tileid.Count < position.Count ? tileid.Count : position.Count;

		if (drawMethod == 0) {

			if (format == XSpriteData.DataFormat.TIANI) {
				int i = keys_t.IndexOf(source_path);
				// source_path must already be loaded under TIANI; an unknown path gives index -1,
				// which the list indexer rejects with an exception.
				data = xspds_t[i];
				
				for(int j=0;j<cnt;j++)
				{
					int index = tileid[j];
					
					float blx = data.Tile[index,0];
					// Each Tile row holds four x,y corner pairs with v stored inverted and flipped
					// by 1 - v, so a stored 0.25 becomes 0.75.
					float bly = 1 - data.Tile[index,1];
					
					for(int k = 0;k<4;k++)
					{
						// _k steps 0, 2, 4, 6 through the four corners' x,y pairs.
						int _k = k*2;
						float x = data.Tile[index,_k];
						float y = 1 - data.Tile[index,_k+1];
						
						uvs.Add(new Vector2(x,y));
						// Corners are placed relative to the first corner (blx, bly), with each
						// tile's first corner at its position; four vertices are added per tile.
						vertices.Add((new Vector3((x - blx) * width,(y-bly) * height,0)) + position[j]);
					}
					
					
					// Two triangles over the tile's four vertices (corners 1,2,3 and 2,1,0).
					int m = j * 4;
					
					ids.Add(1+m);
					ids.Add(2+m);
					ids.Add(3+m);
					ids.Add(2+m);
					ids.Add(1+m);
					ids.Add(0+m);
				}
			} else {
				// Here the third and fourth stored corners are swapped, x3 from columns 4-5 and x2
				// from 6-7, so the vertices come out in order 0, 1, 2, 3.
				int i = keys_r.IndexOf (source_path);
				data = xspds_r[i];
				
				for(int j = 0;j<cnt;j++)
				{
					int index = tileid[j];
					
					float x0 = data.Tile[index,0];
					float y0 = 1 - data.Tile[index,1];
					float x1 = data.Tile[index,2];
					float y1 = 1 - data.Tile[index,3];
					float x3 = data.Tile[index,4];
					float y3 = 1 - data.Tile[index,5];
					float x2 = data.Tile[index,6];
					float y2 = 1 - data.Tile[index,7];
					
					uvs.Add(new Vector2(x0,y0));
					uvs.Add(new Vector2(x1,y1));
					uvs.Add(new Vector2(x2,y2));
					uvs.Add(new Vector2(x3,y3));
					
					vertices.Add(position[j]);
					// Offsets are relative to corner 0, which sits on position[j]; e.g. x1 - x0 =
					// 0.25 with a width of 512 puts corner 1 128 units to the right.
					vertices.Add(new Vector3((x1 - x0) * width,(y1 - y0) * height,0) + position[j]);
					vertices.Add(new Vector3((x2 - x0) * width,(y2 - y0) * height,0) + position[j]);
					vertices.Add(new Vector3((x3 - x0) * width,(y3 - y0) * height,0) + position[j]);
				}
			}
		} else {

			// values must be an int[] of at least three entries, namely spacing, maximum and
			// minimum width in pixels; another type throws InvalidCastException.
			int[] strip_par = (int[])values;
			int strip_space = strip_par [0];
			int max_pixels = strip_par [1];
			int min_pixels = strip_par [2];
			
			
			int posl = position.Count;
			List<Color> strip_colors = new List<Color> ();

			if (format == XSpriteData.DataFormat.TIANI) {
				int i = keys_t.IndexOf(source_path);
				data = xspds_t[i];
			} else {
				int i = keys_r.IndexOf (source_path);
				data = xspds_r[i];
			}

			//this uv is unique
			int index = tileid[0];
			float x0 = data.Tile[index,0];
			float y0 = 1 - data.Tile[index,1];
			float x1 = data.Tile[index,2];
			float y1 = 1 - data.Tile[index,3];
			float x3 = data.Tile[index,4];
			float y3 = 1 - data.Tile[index,5];
			float x2 = data.Tile[index,6];
			float y2 = 1 - data.Tile[index,7];
			
			List<Vector3> left_points = new List<Vector3> ();
			List<Vector3> right_points = new List<Vector3> ();

			List<float> strip_scale = new List<float>();

			List<Color> an_strip_colors = new List<Color>();

			//the distance of prev vertice
			Vector2 prev_d = Vector2.zero;
			float len = 0;

			for (int i = 0; i<posl; i++) {

				Vector2 now_p = position[i];
				Vector2 p_d = Vector2.zero;

				if(i > 0)
				{
					// prev_d points back to the previous point, so p_d is the reverse of travel,
					// and len is the path length walked so far; at i = 0 p_d stays zero.
					prev_d = (Vector2)position[i - 1] - now_p;
					
					p_d = prev_d.normalized;

					len += prev_d.magnitude;
				}
					
				// Builds the unit perpendicular to the segment direction, turned so that its y is not
				// negative; a purely vertical segment gets (-p_d.y, 0).
				Vector2 up_pot = p_d.x < 0 ? new Vector2(p_d.y, -p_d.x) : new Vector2(-p_d.y, p_d.x);
				Vector2 dwn_pot = -up_pot;
				
				// The width grows linearly from min to max with plen, which is not clamped; e.g.
				// min 4, max 12, spacing 100 and len 50 give plen 0.5 and half width (8*0.5+4)*0.5
				// = 4. A spacing of zero or less fixes plen at 1.
				float plen = strip_space > 0 ? (len / strip_space) : 1.0f;
				float stripus =((max_pixels - min_pixels) * plen + min_pixels) *0.5f;

				Color strip_color = Color.white;

				// One color tints the whole strip; two blend from color[1] at plen 0 toward
				// color[0]; any other count leaves white.
				switch(color.Count){
				case 1:strip_color = color[0];break;
				case 2:strip_color = (color[0] - color[1]) * plen +color[1];break;
				}

				// For TIANI only triangle indices are added, linking vertex pairs (2i-2, 2i-1) and
				// (2i, 2i+1); e.g. i = 1 adds 0,1,2 and 2,1,3.
				if (format == XSpriteData.DataFormat.TIANI) {
					if(i > 0)
					{
						int v_index = i * 2;
						
						ids.Add(v_index - 2);
						ids.Add(v_index - 1);
						ids.Add(v_index);

						ids.Add(v_index);
						ids.Add(v_index - 1);
						ids.Add(v_index + 1);
					}
						
				} else {
					
					// Interior points are stored twice and end points once, e.g. 4 positions give
					// 6 entries and so 5 quads below; the first point gets zero offsets.
					int rl = 1;
					if(i > 0 && i < posl - 1)
					{
						rl = 2;
						
					}
					
					Vector2 th_pot = up_pot;
					Vector2 th_pot2 = dwn_pot;
					if(i == 0)
					{
						th_pot = Vector2.zero;
						th_pot2 = Vector2.zero;
					}
					
					for(int l=0;l<rl;l++)
					{
						// Both branches give the left point the offset (p_d.y, -p_d.x) * stripus
						// and the right point the opposite, so the sides stay fixed relative to
						// the direction even though up_pot was flipped to keep its y non-negative.
						if(p_d.x < 0)
						{
							left_points.Add((Vector3)(now_p + th_pot * stripus));
							right_points.Add((Vector3)(now_p + th_pot2 * stripus));
						} else {
							left_points.Add((Vector3)(now_p + th_pot2 * stripus));
							right_points.Add((Vector3)(now_p + th_pot * stripus));
						}
					
						strip_scale.Add(plen);
						an_strip_colors.Add(strip_color);
					}
				}
			}
			
			// Each consecutive pair of stored points becomes one quad ordered left i, left i+1,
			// right i+1, right i, with the tile's four UV corners and the earlier point's color.
			for(int i = 0,l = left_points.Count -1;i<l;i++)
            {
				vertices.Add(left_points[i]);
				vertices.Add(left_points[i+1]);

				vertices.Add(right_points[i+1]);
				vertices.Add(right_points[i]);
				
				uvs.Add(new Vector2(x0,y0));
				uvs.Add(new Vector2(x1,y1));
				uvs.Add(new Vector2(x2,y2));
				uvs.Add(new Vector2(x3,y3));

				strip_colors.Add(an_strip_colors[i]);
				strip_colors.Add(an_strip_colors[i]);
				strip_colors.Add(an_strip_colors[i]);
				strip_colors.Add(an_strip_colors[i]);
			}

		}


		// The frame is cached under framekey, so later calls with that key skip all of the work
		// above.
		cframe.sprite_source_path = source_path;
		cframe.vertices = vertices.ToArray ();
		cframe.uvs = uvs.ToArray ();
		cframe.ids = ids.ToArray ();

		c_frames.Add (framekey, cframe);

		return cframe;
	}
}

/// <summary>
/// Mesh arrays from CustomFrameData: vertices and uvs are parallel, four per tile or quad, and ids
/// holds triangle indices into vertices.
/// </summary>
public class XCustomSpriteFrame
{
	public string sprite_source_path;
	public int[] ids;
	public Vector2[] uvs;
	public Vector3[] vertices;
}
