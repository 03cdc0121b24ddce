/*
 * A stage-clear mask that starts hidden. The start event shows a 2000 by 2000 lead background at x
 * 568 and half the game height. It then tweens the width and height to zero over the given time
 * with the chosen ease and finally scales the mask to zero.
 */
using UnityEngine;

public class PguiStageClearMask : MonoBehaviour {
	public UILeadBackground leadBackgroud;
	public Holoville.HOTween.EaseType aminaEaseType;
	UISprite uiSprite;
	GameObject cachedGameOjbect;
	Vector3 initialScale;

	void Awake() {
		cachedGameOjbect = gameObject;
		uiSprite = leadBackgroud.uiSprite;
		// Captured once so each StartMask can undo the zero scale left by the previous run.
		initialScale = uiSprite.cachedTransform.localScale;
		leadBackgroud.extendOnePixel = true;
		GameEventCanter.GetInstance().Event_MGame_StartStageClearMask += StartMask;
		cachedGameOjbect.SetActive(false);
	}

	void OnDestroy() {
		GameEventCanter.GetInstance().Event_MGame_StartStageClearMask -= StartMask;
	}

	void StartMask(float animaTime) {

		cachedGameOjbect.SetActive(true);
		uiSprite.cachedTransform.localPosition = new Vector2(568f, MGameMain.GetInstance().gameHeight * 0.5f);
		uiSprite.width = 2000;
		uiSprite.height = 2000;
		uiSprite.cachedTransform.localScale = initialScale;
		leadBackgroud.enabled = true;
		Holoville.HOTween.HOTween.To(uiSprite, animaTime, new Holoville.HOTween.TweenParms().Prop("width", 0).Ease(aminaEaseType));
		// Both tweens share the duration and end together, but only the height tween sets the
		// final zero scale.
		Holoville.HOTween.HOTween.To(uiSprite, animaTime, new Holoville.HOTween.TweenParms().Prop("height", 0).Ease(aminaEaseType).OnComplete(()=>{
			uiSprite.cachedTransform.localScale = Vector3.zero;
		}));
	}
}
