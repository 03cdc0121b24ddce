using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using LitJson;

/// <summary>
/// The player's saved data: key to boxed value, each value kept with the type it was set with
/// (short, byte, bool, int, float, long or string). A key begins with its group ("dr_", "active_",
/// "achievement_", "everyday_", "bctdr_"); SaveData writes one group to its own file in the
/// loader's data folder. In the default table and in a group file each key carries its type as a
/// suffix: "dr_资源_钻石.int": 0.
/// </summary>
public class DataRWiter
{
	public static readonly DataRWiter instance = new DataRWiter();

	public List<IDataTrigger> trigger = new List<IDataTrigger>();

	private Dictionary<string, object> data = new Dictionary<string, object>();
	private string folder;

	private DataRWiter()
	{
	}

	/// <summary>
	/// The stored value, or null for a key that was never set.
	/// </summary>
	public static object GetData(string key)
	{
		object value;
		instance.data.TryGetValue(key, out value);
		return value;
	}

	/// <summary>
	/// Each trigger hears the change with the value before (null for a new key) and after.
	/// </summary>
	public static void SetData(string key, object value)
	{
		object before = GetData(key);
		instance.data[key] = value;
		foreach (IDataTrigger t in instance.trigger)
		{
			t.onDataChange(key, before, value);
		}
	}

	/// <summary>
	/// Reads the default table "package/"+path through the loader, then the groups saved in the
	/// loader's data folder (getPath(0)) over it. Without append the data held so far is dropped.
	/// </summary>
	public IEnumerator InitLoad(string path, ILoad loader, Action<bool> onLoaded, bool append)
	{
		if (!append)
		{
			data.Clear();
		}
		folder = loader.getPath(0);
		string text = null;
		yield return loader.doNow("package/" + path, (s) => { text = s; });
		if (string.IsNullOrEmpty(text))
		{
			if (onLoaded != null) onLoaded(false);
			yield break;
		}
		List<string> groups = new List<string>();
		foreach (string key in Read(text))
		{
			string group = key.Substring(0, key.IndexOf('_'));
			if (!groups.Contains(group)) groups.Add(group);
		}
		foreach (string group in groups)
		{
			string file = GroupFile(group);
			if (File.Exists(file))
			{
				Read(File.ReadAllText(file, Encoding.UTF8));
			}
		}
		if (onLoaded != null) onLoaded(true);
	}

	/// <summary>
	/// Writes every key of the group to the group's file.
	/// </summary>
	public void SaveData(string group)
	{
		StringBuilder sb = new StringBuilder("{\n");
		string prefix = group + "_";
		foreach (KeyValuePair<string, object> kv in data)
		{
			if (!kv.Key.StartsWith(prefix, StringComparison.Ordinal)) continue;
			if (sb.Length > 2) sb.Append(",\n");
			sb.Append('"').Append(Escape(kv.Key)).Append('.').Append(TypeName(kv.Value)).Append("\":");
			if (kv.Value is string) sb.Append('"').Append(Escape((string)kv.Value)).Append('"');
			else if (kv.Value is bool) sb.Append((bool)kv.Value ? "true" : "false");
			else sb.Append(((IFormattable)kv.Value).ToString(kv.Value is float ? "R" : null, CultureInfo.InvariantCulture));
		}
		sb.Append("\n}\n");
		Directory.CreateDirectory(folder);
		File.WriteAllText(GroupFile(group), sb.ToString(), Encoding.UTF8);
	}

	private string GroupFile(string group)
	{
		return Path.Combine(folder, group + ".json");
	}

	/// <summary>
	/// Stores each "key.type" entry of a table and gives back the keys read.
	/// </summary>
	private List<string> Read(string text)
	{
		List<string> keys = new List<string>();
		foreach (KeyValuePair<string, JSONNode> kv in JSON.Parse(text).AsObject)
		{
			int dot = kv.Key.LastIndexOf('.');
			string key = kv.Key.Substring(0, dot);
			string v = kv.Value.Value;
			switch (kv.Key.Substring(dot + 1))
			{
			case "short": data[key] = short.Parse(v, CultureInfo.InvariantCulture); break;
			case "byte": data[key] = byte.Parse(v, CultureInfo.InvariantCulture); break;
			case "bool": data[key] = kv.Value.AsBool; break;
			case "int": data[key] = int.Parse(v, CultureInfo.InvariantCulture); break;
			case "float": data[key] = float.Parse(v, CultureInfo.InvariantCulture); break;
			case "long": data[key] = long.Parse(v, CultureInfo.InvariantCulture); break;
			case "string": data[key] = v; break;
			default: throw new FormatException("unknown type in " + kv.Key);
			}
			keys.Add(key);
		}
		return keys;
	}

	private static string TypeName(object value)
	{
		if (value is short) return "short";
		if (value is byte) return "byte";
		if (value is bool) return "bool";
		if (value is int) return "int";
		if (value is float) return "float";
		if (value is long) return "long";
		if (value is string) return "string";
		throw new ArgumentException("cannot save a " + value.GetType().Name);
	}

	private static string Escape(string s)
	{
		return s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n");
	}
}
