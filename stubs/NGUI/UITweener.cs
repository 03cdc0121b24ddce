// Stand-ins for NGUI's UITweener and its TweenAlpha, TweenScale, TweenRotation and TweenPosition
// components: they hold their settings, and playing them is inert (the project's flow does not wait
// on them).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	public bool ignoreTimeScale = true;
	public float duration = 1f;

	public void ResetToBeginning () {}

	public void PlayForward () {}

	public void PlayReverse () {}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
}
