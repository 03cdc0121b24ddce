/*
 * Drives the row of bonustime letters and the top text effect: each bonustime change event lights
 * and shakes the letter at that index, a clear event dims all letters, entering bonustime lights
 * every letter and starts the effect, and leaving it stops the effect.
 */
using UnityEngine;

public class PguiBonustime : MonoBehaviour {
  /// <summary>
  /// 进入bonustime时上方出现文字特效
  /// </summary>
  public Eff_Pgui_BtEffect effect;

  public PguiBonustimeCharacter[] characters;

  private GameObject myGameObject;
  private void Awake() {
    GameData.GetInstance().Event_Bonustime_Change += SetCharacter;
    GameData.GetInstance().Event_Bonustime_Clear += ClearCharacter;
    GameEventCanter.GetInstance().Event_MGame_EnterBonustime += StartJumpFont;
    GameEventCanter.GetInstance().Event_MGame_ExitBonustime += StopJumpFont;
    myGameObject = gameObject;
  }

  private void OnDestroy() {
    GameData.GetInstance().Event_Bonustime_Change -= SetCharacter;
    GameData.GetInstance().Event_Bonustime_Clear -= ClearCharacter;
    GameEventCanter.GetInstance().Event_MGame_EnterBonustime -= StartJumpFont;
    GameEventCanter.GetInstance().Event_MGame_ExitBonustime -= StopJumpFont;
    for (int i = characters.Length; i-- > 0; ) {
      characters[i] = null;
    }
    characters = null;
  }

  private void SetCharacter(int id) {
    // id indexes characters directly, so it must be below characters.Length.
    characters[id].SetFull();
    // Shakes the letter's scale by half in x and y over a quarter second.
    iTween.ShakeScale(characters[id].gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.25f));
  }

  private void ClearCharacter() {
    for (int i = characters.Length; i-- > 0; ) {
      characters[i].SetEmpty();
    }
  }

  private void StartJumpFont() {
    for (int i = characters.Length; i-- > 0; ) {
      characters[i].SetFull();
    }
    effect.StartEffect();
  }

  private void StopJumpFont() {
    effect.StopEffect();
  }
}
