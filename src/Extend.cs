/*
 * ExtendsLoader reads a package JSON that holds arrays of entries with a path under the keys c, d,
 * t and f. It loads those entries one at a time: c into Configer, d into DataRWiter, t into
 * TextureLib with each entry's key, and f into MethodCaller. Each loader reports back through
 * Loaded, which moves to the next entry or the next key and starts it. When the first load under f
 * completes, onLastLoad runs. MethodCaller keeps the function, stage and window objects of its
 * file, and UIControler.Alert only logs.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 加载拓展配置
/// </summary>
public class ExtendsLoader : ILoad
{ 
	/// <summary>
	/// The position in this array selects the branch in loadAndParse's switch, so the order sets
	/// which loader handles each key.
	/// </summary>
	private string[] keys = new string[]{ "c", "d","t", "f" };
	private JSONClass extends;
	/// <summary>
	/// Which key is being loaded and which entry in that key's array, advanced only by Loaded.
	/// </summary>
	int key_index;
	int item_index;
    int curr_cfg_size;
    MonoBehaviour mono;
    System.Action onLastLoad;

	public System.Collections.IEnumerator InitLoad(string file, MonoBehaviour mono, System.Action onLastLoad)
	{
		return VTools.LoadConfig ("package/"+file, (loaddata) => {
			extends = JSON.Parse(loaddata).AsObject;
			key_index = 0;
			item_index = 0;
			this.mono = mono;
			this.onLastLoad = onLastLoad;

			loadAndParse();		
		});
	}

	void loadAndParse()
	{
        JSONArray arry = extends[keys[key_index]].AsArray;
        curr_cfg_size = arry.Count;

		string p = arry[item_index]["path"].ToString();

		switch (key_index) {
		case 0:
            // The last argument is true for every entry after the first under the same key.
            mono.StartCoroutine(Configer.instance.InitLoad(p, this, Loaded, item_index > 0));
			break;
		case 1:
			mono.StartCoroutine (DataRWiter.instance.InitLoad (p, this, Loaded, item_index > 0));
			break;
		case 2:
			mono.StartCoroutine (TextureLib.instance.InitLoad (arry [item_index] ["key"].ToString (), p, Loaded));
			break;
		case 3:
			mono.StartCoroutine (MethodCaller.instance.InitLoad (p, Loaded));
			break;
		}

	}

	/// <summary>
	/// The success flag is not checked; the next load starts either way.
	/// </summary>
	void Loaded(bool sucess)
	{
		// Reached after the first load under the last key. onLastLoad is nulled after its call so
		// it fires once, and mono is released.
		if (key_index == keys.Length - 1) {
            if (onLastLoad != null)
            {
                onLastLoad();
                onLastLoad = null;
            }

            mono = null;
        }
		else
        {
            // Example: if c has 2 entries, Loaded after c[0] moves to item 1, and Loaded after
            // c[1] moves to key 1, item 0.
            if (item_index < curr_cfg_size - 1) { item_index ++; }
            else
            {                
                key_index++;
                item_index = 0;
            }
			loadAndParse ();
		}
	}

	public System.Collections.IEnumerator doNow (string fp, System.Action<string> d_now)
	{
		return VTools.LoadConfig (fp, d_now);
	}
	
	public System.Collections.IEnumerator doWait (string fp, System.Action<string> d_wait)
	{
		return VTools.LoadConfig (fp, d_wait);
	}

	public string getPath (int index)
	{
		// Index 0 gives the persistent data folder; any other index gives the device id.
		return index == 0 ? Application.persistentDataPath : SystemInfo.deviceUniqueIdentifier;
	}
}


/// <summary>
/// Loader 加载
/// </summary>
public class Loader : ILoad
{
	public System.Collections.IEnumerator doNow (string fp, System.Action<string> d_now)
	{
		return VTools.LoadConfig (fp, d_now);
	}
	
	public System.Collections.IEnumerator doWait (string fp, System.Action<string> d_wait)
	{
		return VTools.LoadConfig (fp, d_wait);
	}

	public string getPath (int index)
	{
		return index == 0 ? Application.persistentDataPath : SystemInfo.deviceUniqueIdentifier;
	}
}


/// <summary>
/// 方法调用
/// </summary>
public class MethodCaller
{
	public static readonly MethodCaller instance = new MethodCaller ();
	private JSONClass function_list;
	private JSONClass window_lua_ref;
	private JSONClass stage_lua_ref;

	public System.Collections.IEnumerator InitLoad(string file, System.Action<bool> onLoaded)
	{
		// Reads the function, stage and window objects from the file, then reports success.
		return VTools.LoadConfig ("package/"+file, (loaddata) => {
			JSONClass cfg = JSON.Parse(loaddata).AsObject;
			function_list = cfg["function"].AsObject;
			stage_lua_ref = cfg["stage"].AsObject;
			window_lua_ref = cfg["window"].AsObject;

			if(onLoaded != null) onLoaded(true);
		});
	}
}


//视图
public class UIControler
{
    public static void Alert(string content)
    {
        Debug.Log(content);
    }

}
