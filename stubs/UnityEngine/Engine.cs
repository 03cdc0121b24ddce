// Stands in for Unity's player loop and its Time class. Engine is the host's control (not a Unity type):
// Host and tests set the paths, register scenes and resources and step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		/// <summary>
		/// Moves by frameTime on each stepped frame, not by the wall clock as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// Stored only: Frame never clamps deltaTime or the FixedUpdate catch-up to it, where Unity
		/// caps each frame at this value.
		/// </summary>
		public static float maximumDeltaTime { get; set; } = 1f / 3;
		/// <summary>
		/// No smoothing: the same as deltaTime, where Unity averages it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static int frameCount { get; internal set; }
	}

	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public float due, rate;
		}

		class Load
		{
			public string scene;
			public bool additive;
			public AsyncOperation op;
		}

		public static float frameTime = 1f / 30;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static List<string> sceneNames = new List<string>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Load> loads = new List<Load>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedTime;

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null)
					DestroyNow(g);
			foreach (Object o in resources.Values) {
				GameObject g = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
				DestroyNow(g ?? o);
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			resources.Clear();
			sceneNames.Clear();
			scenes.Clear();
			loads.Clear();
			fixedTime = 0;
			frameTime = 1f / 30;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Time.maximumDeltaTime = 1f / 3;
			Application.Reset();
			PlayerPrefs.Reset();
			AndroidJavaObject.Reset();
		}

		public static void SetPaths(string assetsPath, string persistentDataPath)
		{
			Directory.CreateDirectory(persistentDataPath);
			Application.dataPath = assetsPath;
			Application.streamingAssetsPath = Path.Combine(assetsPath, "StreamingAssets");
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Reset();
		}

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name))
				sceneNames.Add(name);
			scenes[name] = build;
		}

		// a registered GameObject (or a component of one) becomes an asset, like a prefab: out of the scene
		public static void RegisterResource(string path, Object asset)
		{
			GameObject g = asset as GameObject ?? (asset is Component ? ((Component)asset).gameObject : null);
			if (g != null)
				MakeAsset(g);
			asset.asset = true;
			resources[path] = asset;
		}

		static void MakeAsset(GameObject g)
		{
			if (g.activeInHierarchy)
				Activate(g, false);
			g.asset = true;
			foreach (Component c in g.components)
				c.asset = true;
			objects.Remove(g);
			behaviours.RemoveAll(b => b.go == g);
			foreach (Transform t in g.transform.children)
				MakeAsset(t.gameObject);
		}

		public static void LoadScene(string name) { LoadNow(name, false); }

		internal static bool HasScene(string name) { return scenes.ContainsKey(name); }

		internal static void QueueLoad(string name, bool additive, AsyncOperation op)
		{
			loads.Add(new Load { scene = name, additive = additive, op = op });
		}

		static void LoadNow(string name, bool additive)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive) {
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && g.transform.parent == null && !g.kept)
						DestroyNow(g);
				Application.loadedLevelName = name;
				Application.loadedLevel = sceneNames.IndexOf(name);
			}
			build();
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
				Frame();
		}

		public static bool StepUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++) {
				if (done())
					return true;
				Frame();
			}
			return done();
		}

		static void Frame()
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += frameTime;
			// Every frame lasts exactly frameTime (1/30 s by default) times timeScale, so timing
			// repeats run to run; Unity measures the real time between frames.
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			AndroidJavaObject.SendAnswers();
			Load[] now = loads.ToArray();
			loads.Clear();
			foreach (Load l in now) {
				LoadNow(l.scene, l.additive);
				if (l.op != null)
					l.op.isDone = true;
			}

			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (!b.started && !b.destroyed && b.isActiveAndEnabled) {
					b.started = true;
					IEnumerator routine = Invoke(b, "Start", null) as IEnumerator;
					if (routine != null)
						b.StartCoroutine(routine);
				}
			}

			float delta = Time.deltaTime;
			Time.deltaTime = Time.fixedDeltaTime;
			// A large frameTime runs every step that fits, e.g. frameTime 0.5 gives about 25
			// FixedUpdate calls in one frame, where Unity limits the catch-up by maximumDeltaTime.
			while (fixedTime + Time.fixedDeltaTime <= Time.time) {
				fixedTime += Time.fixedDeltaTime;
				Tick("FixedUpdate");
			}
			Time.deltaTime = delta;

			Tick("Update");

			foreach (Invocation v in invokes.ToArray()) {
				while (invokes.Contains(v) && Time.time >= v.due) {
					if (v.rate < 0)
						invokes.Remove(v);
					else
						v.due += v.rate;
					if (!Call(v.owner, v.name))
						Debug.LogError("Trying to Invoke method: " + v.owner.GetType().Name + "." + v.name + " couldn't be called.");
					if (v.rate <= 0)
						break;
				}
			}
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready())
					c.Advance();
			coroutines.RemoveAll(c => c.done);

			Tick("LateUpdate");

			for (bool any = true; any; ) {
				any = false;
				foreach (KeyValuePair<Object, float> d in destroys.ToArray()) {
					if (d.Value <= Time.time) {
						destroys.Remove(d);
						DestroyNow(d.Key);
						any = true;
					}
				}
			}
		}

		static void Tick(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && !b.destroyed && b.isActiveAndEnabled)
					Call(b, message);
		}

		// Awake (first activation) and OnEnable; or OnDisable, which also stops the coroutines
		internal static void Activate(GameObject g, bool on)
		{
			if (g.asset)
				return;
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed || g.activeInHierarchy != on)
					continue;
				if (on)
					Wake(b);
				else {
					Disable(b);
					b.StopAllCoroutines();
				}
			}
			foreach (Transform t in g.transform.children.ToArray())
				if (t.gameObject.activeSelf)
					Activate(t.gameObject, on);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awake) {
				b.awake = true;
				Call(b, "Awake");
			}
			if (b.on && !b.destroyed && b.go.activeInHierarchy)
				Enable(b);
		}

		// OnEnable and OnDisable come in pairs
		internal static void Enable(MonoBehaviour b)
		{
			if (!b.live) {
				b.live = true;
				Call(b, "OnEnable");
			}
		}

		internal static void Disable(MonoBehaviour b)
		{
			if (b.live) {
				b.live = false;
				Call(b, "OnDisable");
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			GameObject g = o as GameObject;
			if (g != null) {
				foreach (Transform t in g.transform.children.ToArray())
					DestroyNow(t.gameObject);
				foreach (Component c in g.components.ToArray())
					if (!(c is Transform))
						DestroyNow(c);
				if (g.transform.parent != null)
					g.transform.parent.children.Remove(g.transform);
				g.transform.destroyed = true;
				objects.Remove(g);
			} else if (o is Transform) {
				Debug.LogError("Destroying the transform component is not permitted.");
				return;
			} else if (o is Component) {
				Component c = (Component)o;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) {
					Disable(b);
					if (b.awake && !b.go.asset)
						Call(b, "OnDestroy");
					b.StopAllCoroutines();
					invokes.RemoveAll(v => v.owner == b);
					behaviours.Remove(b);
				}
				if (c.go != null)
					c.go.components.Remove(c);
			}
			o.destroyed = true;
		}

		// calls a message method by name (private too); false when the object has none
		internal static bool Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null)
				return false;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		// the method's result (a coroutine's IEnumerator); exceptions go to the log
		internal static object Invoke(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null)
				return null;
			try {
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length < found.GetParameters().Length))
						found = m;
			methods[key] = found;
			return found;
		}
	}
}
