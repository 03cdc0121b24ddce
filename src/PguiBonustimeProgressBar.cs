/*
 * Bonus energy bar with two modes. Outside bonustime, energy events show the new level at once on
 * a flashing white bar; after barSyncWaitTime the slider tweens up to it, and the white bar is
 * hidden when they match. In bonustime the slider follows the progress events directly and energy
 * events are skipped. Switching modes swaps the icon, top and bar sprite names, resets values and
 * plays a short white flash.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Bonustime进度条
/// </summary>
public class PguiBonustimeProgressBar : MonoBehaviour {
  public UISprite iconSprite;
  public UISprite topSprite;
  public UISprite barSprite;
  public UISprite barWhiteSprite;
  // 闪光遮罩，进入bonustime时短暂出现，效果是渐出
  public UISprite flashSprite;
  public float barSyncWaitTime = 1f;
  public BonusSliceSpriteState iconSpriteState;
  public BonusSliceSpriteState topSpriteState;
  public BonusSliceSpriteState barSpriteState;
  public Color barFlashColor1 = new Color(1f, 1f, 1f, 0.5f);
  public Color barFlashColor2 = new Color(1f, 0f, 0f, 0.5f);
  public AnimationCurve barFlashAniamation;
  public float barFlashOnceTime = 0.5f;
  private float syncTimer;
  private float barTimer;

  private GameObject myGameObject;
  private UISlider slider;
  private bool isBonusMode;
  // 进度条目标值，当进度条没有在Bonustime中时，进度条的值为动态的，表现为去向一个值趋近
  private float energyVaule;
  private Tweener tweener;
  private TweenParms tweenParms;

  private void Awake() {
    myGameObject = gameObject;
    slider = GetComponent<UISlider>();
    GameEventCanter.GetInstance().Event_MGame_GUI_ChangBonusSlideState += ChangState;
    GameEventCanter.GetInstance().Event_MGame_GUI_BonustimeProgressBarChang += ChangeVaule;
    GameEventCanter.GetInstance().Event_MGame_GUI_HideBonusSlide += Hide;
    GameData.GetInstance().Event_BonusEnergy_Change += EnergyChange;
    iconSprite.spriteName = iconSpriteState.Normal;
    topSprite.spriteName = topSpriteState.Normal;
    barSprite.spriteName = barSpriteState.Normal;
    slider.value = 0f;
    barWhiteSprite.fillAmount = 0f;
    energyVaule = 0f;
    // 在进度条不是动态的状态时，最开始是静止状态
    syncTimer = barSyncWaitTime;
  }

  private void LateUpdate() {
    // Animation runs only while the slider is below the target; a lower target leaves the slider
    // where it is and stops the white bar's flashing.
    if (!isBonusMode) {
      // 进度条值发生改变后会触发、进度条的值为动态的动画
      if (slider.value < energyVaule) {
        // 如果动能距离下次到达目标值有一个倒计时，超出倒计时时间则自动刷新为目标值，倒计时有外界刷新
        if (syncTimer >= 0f) // 这里值小于0时是进度条动画中断的
        {
          syncTimer -= Time.deltaTime;
          if (syncTimer <= 0f) {
            // Setting the timer below zero keeps the tween from being restarted while the value is
            // still catching up.
            syncTimer = -1f;
            if (tweener != null) {
              HOTween.Kill(tweener);
            }
            tweenParms = new TweenParms().
                Prop("value", energyVaule).
                OnComplete(EnergyChangComplete).
                Ease(EaseType.EaseOutQuad);
            // The slider eases to the target in 0.2 s; any running tween is killed first so two
            // tweens never drive value at once.
            tweener = HOTween.To(slider, 0.2f, tweenParms);
            // 在进度条值发生改变时，会出现1秒钟的静止，静止结束后，进度条跑向目标值
          }
        }
        if (barWhiteSprite.enabled) {
          // 进度条在不发生改变时，白色遮罩颜色会发生渐变的动画效果
          float eval = barFlashAniamation.Evaluate(Time.time % barFlashOnceTime / barFlashOnceTime);
          barWhiteSprite.color = Color.Lerp(barFlashColor1, barFlashColor2, eval);
        }
      }
    }
  }

  private void EnergyChangComplete() {
    tweener = null;
    // The white bar is hidden only when the slider has exactly reached its fill; if another energy
    // change arrived during the tween, the bar stays visible.
    if (slider.value == barWhiteSprite.fillAmount) {
      barWhiteSprite.enabled = false;
    }
  }

  private void OnDestroy() {
    myGameObject = null;
    slider = null;
    GameEventCanter.GetInstance().Event_MGame_GUI_ChangBonusSlideState -= ChangState;
    GameEventCanter.GetInstance().Event_MGame_GUI_BonustimeProgressBarChang -= ChangeVaule;
    GameEventCanter.GetInstance().Event_MGame_GUI_HideBonusSlide -= Hide;
    GameData.GetInstance().Event_BonusEnergy_Change -= EnergyChange;
  }

  private void ChangState(bool bonus) {
    if (bonus) {
      // 进入bonustime状态
      iconSprite.spriteName = iconSpriteState.Bonus;
      topSprite.spriteName = topSpriteState.Bonus;
      barSprite.spriteName = barSpriteState.Bonus;
      barWhiteSprite.enabled = false;
      slider.value = 1f;
      ChangeEffect();// 进入动效
    } else {
      // 退出bonustime状态
      iconSprite.spriteName = iconSpriteState.Normal;
      topSprite.spriteName = topSpriteState.Normal;
      barSprite.spriteName = barSpriteState.Normal;
      slider.value = 0f;
      barWhiteSprite.fillAmount = 0f;
      energyVaule = 0f;
      ChangeEffect();// 退出动效
    }
    // The flag is set after the resets; while it is true EnergyChange does nothing, and leaving
    // the mode restarts the bar from 0.
    isBonusMode = bonus;
  }

  private void ChangeEffect() {
    flashSprite.enabled = true;
    flashSprite.color = new Color(1f, 1f, 1f, 0f);
    // The flash fades in over 0.25 s, then the second tween, delayed 0.25 s, fades it out and
    // disables the sprite, 0.5 s in all.
    HOTween.To(flashSprite, 0.25f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 1f)));
    HOTween.To(flashSprite, 0.25f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Delay(0.25f).OnComplete(() => { flashSprite.enabled = false; }));
  }

  /// <summary>
  /// 当距离下个bonus触发益距离变化
  /// </summary>
  /// <param name="value"></param>
  private void EnergyChange(int value) {
    if (!isBonusMode) {
      // 能量改变
      float eValue = (float)value / GameData.GetInstance().bonusEnergyMax;
      energyVaule = eValue;
      barWhiteSprite.enabled = true;
      // The white bar jumps to the new target at once, showing the gain ahead of the slider.
      barWhiteSprite.fillAmount = energyVaule;
      // Each new change restarts the wait, so quick changes keep the slider still until they pause
      // for barSyncWaitTime.
      syncTimer = barSyncWaitTime;// 一次改变后有1秒的倒计时，倒计时完毕后进入动态值表现
    }
  }

  private void ChangeVaule(float f) {
    if (isBonusMode) {
      // Only in bonus mode do progress events move the slider, clamped to the range 0 to 1.
      slider.value = Mathf.Clamp01(f);
    }
  }

  private void Hide(bool hide) {
    myGameObject.SetActive(!hide);
  }
}
