/*
 * Shows a splash texture, then loads the "update" scene. With is360 set it waits half a second;
 * otherwise it fades the texture's alpha from 1 to 0 over one second along curve, ignoring time
 * scale, destroys the texture and waits half a second.
 */
using UnityEngine;
using Holoville.HOTween;

public class SplashImage : MonoBehaviour {
	
	public AnimationCurve curve;
	public UITexture tex;
	//是否还是360
	public bool is360;
	// Use this for initialization
	void Start () {
		if (is360)
		{
			Invoke("jump", 0.5f);
		}
		else
		{
			TweenParms p = new TweenParms().Prop("alpha", 0, false).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(curve);
			tex.alpha = 1;
			HOTween.To(tex, 1, p.OnComplete(delegate{
				Destroy(tex);
				Invoke("jump", 0.5f);
			}));
		}
	}
	
	void jump()
	{
        Application.LoadLevel("update");
	}
}
