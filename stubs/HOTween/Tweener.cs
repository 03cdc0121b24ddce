// Stand-in for HOTween's tween objects: ABSTweenComponent (timing, loops, callbacks), Tweener (changes
// named fields or properties of its target by reflection) and Sequence (plays tweens on a timeline),
// with TweenEvent, the data given to callbacks.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween.Core
{
	public class TweenEvent
	{
		public IHOTweenComponent tween;
		public object[] parms;

		internal TweenEvent (IHOTweenComponent p_tween, object[] p_parms)
		{
			tween = p_tween;
			parms = p_parms;
		}
	}

	public abstract class ABSTweenComponent : IHOTweenComponent
	{
		internal float mDuration;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType;
		internal UpdateType updateType;
		internal TweenDelegate.TweenCallback onStart;
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
		internal object[] onCompleteParms;
		internal TweenDelegate.TweenCallbackWParms onUpdateWParms;
		internal object[] onUpdateParms;

		internal float elapsed;
		internal bool started;
		internal bool complete;
		internal bool killed;
		internal bool paused;
		float mPosition;

		public float duration { get { return mDuration; } }

		// Time within the current loop.
		public float position { get { return mPosition; } }

		public bool isComplete { get { return complete; } }

		// The whole length: delay plus every loop (infinite loops never end).
		internal float fullDuration
		{
			get { return loops < 0 ? float.PositiveInfinity : delay + mDuration * Math.Max(loops, 1); }
		}

		public void Kill ()
		{
			killed = true;
			HOTween.tweens.Remove(this);
		}

		public void Play ()
		{
			paused = false;
		}

		/// <summary>
		/// Works exactly like Play: this stub has no backwards playback, whereas in HOTween
		/// PlayForward also turns a tween that plays backwards to play forwards.
		/// </summary>
		public void PlayForward ()
		{
			paused = false;
		}

		internal void Restart ()
		{
			complete = false;
			paused = false;
			GoTo(0f);
		}

		internal void Step (float dt)
		{
			if (paused || complete || killed) return;
			GoTo(elapsed + dt);
		}

		// Moves to time t since play (delay included), firing the callbacks that this passes.
		internal void GoTo (float t)
		{
			elapsed = t;
			if (!Alive()) { Kill(); return; }
			if (t < delay)
			{
				complete = false;
				if (started) Apply(0f, 0);
				return;
			}
			if (!started)
			{
				started = true;
				Startup();
				if (onStart != null) onStart();
			}
			int n = Math.Max(loops, 1);
			float pt = t - delay;
			bool done = loops >= 0 && pt >= mDuration * n;
			int loop;
			float pos;
			if (done)
			{
				loop = n - 1;
				pos = mDuration;
			}
			else
			{
				loop = mDuration > 0f ? (int)(pt / mDuration) : 0;
				pos = pt - loop * mDuration;
			}
			mPosition = pos;
			float f = mDuration > 0f ? pos / mDuration : 1f;
			if (loopType == LoopType.Yoyo && (loop & 1) == 1) f = 1f - f;
			Apply(f, loop);
			if (onUpdateWParms != null) onUpdateWParms(new TweenEvent(this, onUpdateParms));
			if (done && !complete)
			{
				complete = true;
				HOTween.tweens.Remove(this);
				if (onComplete != null) onComplete();
				if (onCompleteWParms != null) onCompleteWParms(new TweenEvent(this, onCompleteParms));
			}
			else if (!done) complete = false;
		}

		internal virtual bool Alive ()
		{
			return true;
		}

		internal virtual void Startup () {}

		// f: the fraction of the loop (0 start, 1 end), before easing.
		internal abstract void Apply (float f, int loop);
	}
}

namespace Holoville.HOTween
{
	using Holoville.HOTween.Core;

	public class Tweener : ABSTweenComponent
	{
		internal object target;
		EaseType easeType;
		AnimationCurve easeCurve;
		bool isFrom;
		bool initialized;
		List<TweenProp> props = new List<TweenProp>();

		internal Tweener (object p_target, float p_duration, TweenParms p, bool p_isFrom)
		{
			target = p_target;
			mDuration = p_duration;
			isFrom = p_isFrom;
			easeType = p.easeType;
			easeCurve = p.easeCurve;
			delay = p.delay;
			loops = p.loops;
			loopType = p.loopType;
			updateType = p.updateType;
			onStart = p.onStart;
			onComplete = p.onComplete;
			onCompleteWParms = p.onCompleteWParms;
			onCompleteParms = p.onCompleteParms;
			onUpdateWParms = p.onUpdateWParms;
			onUpdateParms = p.onUpdateParms;
			foreach (TweenParms.PropData d in p.props)
			{
				TweenProp tp = new TweenProp(target, d);
				if (tp.found) props.Add(tp);
				else Debug.LogWarning("HOTween: " + target.GetType().Name + " has no field or property " + d.name);
			}
			// A From tween shows its starting values at once, even while it waits for its delay.
			if (isFrom) Startup();
		}

		internal override bool Alive ()
		{
			UnityEngine.Object o = target as UnityEngine.Object;
			return !(target is UnityEngine.Object) || o != null;
		}

		internal override void Startup ()
		{
			if (initialized) return;
			initialized = true;
			foreach (TweenProp p in props) p.Startup(isFrom);
		}

		internal override void Apply (float f, int loop)
		{
			float e = easeType == EaseType.AnimationCurve ? easeCurve.Evaluate(f) : Easing.Ease(easeType, f);
			foreach (TweenProp p in props) p.Apply(e);
		}
	}

	public class Sequence : ABSTweenComponent
	{
		class Item
		{
			public float time;
			public ABSTweenComponent tween;
		}

		List<Item> items = new List<Item>();
		int lastLoop;

		public Sequence () : this(new SequenceParms()) {}

		/// <summary>
		/// Only the loops, the loop type and the complete callback are taken from the parameters,
		/// while HOTween's sequences also use the other callbacks and settings their SequenceParms
		/// carry.
		/// </summary>
		public Sequence (SequenceParms p)
		{
			loops = p.loops;
			loopType = p.loopType;
			onComplete = p.onComplete;
			// A sequence waits for Play.
			paused = true;
			HOTween.Add(this);
		}

		public float Append (IHOTweenComponent p_twMember)
		{
			return Insert(mDuration, p_twMember);
		}

		public float Insert (float p_time, IHOTweenComponent p_twMember)
		{
			ABSTweenComponent t = (ABSTweenComponent)p_twMember;
			HOTween.tweens.Remove(t);
			Item it = new Item();
			it.time = p_time;
			it.tween = t;
			items.Add(it);
			mDuration = Math.Max(mDuration, p_time + t.fullDuration);
			return mDuration;
		}

		internal override void Apply (float f, int loop)
		{
			// Passing into a new loop first plays the old one to its end, so no tween skips its end.
			if (loop != lastLoop)
			{
				SetChildren(lastLoop % 2 == 1 && loopType == LoopType.Yoyo ? 0f : mDuration);
				lastLoop = loop;
			}
			SetChildren(f * mDuration);
		}

		void SetChildren (float t)
		{
			foreach (Item it in items)
			{
				if (it.tween.killed || (it.tween.complete && t - it.time >= it.tween.fullDuration)) continue;
				if (t >= it.time || it.tween.started) it.tween.GoTo(Math.Max(t - it.time, 0f));
			}
		}
	}

	static class Easing
	{
		const float Back = 1.70158f;

		public static float Ease (EaseType type, float t)
		{
			switch (type)
			{
			case EaseType.EaseInQuad: return t * t;
			case EaseType.EaseOutQuad: return -t * (t - 2f);
			case EaseType.EaseInOutQuad: return t < 0.5f ? 2f * t * t : -2f * t * t + 4f * t - 1f;
			case EaseType.EaseOutCubic: t -= 1f; return t * t * t + 1f;
			case EaseType.EaseInBack: return t * t * ((Back + 1f) * t - Back);
			case EaseType.EaseOutBack: t -= 1f; return t * t * ((Back + 1f) * t + Back) + 1f;
			case EaseType.EaseInBounce: return 1f - OutBounce(1f - t);
			case EaseType.EaseOutBounce: return OutBounce(t);
			case EaseType.EaseOutElastic:
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
			case EaseType.EaseInOutElastic:
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				double u = t * 2 - 1;
				double s = Math.Sin((u - 0.1125) * 2 * Math.PI / 0.45);
				return (float)(u < 0 ? -0.5 * Math.Pow(2, 10 * u) * s : 0.5 * Math.Pow(2, -10 * u) * s + 1);
			// Every ease not listed above, such as EaseInCubic or EaseInOutSine, plays linear in
			// this stub, while HOTween gives each its own curve.
			default: return t;
			}
		}

		static float OutBounce (float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}

	// One named member of the target and the values it goes between.
	class TweenProp
	{
		object target;
		string name;
		object value;
		bool isRelative;
		PropertyInfo prop;
		FieldInfo field;
		Type type;
		object start;
		object end;
		Vector3[] path;
		float[] lengths;
		bool curved;

		public TweenProp (object p_target, TweenParms.PropData d)
		{
			target = p_target;
			name = d.name;
			value = d.value;
			isRelative = d.isRelative;
			for (Type t = target.GetType(); t != null && prop == null && field == null; t = t.BaseType)
			{
				BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				prop = t.GetProperty(name, f);
				if (prop == null) field = t.GetField(name, f);
			}
			if (found) type = prop != null ? prop.PropertyType : field.FieldType;
		}

		public bool found { get { return prop != null || this.field != null; } }

		object Get ()
		{
			return prop != null ? prop.GetValue(target, null) : field.GetValue(target);
		}

		void Set (object v)
		{
			if (prop != null) prop.SetValue(target, v, null);
			else field.SetValue(target, v);
		}

		public void Startup (bool isFrom)
		{
			object current = Get();
			if (value is PlugVector3Path)
			{
				PlugVector3Path plug = (PlugVector3Path)value;
				path = new Vector3[plug.path.Length + 1];
				path[0] = (Vector3)current;
				Array.Copy(plug.path, 0, path, 1, plug.path.Length);
				curved = plug.pathType == PathType.Curved;
				lengths = new float[path.Length - 1];
				for (int i = 0; i < lengths.Length; i++) lengths[i] = Length(path[i + 1] - path[i]);
				return;
			}
			object given = Convert(value);
			if (isRelative) given = Add(current, given);
			start = isFrom ? given : current;
			end = isFrom ? current : given;
			if (isFrom) Set(start);
		}

		public void Apply (float e)
		{
			if (path != null) Set(PathPoint(e));
			else Set(Lerp(start, end, e));
		}

		object Convert (object v)
		{
			if (type == typeof(float)) return System.Convert.ToSingle(v);
			if (type == typeof(int)) return System.Convert.ToInt32(v);
			if (type == typeof(Vector3) && v is Vector2) return (Vector3)(Vector2)v;
			return v;
		}

		object Add (object a, object b)
		{
			if (type == typeof(float)) return (float)a + (float)b;
			if (type == typeof(int)) return (int)a + (int)b;
			if (type == typeof(Vector3)) return (Vector3)a + (Vector3)b;
			if (type == typeof(Color)) return (Color)a + (Color)b;
			throw new ArgumentException("HOTween: relative values for " + type.Name + " are not supported");
		}

		object Lerp (object a, object b, float e)
		{
			if (type == typeof(float)) return (float)a + ((float)b - (float)a) * e;
			if (type == typeof(int)) return (int)Math.Round((int)a + ((int)b - (int)a) * (double)e);
			if (type == typeof(Vector3)) return (Vector3)a + ((Vector3)b - (Vector3)a) * e;
			if (type == typeof(Vector2)) return (Vector2)a + ((Vector2)b - (Vector2)a) * e;
			if (type == typeof(Color)) return (Color)a + ((Color)b - (Color)a) * e;
			if (type == typeof(Quaternion)) return Nlerp((Quaternion)a, (Quaternion)b, e);
			// Member types other than these, such as Rect, Vector4 or string, which HOTween tweens
			// with its own plugins, throw here instead.
			throw new ArgumentException("HOTween: cannot tween a " + type.Name);
		}

		static Quaternion Nlerp (Quaternion a, Quaternion b, float e)
		{
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			float s = dot < 0f ? -1f : 1f;
			float x = a.x + (s * b.x - a.x) * e, y = a.y + (s * b.y - a.y) * e;
			float z = a.z + (s * b.z - a.z) * e, w = a.w + (s * b.w - a.w) * e;
			float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return new Quaternion(x / m, y / m, z / m, w / m);
		}

		// The point at fraction e of the path's length, through straight segments or a Catmull-Rom
		// curve.
		Vector3 PathPoint (float e)
		{
			float total = 0f;
			foreach (float l in lengths) total += l;
			float d = e * total;
			int i = 0;
			while (i < lengths.Length - 1 && d > lengths[i]) { d -= lengths[i]; i++; }
			float u = lengths[i] > 0f ? d / lengths[i] : 1f;
			Vector3 p1 = path[i], p2 = path[i + 1];
			if (!curved) return p1 + (p2 - p1) * u;
			Vector3 p0 = i > 0 ? path[i - 1] : p1 + (p1 - p2);
			Vector3 p3 = i + 2 < path.Length ? path[i + 2] : p2 + (p2 - p1);
			return CatmullRom(p0, p1, p2, p3, u);
		}

		internal static Vector3 CatmullRom (Vector3 a, Vector3 b, Vector3 c, Vector3 d, float u)
		{
			float u2 = u * u, u3 = u2 * u;
			return ((b * 3f - a - c * 3f + d) * u3 + (a * 2f - b * 5f + c * 4f - d) * u2 + (c - a) * u + b * 2f) * 0.5f;
		}

		static float Length (Vector3 v)
		{
			return (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
		}
	}
}
