// Stand-in for Unity's UnityEngine.Object, GameObject, Component and ScriptableObject: instance ids, the
// destroyed-equals-null comparison, deferred Destroy, Instantiate by reflective cloning, the component list,
// activation and the object finders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int lastId;

		internal int id = ++lastId;
		internal bool destroyed, asset;
		string objectName = "";

		public HideFlags hideFlags { get; set; }

		public string name
		{
			get { Component c = this as Component; return c != null && c.go != null ? c.go.name : objectName; }
			set { Component c = this as Component; if (c != null && c.go != null) c.go.name = value; else objectName = value; }
		}

		public int GetInstanceID() { return id; }

		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t)
		{
			if (Asset(obj))
				return;
			if (!IsNull(obj))
				Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj) && !Asset(obj))
				Engine.DestroyNow(obj);
		}

		static bool Asset(Object obj)
		{
			if ((object)obj == null || !obj.asset)
				return false;
			Debug.LogError("Destroying assets is not permitted to avoid data loss.");
			return true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target is Component ? ((Component)target).go : null);
			if (g != null)
				g.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, t => { t.position = position; t.rotation = rotation; });
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in Engine.objects) {
				if (!g.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(g))
					found.Add(g);
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
	}

	public class ScriptableObject : Object
	{
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool self = true;

		/// <summary>
		/// Any int is kept as the layer in this stub, unlike Unity, which rejects a value outside 0
		/// to 31 with an error.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is kept as the tag in this stub, unlike Unity, which throws for a tag that is
		/// not defined in the project.
		/// </summary>
		public string tag { get; set; }
		public bool isStatic { get; set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			tag = "Untagged";
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Engine.objects.Add(this);
			foreach (Type t in types)
				AddComponent(t);
		}

		public bool activeSelf { get { return self; } }
		internal bool activeChain { get { return self && (transform.parent == null || transform.parent.gameObject.activeChain); } }
		public bool activeInHierarchy { get { return !asset && activeChain; } }

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (self == value)
				return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy)
				Engine.Activate(this, !was);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent(need) == null)
						AddComponent(need);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			c.asset = asset;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !asset) {
				Engine.behaviours.Add(b);
				if (activeInHierarchy)
					Engine.Wake(b);
			}
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }

		// active objects only, like Unity
		public Component GetComponentInChildren(Type type)
		{
			if (!activeChain)
				return null;
			Component c = GetComponent(type);
			for (int i = 0; c == null && i < transform.children.Count; i++)
				c = transform.children[i].gameObject.GetComponentInChildren(type);
			return c;
		}

		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}

		void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeChain)
				return;
			found.AddRange(GetComponents(type));
			foreach (Transform t in transform.children)
				t.gameObject.Collect(type, includeInactive, found);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && Engine.Call((MonoBehaviour)c, methodName, value))
					received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>
		/// The options argument is ignored in this stub, so a broadcast that reaches no receiver
		/// logs nothing, unlike Unity, which logs an error under RequireReceiver.
		/// </summary>
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (Component c in GetComponentsInChildren(typeof(MonoBehaviour)))
				Engine.Call((MonoBehaviour)c, methodName, parameter);
		}

		// active objects only
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(g => g.activeInHierarchy && g.name == name);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public bool active
		{
			get { return go.active; }
			set { go.active = value; }
		}

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, parameter, options); }
	}

	// Instantiate: copies a hierarchy with its components' serialized fields; references into the copied
	// hierarchy point to the copies.
	static class Cloner
	{
		public static Object Clone(Object original, Action<Transform> place)
		{
			if ((object)original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject root = original as GameObject ?? (original is Component ? ((Component)original).go : null);
			if (root == null) {
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject clone = CopyTree(root, null, map, made);
			clone.name = root.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map)
				if (!(p.Key is GameObject) && !(p.Key is Transform))
					CopyFields(p.Key, p.Value, map);
			Transform t = clone.transform;
			t.localPosition = root.transform.position;
			t.localRotation = root.transform.rotation;
			if (place != null)
				place(t);
			foreach (GameObject g in made)
				foreach (Component c in g.components)
					if (c is MonoBehaviour)
						Engine.behaviours.Add((MonoBehaviour)c);
			if (clone.activeInHierarchy)
				Engine.Activate(clone, true);
			return map[original];
		}

		static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject c = new GameObject(g.name);
			c.SetActive(g.activeSelf);
			c.layer = g.layer;
			c.tag = g.tag;
			map[g] = c;
			map[g.transform] = c.transform;
			made.Add(c);
			Transform t = c.transform;
			t.parentTransform = parent;
			if (parent != null)
				parent.children.Add(t);
			t.localPosition = g.transform.localPosition;
			t.localRotation = g.transform.localRotation;
			t.localScale = g.transform.localScale;
			foreach (Component oc in g.components) {
				if (oc is Transform)
					continue;
				Component nc = (Component)Activator.CreateInstance(oc.GetType(), true);
				nc.go = c;
				c.components.Add(nc);
				map[oc] = nc;
			}
			foreach (Transform child in g.transform.children)
				CopyTree(child.gameObject, t, map, made);
			return c;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f))
						f.SetValue(to, Copy(f.GetValue(from), map, 0));
			Behaviour b = from as Behaviour;
			if (b != null)
				((Behaviour)to).on = b.on;
		}

		// what Unity serializes: public or [SerializeField] fields, not static, readonly or [NonSerialized]
		static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
				return false;
			return typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsValueType || f.FieldType == typeof(string)
				|| f.FieldType.IsArray || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
				|| Plain(f.FieldType) || f.FieldType == typeof(AnimationCurve);
		}

		// a [Serializable] class of the game's own
		static bool Plain(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			Object o = v as Object;
			if ((object)o != null)
				return map.TryGetValue(o, out Object m) ? m : v;
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || depth > 8)
				return v;
			Array a = v as Array;
			if (a != null) {
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					n.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType) {
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l)
					n.Add(Copy(e, map, depth + 1));
				return n;
			}
			if (v is AnimationCurve)
				return new AnimationCurve((Keyframe[])((AnimationCurve)v).keys.Clone());
			if (v.GetType().IsValueType || !Plain(v.GetType()))
				return v;
			object c = Activator.CreateInstance(v.GetType(), true);
			for (Type t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly)
						f.SetValue(c, Copy(f.GetValue(v), map, depth + 1));
			return c;
		}
	}
}
