// Stand-in for HOTween 1.x (namespace Holoville.HOTween): the static entry points, the settings
// enums and the component that ticks every tween once a frame, like the library's own hidden
// "HOTween" object kept across scene loads.
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear,
		EaseInQuad, EaseOutQuad, EaseInOutQuad,
		EaseOutCubic,
		EaseInBack, EaseOutBack,
		EaseInBounce, EaseOutBounce,
		EaseOutElastic, EaseInOutElastic,
		AnimationCurve
	}

	public enum UpdateType { Update, TimeScaleIndependentUpdate }

	public enum LoopType { Restart, Yoyo }

	public enum PathType { Linear, Curved }

	public interface IHOTweenComponent
	{
		float duration { get; }
		float position { get; }
	}

	public static class HOTween
	{
		internal static List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();
		static TweenRunner runner;

		public static void Init (bool p_permanentInstance)
		{
			EnsureRunner();
		}

		public static Tweener To (object p_target, float p_duration, TweenParms p_parms)
		{
			return Add(new Tweener(p_target, p_duration, p_parms, false));
		}

		public static Tweener From (object p_target, float p_duration, TweenParms p_parms)
		{
			return Add(new Tweener(p_target, p_duration, p_parms, true));
		}

		// Kills the given tween, or every tween whose target is the given object.
		public static int Kill (object p_target)
		{
			int n = 0;
			foreach (ABSTweenComponent t in tweens.ToArray())
			{
				if (t == p_target || (t is Tweener && ((Tweener)t).target == p_target))
				{
					t.Kill();
					n++;
				}
			}
			return n;
		}

		public static int Kill (Tweener p_tweener)
		{
			return Kill((object)p_tweener);
		}

		// Rewinds every running tween of the target to its start and plays it again.
		public static int Restart (object p_target)
		{
			int n = 0;
			foreach (ABSTweenComponent t in tweens.ToArray())
			{
				if (t is Tweener && ((Tweener)t).target == p_target)
				{
					t.Restart();
					n++;
				}
			}
			return n;
		}

		public static List<IHOTweenComponent> GetAllTweens ()
		{
			return new List<IHOTweenComponent>(tweens.ToArray());
		}

		internal static T Add<T> (T tween) where T : ABSTweenComponent
		{
			EnsureRunner();
			tweens.Add(tween);
			return tween;
		}

		static void EnsureRunner ()
		{
			if (runner != null) return;
			GameObject go = new GameObject("HOTween");
			Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<TweenRunner>();
		}

		internal static void Step (float scaledDelta, float realDelta)
		{
			foreach (ABSTweenComponent t in tweens.ToArray())
			{
				if (t.killed) continue;
				t.Step(t.updateType == UpdateType.TimeScaleIndependentUpdate ? realDelta : scaledDelta);
			}
		}

		internal static void RunnerDestroyed ()
		{
			tweens.Clear();
		}
	}
}

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback ();
		public delegate void TweenCallbackWParms (TweenEvent p_callbackData);
	}

	// Ticks the tweens on the engine's frames: scaled time for UpdateType.Update, real time for
	// TimeScaleIndependentUpdate.
	internal class TweenRunner : MonoBehaviour
	{
		float lastRealTime;

		void Awake ()
		{
			lastRealTime = Time.realtimeSinceStartup;
		}

		void Update ()
		{
			float now = Time.realtimeSinceStartup;
			float real = now - lastRealTime;
			lastRealTime = now;
			HOTween.Step(Time.deltaTime, real);
		}

		void OnDestroy ()
		{
			HOTween.RunnerDestroyed();
		}
	}
}
