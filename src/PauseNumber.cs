/*
 * Shows a countdown: each name in frameName is displayed for one second of real time with a pop-in
 * tween and a sound, then the callback runs and the object hides itself. Real time and
 * time-scale-independent tweens keep it running whatever Time.timeScale is.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 暂停数字显示
/// </summary>
public class PauseNumber : MonoBehaviour {
  public UISprite numberSprite;
  public string[] frameName;
  private Transform myTransform;
  private GameObject myGameObject;

  private void Awake() {
    myTransform = transform;
    myGameObject = gameObject;
    myGameObject.SetActive(false);
  }

  private void SetPosition(Vector2 screenPosition) {
    MGameMain man = MGameMain.GetInstance();
    myTransform.localPosition = new Vector2(
      568f,
      320f);
  }

  public void StartCountdown(Vector2 pos, CountdownCallBack cbFun) {
    SetPosition(pos);
    myGameObject.SetActive(true);
    numberSprite.alpha = 1f;
    // Started by name so StopCountdown can stop it by the same name; stopping it that way skips
    // the callback.
    StartCoroutine("Countdown_Update", cbFun);
  }

  public void StopCountdown() {
    StopCoroutine("Countdown_Update");
    numberSprite.alpha = 0f;
    myGameObject.SetActive(false);
  }

  public delegate void CountdownCallBack();

  private IEnumerator Countdown_Update(CountdownCallBack cbFun) {
    int i = 0;
    while (i < frameName.Length) {
      numberSprite.spriteName = frameName[i];
      numberSprite.MakePixelPerfect();
      HOTween.From(myTransform, 0.3f, new TweenParms().Prop("localScale", new Vector3(2f, 2f, 1f)).UpdateType(UpdateType.TimeScaleIndependentUpdate));
      HOTween.From(numberSprite, 0.3f, new TweenParms().Prop("alpha", 0).UpdateType(UpdateType.TimeScaleIndependentUpdate));
      AudioManager.Instance().Play(AudioIDManager.Single.pauseCountDownAudio);
      float start = Time.realtimeSinceStartup;
      // Waits one real-time second per frame name, so three names take about three seconds; with
      // no names, the callback runs at once inside StartCountdown.
      while (Time.realtimeSinceStartup < start + 1f) {
        yield return null;
      }
      ++i;
    }
    cbFun();
    myGameObject.SetActive(false);
  }
}
