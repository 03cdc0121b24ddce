/*
 * Battery display: it fills the bar and shows the remaining value as minutes and seconds on each
 * battery change, pops in with an elastic scale and a fade when told to show, and on game start
 * records the icon's position for other code and hides itself.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 电池遗留代码框架
/// </summary>
public class PguiBatterySlider : MonoBehaviour {
  public UISprite bar;
  public UISprite Icon;
  public UILabel text;
  private UISprite uiSprite;
  private GameObject cacheGameObject;
  private Transform cacheTransform;
  private GameData gameData;
  private float textUpdateTimer;
  private int lastBatteryVaule;

  public float textUpdateFps = 10f;

  private void Awake() {
    gameData = GameData.GetInstance();
    GameEventCanter.GetInstance().Event_MGame_GameStart += On_GameStart;
    GameEventCanter.GetInstance().Event_MGame_GUI_ShowBattery += On_ShowBatter;
    GameEventCanter.GetInstance().Event_MGame_BatteryChange += On_BatteryChange;
    uiSprite = GetComponent<UISprite>();
    cacheGameObject = gameObject;
    cacheTransform = transform;
  }

  private void OnDestroy() {
    GameEventCanter.GetInstance().Event_MGame_GameStart -= On_GameStart;
    GameEventCanter.GetInstance().Event_MGame_GUI_ShowBattery -= On_ShowBatter;
    GameEventCanter.GetInstance().Event_MGame_BatteryChange -= On_BatteryChange;
  }

  private void Update() {
    if (textUpdateTimer > 0) {
      textUpdateTimer -= Time.deltaTime;
    }
  }

  private void On_ShowBatter(bool show) {
    cacheGameObject.SetActive(show);
    if (show) {
      cacheTransform.localScale = new Vector3(0f, 1f, 1f);
      uiSprite.alpha = 0f;
      // The scale starts at zero width and springs back to full over one second while alpha rises
      // from 0 to 1.
      HOTween.To(cacheTransform, 1f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutElastic));
      HOTween.To(uiSprite, 1f, new TweenParms().Prop("alpha", 1));
    }
  }

  private void On_BatteryChange(float vaule, float max) {
    bar.fillAmount = vaule / max;
    // Rounding up keeps the text from showing 0 while some charge remains; 125.3 becomes 126 and
    // displays "2:6", since seconds are not zero-padded.
    int currentInt = Mathf.CeilToInt(vaule);
    // The label is rewritten only when the whole-second value changes.
    if (lastBatteryVaule != currentInt) {
      text.text = (currentInt / 60) + ":" + (currentInt % 60);
      lastBatteryVaule = currentInt;
    }
  }

  private void On_GameStart() {
    // Unsubscribes itself, so this setup runs only on the first game start.
    GameEventCanter.GetInstance().Event_MGame_GameStart -= On_GameStart;
    Transform pt = transform;
    // Converts the icon's position into the parent's local space and stores it on MGameMain.
    MGameMain.GetInstance().pguiHpHeartWorldPosition = pt.parent.InverseTransformPoint(pt.TransformPoint(Icon.transform.localPosition));
    lastBatteryVaule = 0;
    uiSprite.alpha = 1f;
    cacheGameObject.SetActive(false);
  }
}
