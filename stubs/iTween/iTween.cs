// Stand-in for iTween 2.0: each tween is an iTween component added to the GameObject it moves; it
// runs over the engine's frames (scaled time) and sends its onupdate/oncomplete messages by method
// name, then removes itself. Only the calls that src makes are here.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeOutCirc, easeOutExpo,
		easeInBack, easeInOutBack, easeOutBounce, linear
	}

	static List<iTween> running = new List<iTween>();

	string type;
	Hashtable args;
	float time;
	float elapsed;
	EaseType ease;
	bool isLocal;
	bool ready;
	Vector3 from;
	Vector3 to;
	float fromValue;
	float toValue;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>
	/// Does nothing in this stub, whereas iTween's Init launches a short warm-up tween on the
	/// target.
	/// </summary>
	public static void Init (GameObject target) {}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch(target, args, "scale");
	}

	// Jumps to the given scale now and goes back to the current one.
	public static void ScaleFrom (GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 current = t.localScale;
		t.localScale = Target(current, args, "scale");
		Hashtable a = (Hashtable)args.Clone();
		a.Remove("x"); a.Remove("y"); a.Remove("z");
		a["scale"] = current;
		Launch(target, a, "scale");
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Launch(target, args, "move");
	}

	public static void ValueTo (GameObject target, Hashtable args)
	{
		Launch(target, args, "value");
	}

	public static void ShakePosition (GameObject target, Hashtable args)
	{
		Launch(target, args, "shakeposition");
	}

	public static void ShakeScale (GameObject target, Hashtable args)
	{
		Launch(target, args, "shakescale");
	}

	public static void Stop (GameObject target)
	{
		foreach (iTween t in running.ToArray())
		{
			if (t == null) running.Remove(t);
			else if (t.gameObject == target) { running.Remove(t); Destroy(t); }
		}
	}

	// The point at a fraction of a Catmull-Rom curve through the points, each section between two
	// points taking an equal share.
	public static Vector3 PointOnPath (Vector3[] path, float percent)
	{
		int n = path.Length;
		Vector3[] c = new Vector3[n + 2];
		Array.Copy(path, 0, c, 1, n);
		c[0] = path[0] + (path[0] - path[1]);
		c[n + 1] = path[n - 1] + (path[n - 1] - path[n - 2]);
		int sections = n - 1;
		int i = Math.Min((int)Math.Floor(percent * sections), sections - 1);
		float u = percent * sections - i;
		Vector3 a = c[i], b = c[i + 1], d = c[i + 2], e = c[i + 3];
		float u2 = u * u, u3 = u2 * u;
		return ((b * 3f - a - d * 3f + e) * u3 + (a * 2f - b * 5f + d * 4f - e) * u2 + (d - a) * u + b * 2f) * 0.5f;
	}

	static void Launch (GameObject target, Hashtable args, string type)
	{
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.args = args;
		// Only time, easetype and islocal are read here, and later the target keys, from, to and
		// the onupdate and oncomplete names and targets; keys such as delay, speed, looptype or
		// oncompleteparams are ignored, unlike iTween, which honours them.
		t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.ease = EaseType.easeOutExpo;
		if (args["easetype"] is EaseType) t.ease = (EaseType)args["easetype"];
		else if (args["easetype"] is string) t.ease = (EaseType)Enum.Parse(typeof(EaseType), (string)args["easetype"], true);
		t.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		running.Add(t);
	}

	// The end vector: a whole vector under key, or the current one with any of x, y, z replaced.
	static Vector3 Target (Vector3 current, Hashtable args, string key)
	{
		if (args.Contains(key)) return (Vector3)args[key];
		Vector3 v = current;
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	// For a shake: how far each axis may move.
	Vector3 Amount ()
	{
		if (args.Contains("amount")) return (Vector3)args["amount"];
		Vector3 v = Vector3.zero;
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	Vector3 Position
	{
		get { return isLocal ? transform.localPosition : transform.position; }
		set { if (isLocal) transform.localPosition = value; else transform.position = value; }
	}

	void Begin ()
	{
		ready = true;
		switch (type)
		{
		case "scale": from = transform.localScale; to = Target(from, args, "scale"); break;
		case "move": from = Position; to = Target(from, args, "position"); break;
		case "shakeposition": from = Position; to = Amount(); break;
		case "shakescale": from = transform.localScale; to = Amount(); break;
		case "value": fromValue = Convert.ToSingle(args["from"]); toValue = Convert.ToSingle(args["to"]); break;
		}
	}

	void Update ()
	{
		if (!ready) Begin();
		elapsed += Time.deltaTime;
		float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		float e = Ease(ease, p);
		switch (type)
		{
		case "scale": transform.localScale = from + (to - from) * e; break;
		case "move": Position = from + (to - from) * e; break;
		case "shakeposition": Position = from + Shake(to, p); break;
		case "shakescale": transform.localScale = from + Shake(to, p); break;
		case "value":
			float v = fromValue + (toValue - fromValue) * e;
			if (args.Contains("onupdate")) Receiver("onupdatetarget").SendMessage((string)args["onupdate"], v, SendMessageOptions.DontRequireReceiver);
			break;
		}
		if (p >= 1f)
		{
			running.Remove(this);
			Destroy(this);
			if (args.Contains("oncomplete"))
				Receiver("oncompletetarget").SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
		}
	}

	GameObject Receiver (string key)
	{
		return args.Contains(key) ? (GameObject)args[key] : gameObject;
	}

	// A random offset within the amount, shrinking to nothing at the end.
	static Vector3 Shake (Vector3 amount, float p)
	{
		float k = 1f - p;
		return new Vector3(UnityEngine.Random.Range(-amount.x, amount.x) * k, UnityEngine.Random.Range(-amount.y, amount.y) * k, UnityEngine.Random.Range(-amount.z, amount.z) * k);
	}

	static float Ease (EaseType type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return -t * (t - 2f);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -2f * t * t + 4f * t - 1f;
		case EaseType.easeOutCirc: t -= 1f; return Mathf.Sqrt(1f - t * t);
		case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
		case EaseType.easeInOutBack:
			const float s2 = s * 1.525f;
			t *= 2f;
			if (t < 1f) return 0.5f * t * t * ((s2 + 1f) * t - s2);
			t -= 2f;
			return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
		case EaseType.easeOutBounce:
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		default: return t;
		}
	}
}
