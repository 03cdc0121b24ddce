using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The read-only game tables: key to boxed value. The key's suffix gives the value's type: ".i" and
/// ".b" int, ".f" float, ".bl" bool, ".st" string, ".arr" JSONArray; a count such as "task_count"
/// has no suffix and is an int.
/// </summary>
public class Configer
{
	public static readonly Configer instance = new Configer();

	private Dictionary<string, object> table = new Dictionary<string, object>();

	private Configer()
	{
	}

	/// <summary>
	/// The value of the key, or null where no table holds it.
	/// </summary>
	public static object GetConfig(string key)
	{
		object value;
		instance.table.TryGetValue(key, out value);
		return value;
	}

	/// <summary>
	/// Reads the table "package/"+path through the loader; with append its keys join those loaded
	/// before, otherwise they replace them.
	/// </summary>
	public IEnumerator InitLoad(string path, ILoad loader, Action<bool> onLoaded, bool append)
	{
		if (!append)
		{
			table.Clear();
		}
		string text = null;
		yield return loader.doNow("package/" + path, (s) => { text = s; });
		if (string.IsNullOrEmpty(text))
		{
			if (onLoaded != null) onLoaded(false);
			yield break;
		}
		foreach (KeyValuePair<string, JSONNode> kv in JSON.Parse(text).AsObject)
		{
			string key = kv.Key;
			JSONNode node = kv.Value;
			switch (key.Substring(key.LastIndexOf('.') + 1))
			{
			case "f": table[key] = node.AsFloat; break;
			case "bl": table[key] = node.AsBool; break;
			case "st": table[key] = node.Value; break;
			case "arr": table[key] = node.AsArray; break;
			default: table[key] = node.AsInt; break;
			}
		}
		if (onLoaded != null) onLoaded(true);
	}
}
