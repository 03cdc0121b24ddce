/*
 * Bonus progress slider that starts hidden, is shown or hidden by the hide event, and takes the
 * progress value clamped to the range 0 to 1.
 */
using UnityEngine;

public class PguiBonusBar : MonoBehaviour {
  public UISlider uislider;
  private GameObject myGameObject;
  private void Awake() {
    myGameObject = gameObject;
    GameEventCanter.GetInstance().Event_MGame_GUI_HideBonusSlide += Hide;
    GameEventCanter.GetInstance().Event_MGame_GUI_BonustimeProgressBarChang += ChangeVaule;
    myGameObject.SetActive(false);
  }

  private void OnDestroy() {
    GameEventCanter.GetInstance().Event_MGame_GUI_HideBonusSlide -= Hide;
    GameEventCanter.GetInstance().Event_MGame_GUI_BonustimeProgressBarChang -= ChangeVaule;
  }

  private void ChangeVaule(float f) {
    uislider.value = Mathf.Clamp01(f);
  }

  private void Hide(bool hide) {
    myGameObject.SetActive(!hide);
  }
}
