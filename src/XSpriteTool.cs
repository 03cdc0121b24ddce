/*
 * Caches per-path JSON settings loaded through XLoader from "<path>.json": name-to-index tables
 * for actions and tiles (SpActionStruc) and custom frame layouts (SpCustomStruc). XSprite looks up
 * action names through the shared instance by its spriteFilePath. Release empties both caches, so
 * later calls read the files again.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class SpCustomStruc{
	
	public string framekey;
	public string tiles;
	public List<Vector3> position;
}

public class XSpriteTool
{
	public static readonly XSpriteTool Instance = new XSpriteTool();
	
	private Dictionary<string,SpActionStruc> spr_config ;
	private Dictionary<string,SpCustomStruc> spr_custom_config ;
	
	
	
	
	private XSpriteTool()
	{
		spr_config = new Dictionary<string, SpActionStruc>();
		spr_custom_config = new Dictionary<string, SpCustomStruc>();
	}

	/// <summary>
	/// Builds one point per frame of the action, from each frame's first point, with z left at 0.
	/// </summary>
	public Vector3[] getPath(XSpriteData _xsp,int action)
	{
		int[] act = _xsp.getActions()[action];
		int len = act.Length;
		Vector3[] v3s = new Vector3[len];
		for(int i=0;i<len;i++){
			XPoint one = _xsp.getFrameFristPoint(act[i]);
			v3s[i] = new Vector3(one.x,one.y);
		}
		return v3s;
	}

	public void Release()
	{
		spr_config.Clear();
		spr_custom_config.Clear();
	}

	public int getTileIndex (string sprite,string name)
	{
		return LoadActionFromStreamingAssets(sprite).getTileIndex (name);
	}

	public int getActionIndex (string sprite,string name)
	{
		return LoadActionFromStreamingAssets(sprite).getActionIndex (name);
	}

	public string[] getTiles (string sprite)
	{
		return LoadActionFromStreamingAssets(sprite).getTiles ();
	}

	public string[] getActions (string sprite)
	{
		return LoadActionFromStreamingAssets(sprite).getActions ();
	}
	
	/// <summary>
	/// A missing file returns null and is not cached, so each later call checks for the file again.
	/// </summary>
	public SpActionStruc LoadActionFromStreamingAssets(string source_path){
		if(spr_config.ContainsKey(source_path)){
			return spr_config[source_path];
		}
		
		string path = source_path + ".json";
		if (XLoader.instance.hasFile(path))
		{
			
			byte[] data = XLoader.instance.load(path);
			SpActionStruc struc = new SpActionStruc(System.Text.Encoding.UTF8.GetString(data, 0, data.Length));
			spr_config.Add(source_path, struc);

			return struc;
		}
		
		
		
		
		return null;
	}
	
	/// <summary>
	/// removeall clears the sprite's frames even when no config is found. The cache is keyed by
	/// path alone, so framekey and customtiles count only on the first call for a path; later calls
	/// reuse the stored values.
	/// </summary>
	public void addCustomFrameByConfig (string framekey,XNCustomSprite sprite,string source_path,bool removeall = false,string customtiles = null)
	{
		
		if (removeall) {
			sprite.clearFrame ();
		}
		
		SpCustomStruc struc = null;
		if (spr_custom_config.ContainsKey (source_path)) {
			struc = spr_custom_config [source_path];
		} else {
			
			string path = source_path + ".json";
			if (XLoader.instance.hasFile(path))
			{
				
				
			byte[] data = XLoader.instance.load(path);
				JSONClass o = JSONNode.Parse (System.Text.Encoding.UTF8.GetString(data, 0, data.Length)).AsObject;
				struc = new SpCustomStruc ();
				struc.framekey = framekey;
				struc.tiles = customtiles == null ? o ["ts"].ToString () : customtiles;
				JSONArray posi = o ["pos"].AsArray;
				int pos_len = posi.Count;
				struc.position = new List<Vector3> ();
				for (int pi = 0; pi<pos_len; pi++) {
					// Each "pos" entry gives x and y from its first two values.
					struc.position.Add (new Vector3 (posi [pi] [0].AsFloat, posi [pi] [1].AsFloat));
				}
				spr_custom_config.Add (source_path, struc);
			}
			else{
			return ;
			}
			
			
			
		}
		
		List<Color> colors = new List<Color>();
		colors.Add(Color.white);
		sprite.addFrame(struc.framekey, struc.tiles, struc.position, colors);
	}
	
	public static string GetStreamingAssetsPath()
	{
		return Application.streamingAssetsPath + "/";
	}

	
}

/// <summary>
/// Name-to-index tables parsed from a JSON object whose "a" and "t" arrays hold entries with a name
/// "n" and an index "i".
/// </summary>
public class SpActionStruc
{
	private Dictionary<string, int> action_indexs;
	private string[] action_names;

	private Dictionary<string, int> tile_indexs;
	private string[] tile_names;

	public SpActionStruc (string src)
	{
		action_indexs = new Dictionary<string, int> ();
		tile_indexs = new Dictionary<string, int> ();

		JSONClass o = JSONNode.Parse (src).AsObject;
		action_names = parse (o, action_indexs, "a");
		tile_names = parse (o, tile_indexs, "t");

	}

	/// <summary>
	/// The names array keeps file order while the dictionary keeps each entry's own index, so a
	/// name's array position need not match its index. A repeated name keeps its first index and is
	/// logged. An empty array leaves the result null, so getActions or getTiles may return null.
	/// </summary>
	static string[] parse (JSONClass json, Dictionary<string, int> indexs, string key)
	{
		bool has = false;
		string[] names = null;
		JSONArray _list = json [key].AsArray;
		int len = _list.Count;
		if (len > 0) {
			names = new string[len];
			for (int i = 0; i < len; i++) {
				string key_name = _list [i] ["n"].ToString ();
				int key_index = _list [i] ["i"].AsInt;
				names [i] = key_name;

				has = indexs.ContainsKey (key_name);
				if (!has) {
					indexs.Add (key_name, key_index);
				} else {
					Debug.Log (string.Format ("!!!!!!!!!!!!!!!!ERROR **********************SpActionStruc{0} --- {1} has been define", key_name, key_index));
				}

			} 
		}
		return names;
	}
	
	public int getActionIndex(string name){
		// Unknown names are logged and give -1.
		if (!action_indexs.ContainsKey (name)){
			Debug.Log(name);
		    return -1;
		}
		     return action_indexs [name];
	}
	
	public string[] getActions(){
		return action_names;
	}

	public int getTileIndex(string name){
		if (!tile_indexs.ContainsKey (name))
		    return -1;
		     return tile_indexs [name];
	}

	public string[] getTiles(){
		return tile_names;
	}
}
