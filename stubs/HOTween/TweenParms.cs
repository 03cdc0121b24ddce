// Stand-in for HOTween's TweenParms and SequenceParms: the chained settings of a tween or sequence.
// A TweenParms can be reused: every tween copies what it needs when it is made.
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal class PropData
		{
			public string name;
			public object value;
			public bool isRelative;
		}

		internal List<PropData> props = new List<PropData>();
		internal EaseType easeType = EaseType.EaseOutQuad;
		internal AnimationCurve easeCurve;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Holoville.HOTween.UpdateType updateType = Holoville.HOTween.UpdateType.Update;
		internal TweenDelegate.TweenCallback onStart;
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
		internal object[] onCompleteParms;
		internal TweenDelegate.TweenCallbackWParms onUpdateWParms;
		internal object[] onUpdateParms;

		public TweenParms Prop (string p_propName, object p_endValOrPlugin)
		{
			return Prop(p_propName, p_endValOrPlugin, false);
		}

		public TweenParms Prop (string p_propName, object p_endValOrPlugin, bool p_isRelative)
		{
			PropData p = new PropData();
			p.name = p_propName;
			p.value = p_endValOrPlugin;
			p.isRelative = p_isRelative;
			props.Add(p);
			return this;
		}

		public TweenParms Ease (EaseType p_easeType)
		{
			easeType = p_easeType;
			return this;
		}

		public TweenParms Ease (AnimationCurve p_easeAnimationCurve)
		{
			easeType = EaseType.AnimationCurve;
			easeCurve = p_easeAnimationCurve;
			return this;
		}

		public TweenParms Delay (float p_delay)
		{
			delay = p_delay;
			return this;
		}

		public TweenParms Loops (int p_loops, LoopType p_loopType)
		{
			loops = p_loops;
			loopType = p_loopType;
			return this;
		}

		public TweenParms UpdateType (UpdateType p_updateType)
		{
			updateType = p_updateType;
			return this;
		}

		public TweenParms OnStart (TweenDelegate.TweenCallback p_function)
		{
			onStart = p_function;
			return this;
		}

		public TweenParms OnUpdate (TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onUpdateWParms = p_function;
			onUpdateParms = p_funcParms;
			return this;
		}

		public TweenParms OnComplete (TweenDelegate.TweenCallback p_function)
		{
			onComplete = p_function;
			return this;
		}

		// No "params" here: with it, the parameterless delegate { } arguments at the callers would
		// match both OnComplete overloads.
		public TweenParms OnComplete (TweenDelegate.TweenCallbackWParms p_function, object[] p_funcParms)
		{
			onCompleteWParms = p_function;
			onCompleteParms = p_funcParms;
			return this;
		}
	}

	public class SequenceParms
	{
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal TweenDelegate.TweenCallback onComplete;

		public SequenceParms Loops (int p_loops, LoopType p_loopType)
		{
			loops = p_loops;
			loopType = p_loopType;
			return this;
		}

		public SequenceParms OnComplete (TweenDelegate.TweenCallback p_function)
		{
			onComplete = p_function;
			return this;
		}
	}
}
