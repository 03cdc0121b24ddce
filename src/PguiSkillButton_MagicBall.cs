/*
 * The magic-ball skill button, whose ball fill is 1 minus nowTime over maxTime. SetCoolTimerVaule
 * sets that fill, places a water surface on the fill line, sizes the water by a curve and switches
 * sprites on and off at the ends. Update steps both frame animations and hides the click burst
 * once it stops. Showing and hiding happen instantly.
 */
using UnityEngine;

public class PguiSkillButton_MagicBall : PguiSkillButton {
	
	[Header("[紫色球]")]
	public UISprite fullBallSprite;
	public int fullBallFps;
	public string[] fullBallFrames;

	[Header("[水波]")]
	public UISprite waterSprite;
	public int waterFps;
	public int waterYShift;
	public int waterWidthMax;
	public string[] waterFrames;

	[Header("[点击特效]")]
	public XNSprite hitBombSprite;

	float fullBallFT;
	float fullBallTimer;
	int fullBallFrame;
	
	float waterFT;
	float waterTimer;
	int waterFrame;
	public AnimationCurve waterCurve = new AnimationCurve(
		new Keyframe(0.0f, 0.0f), 
		new Keyframe(0.5f, 1.0f), 
		new Keyframe(1.0f, 0.0f)
	);
	
	void Start() {
		// Seconds per frame; for example, 12 fps gives about 0.083. An fps of 0 gives infinity, so
		// that animation never advances.
		fullBallFT = 1.0f / (float)fullBallFps;
		waterFT = 1.0f / (float)waterFps;
	
		fullBallSprite.fillAmount = 0;
	}

	void Update() {
	
		if(fullBallSprite.enabled == true) {
			fullBallTimer += Time.deltaTime;
			if(fullBallTimer >= fullBallFT) {
				// Subtracting instead of zeroing keeps the leftover time, so the average rate
				// holds. At most one frame advances per Update.
				fullBallTimer -= fullBallFT;
				fullBallFrame = fullBallFrame + 1 < fullBallFrames.Length ? fullBallFrame + 1 : 0;
				fullBallSprite.spriteName = fullBallFrames[fullBallFrame];
			}
		}
		
		if(waterSprite.enabled == true) {
			waterTimer += Time.deltaTime;
			if(waterTimer >= waterFT) {
				waterTimer -= waterFT;
				waterFrame = waterFrame + 1 < waterFrames.Length ? waterFrame + 1 : 0;
				waterSprite.spriteName = waterFrames[waterFrame];
			}
		}
		
		if(hitBombSprite.enabled == true && hitBombSprite.IsPlaying == false) {
			hitBombSprite.enabled = false;
		}
	}

	protected override void Visble (bool show){
		if(show == true) {
			cacheGameObject.SetActive(true);
		} else {
			cacheGameObject.SetActive(false);
		}
	}

	//控制魔球来临
	public override void Click() {
		// The burst plays only when the fill is exactly 1; the skill event fires in every case.
		if(fullBallSprite.fillAmount == 1) {
			hitBombSprite.enabled = true;
			hitBombSprite.SequenceFrame = 0;
			hitBombSprite.frameSpeed = 48;
			hitBombSprite.Play();
		}

		base.Click();
	}

	protected override void SetCoolTimerVaule (float nowTime, float maxTime){
		// Example: nowTime 3 of maxTime 12 gives a fill of 0.75.
		float a = 1.0f - Mathf.Clamp01(nowTime / maxTime);

		// While the ball shows: at full the water hides, at empty both sprites hide, and in
		// between the water shows. While the ball is hidden, any fill above 0 shows both again.
		if(fullBallSprite.enabled == true) {
			if(a == 1) {
				waterSprite.enabled = false;
			} else if(a == 0) {
				fullBallSprite.enabled = false;
				waterSprite.enabled = false;
			} else {
				waterSprite.enabled = true;
			}
		} else {
			if(a > 0) {
				fullBallSprite.enabled = true;
				waterSprite.enabled = true;
			}
		}
		
		fullBallSprite.fillAmount = a;
		// The water rides the fill line; for example, a ball at y 0 with height 100, half full,
		// with a shift of 5 gives y 55.
		waterSprite.cachedTransform.localPosition = new Vector2(waterSprite.cachedTransform.localPosition.x, fullBallSprite.cachedTransform.localPosition.y + fullBallSprite.height * fullBallSprite.fillAmount + waterYShift);
		// waterCurve peaks at half full, so the surface is widest mid-fill and zero width when
		// empty or full.
		int w = Mathf.RoundToInt(waterWidthMax * waterCurve.Evaluate(a));
		waterSprite.width = w;
	}

	/// <summary>
	/// There are no separate full-state visuals, so fullness is shown by the fill alone.
	/// </summary>
	protected override void ChangeState (bool full){}
}
