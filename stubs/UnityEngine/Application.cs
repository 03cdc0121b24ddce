// Stand-in for Unity's Application (paths, scene loading through the builders Engine holds), Resources,
// TextAsset, AssetBundle, PlayerPrefs (kept in a file), WWW/WWWForm (file:// only, no network), Debug and
// SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback logCallback;

		public static string dataPath { get; internal set; }
		public static string streamingAssetsPath { get; internal set; }
		public static string persistentDataPath { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// Always Android, whatever machine runs this; Unity reports the platform that is actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		// there is no network
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		public static int targetFrameRate { get; set; }

		internal static void Reset()
		{
			logCallback = null;
			loadedLevelName = "";
			loadedLevel = -1;
			targetFrameRate = -1;
		}

		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

		// loads at the start of the next frame; a non-additive load first destroys every object not kept
		public static void LoadLevel(string name) { Queue(name, false); }

		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < Engine.sceneNames.Count)
				LoadLevel(Engine.sceneNames[index]);
			else
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
		}

		public static AsyncOperation LoadLevelAsync(string name) { return Queue(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Queue(name, true); }

		static AsyncOperation Queue(string name, bool additive)
		{
			if (!Engine.HasScene(name)) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			Engine.QueueLoad(name, additive, op);
			return op;
		}

		/// <summary>
		/// Sends OnApplicationQuit and saves PlayerPrefs, but the process keeps running, unlike a
		/// Unity player, which exits.
		/// </summary>
		public static void Quit()
		{
			foreach (MonoBehaviour b in Engine.behaviours.ToArray())
				Engine.Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}

	public class TextAsset : Object
	{
		internal byte[] data;

		public string text { get { return Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
	}

	// no asset bundles exist
	public class AssetBundle : Object
	{
		public Object mainAsset { get { return null; } }

		public Object Load(string name, Type type) { return null; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static class Resources
	{
		// what Engine.RegisterResource gave, else a file under <assets>/Resources read as a TextAsset
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			Object o;
			if (Engine.resources.TryGetValue(path, out o)) {
				if (type.IsInstanceOfType(o))
					return o;
				GameObject g = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
				if (g != null && typeof(Component).IsAssignableFrom(type))
					return g.GetComponent(type);
				return type == typeof(GameObject) ? g : null;
			}
			// Files load only as TextAsset, and only when the asked type accepts one, where Unity
			// would also give textures, audio and other imported assets.
			if (!type.IsAssignableFrom(typeof(TextAsset)) || Application.dataPath == null)
				return null;
			string file = Path.Combine(Application.dataPath, "Resources", path);
			if (!Directory.Exists(Path.GetDirectoryName(file)))
				return null;
			foreach (string f in Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*"))
				if (!f.EndsWith(".meta") && Path.GetFileNameWithoutExtension(f) == Path.GetFileName(file))
					return new TextAsset { data = File.ReadAllBytes(f), name = Path.GetFileName(file), asset = true };
			return null;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>
		/// Frees nothing and is done at once; Unity unloads the assets no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	// kept in <persistentDataPath>/PlayerPrefs.txt, one "key<TAB>value" line each, escaped
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		internal static void Reset() { values = null; }

		static string FilePath { get { return Application.persistentDataPath == null ? null : Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (FilePath != null && File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath)) {
							string[] kv = line.Split('\t');
							if (kv.Length == 2)
								values[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
						}
				}
				return values;
			}
		}

		public static void Save()
		{
			if (FilePath == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values)
				lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			string s;
			int v;
			return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string s;
			return Values.TryGetValue(key, out s) ? s : defaultValue;
		}
	}

	public sealed class WWWForm
	{
		internal Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
	}

	// file:// addresses are read from disk at once, and jar:file://<dataPath>!/assets/<path> (inside the APK)
	// from <streamingAssetsPath>/<path>; any other address fails: there is no network
	public class WWW : IDisposable
	{
		byte[] data;

		public string url { get; private set; }
		public string error { get; private set; }
		/// <summary>
		/// Always done at once, since the constructor reads the file synchronously; Unity's WWW
		/// loads in the background and is polled or yielded on.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1; } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
		public AssetBundle assetBundle { get { return null; } }

		public Texture2D texture
		{
			get {
				Texture2D t = new Texture2D(2, 2);
				if (data != null)
					t.LoadImage(data);
				return t;
			}
		}

		public WWW(string url)
		{
			this.url = url;
			string apk = "jar:file://" + Application.dataPath + "!/assets/";
			if (url.StartsWith(apk))
				url = "file://" + Application.streamingAssetsPath + "/" + url.Substring(apk.Length);
			if (!url.StartsWith("file://")) {
				error = "Cannot connect to destination host";
				return;
			}
			string path = Uri.UnescapeDataString(url.Substring("file://".Length));
			if (File.Exists(path))
				data = File.ReadAllBytes(path);
			else
				error = "Couldn't open file " + path;
		}

		/// <summary>
		/// The form is ignored, so no fields are posted; Unity would send them as a POST.
		/// </summary>
		public WWW(string url, WWWForm form) : this(url) { }

		/// <summary>
		/// The version is ignored and nothing is cached; Unity keeps downloaded bundles by version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public void Dispose() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message, LogType.Log); }
		public static void LogWarning(object message) { Write(message, LogType.Warning); }
		public static void LogError(object message) { Write(message, LogType.Error); }

		public static void LogException(Exception exception)
		{
			Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace);
		}

		static void Write(object message, LogType type, string stackTrace = "")
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text + (type == LogType.Exception ? "\n" + stackTrace : ""));
			if (Application.logCallback != null)
				Application.logCallback(text, stackTrace ?? "", type);
		}
	}

	public static class SystemInfo
	{
		// stable for this machine
		public static string deviceUniqueIdentifier
		{
			// A hash of the machine name, so machines sharing a name share it; Unity reads an
			// identifier of the device.
			get { return BitConverter.ToString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).Replace("-", "").ToLowerInvariant(); }
		}
	}
}
