/*
 * One bonustime letter that switches its sprite alpha between an empty and a full level.
 */
using UnityEngine;

public class PguiBonustimeCharacter : MonoBehaviour {
  public float emptyAlpha = 0.5f;
  public float fullAlpha = 1f;
  private UISprite uisprite;

  private void Awake() {
    uisprite = GetComponent<UISprite>();
    // Calling SetEmpty here makes each letter start at emptyAlpha.
    SetEmpty();
  }

  private void OnDestroy() {
    uisprite = null;
  }

  public void SetFull() {
    uisprite.alpha = fullAlpha;
  }

  public void SetEmpty() {
    uisprite.alpha = emptyAlpha;
  }
}
