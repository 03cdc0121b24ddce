/*
 * The frozen-ball skill button. While charging, it splits the icon into gray and colour fills by
 * cooldown ratio. When full, it switches to the full sprites, loops a pulsing light scale and logo
 * alpha, and bounces from half size to full size. Leaving the full state shrinks it back to half.
 */
using UnityEngine;

public class PguiSkillButton_FrozenBall : PguiSkillButton {

	public UISprite spEmptyColor;
	public UISprite spEmptyGray;
	public UISprite spFullBg;
	public UISprite spFullLight;
	public UISprite spFullLogo;
	public float lightLoopTime = 1;
	public AnimationCurve lightLoopCureve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
	public float logoLoopTime = 1;
	public AnimationCurve logoLoopCureve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
	
	float liTimer;
	float loTimer;
	
	void Update() {
		if(spFullLight.enabled == true) {
			// Keeps the timer inside the loop; for example, 1.2 seconds with lightLoopTime 1
			// becomes 0.2. The curve is read at that time in seconds.
			liTimer = (liTimer + Time.deltaTime) % lightLoopTime;
			float a = lightLoopCureve.Evaluate(liTimer);
			spFullLight.cachedTransform.localScale = new Vector3(a, a, a);
		}
		
		if(spFullLogo.enabled == true) {
			loTimer = (loTimer + Time.deltaTime) % logoLoopTime;
			float a = logoLoopCureve.Evaluate(loTimer);
			spFullLogo.alpha = a;
		}
	}

	protected override void SetCoolTimerVaule(float nowTime, float maxTime) {
		// Gray covers the ratio and colour covers the rest; for example, 3 of 12 gives gray 0.25
		// and colour 0.75.
		float a = Mathf.Clamp01(nowTime / maxTime);
		spEmptyGray.fillAmount = a;
		spEmptyColor.fillAmount = 1.0f - a;
	}
	
	protected override void ChangeState(bool full) {
		if(full == true) {
			spFullBg.enabled = true;
			spFullLight.enabled = true;
			spFullLogo.enabled = true;
			spEmptyColor.enabled = false;
			spEmptyGray.enabled = false;
			// Restarting both loop timers makes each full state begin at the start of its curves.
			liTimer = 0;
			loTimer = 0;
			
			// Bounces to full size only when resting at the half size that Visble tweens to; a
			// button caught mid-tween is left alone.
			if(cacheTransform.localScale == new Vector3(0.5f, 0.5f, 0.5f)) {
				Holoville.HOTween.HOTween.To(cacheTransform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localScale", (Vector3.one)).Ease(Holoville.HOTween.EaseType.EaseOutBounce));
			}
		} else {
			// Shrinks back to half only from full size on an active button, so a hidden button is
			// not tweened.
			if(cacheGameObject.activeInHierarchy == true && cacheTransform.localScale == Vector3.one) {
				Holoville.HOTween.HOTween.To(cacheTransform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(0.5f, 0.5f, 0.5f)).Ease(Holoville.HOTween.EaseType.EaseInBack));
			}
			
			spFullBg.enabled = false;
			spFullLight.enabled = false;
			spFullLogo.enabled = false;
			spEmptyColor.enabled = true;
			spEmptyGray.enabled = true;
		}
	}
}
