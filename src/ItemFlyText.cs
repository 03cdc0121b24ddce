/*
 * Animates one item label in three timed stages: it rises above the player along a curve, holds,
 * then drifts left while fading out and destroys itself. Stage 0 is idle, so nothing moves until
 * StartEffect caches the game scale and offset and sets stage 1. Each later stage resets the timer
 * when it begins. Every frame the target is recomputed from the live player position, so the label
 * follows a moving player, but each step toward the target is capped by oneFrameMaxMoveDistance.
 */
using UnityEngine;

/// <summary>
/// 道具文字飞行动效
/// </summary>
public class ItemFlyText : MonoBehaviour {
  public AnimationCurve upCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
  public float upTime;
  public float upHight;
  public float stayTime;
  public AnimationCurve fadeoutCureve;
  public float fadeoutTime;
  public float fadeoutDistane;
  /// <summary>
  /// Speed limit in local units per second; at 20 and a 0.016 s frame, the label moves at most 0.32
  /// units toward its target in that frame.
  /// </summary>
  public float oneFrameMaxMoveDistance = 20f;

  private float timer;
  private Vector2 rawPos;
  private Transform myTransform;
  private UISprite sprite;
  private Color color;
  private float scale;
  private float shift;
  private int stage;

  private void Awake() {
    myTransform = transform;
    sprite = GetComponent<UISprite>();
    // The starting color is cached so fading rewrites only alpha and keeps the tint.
    color = sprite.color;
  }

  private void Update() {
    switch (stage) {
      case 1: // up movement
        {
          timer += Time.deltaTime;
          // Clamp01 makes percentage reach exactly 1 once timer passes upTime, which the stage
          // switch below relies on.
          float percentage = Mathf.Clamp01(timer / upTime);
          float offsetY = upCurve.Evaluate(percentage) * upHight;
          Vector2 result = (Vector2)MGameMain.GetInstance().Player.GetPosition() + new Vector2(45f, 60f);
          // Maps player space to this UI's space the same way the spawner does: add the shift to
          // y, then multiply both axes by scale.
          result = new Vector2(result.x * scale, (result.y + shift) * scale);
          result = new Vector2(result.x, result.y + offsetY);
          float dis = oneFrameMaxMoveDistance * Time.deltaTime;
          // Squared lengths avoid a square root; if the target is within one frame's step it snaps
          // there, otherwise it moves one capped step toward it.
          if ((result - (Vector2)myTransform.localPosition).sqrMagnitude <= dis * dis) {
            myTransform.localPosition = result;
          } else {
            myTransform.localPosition = (Vector2)myTransform.localPosition + (result - (Vector2)myTransform.localPosition).normalized * dis;
          }
          if (percentage == 1f) {
            stage = 2;
            timer = 0;
          }
        }
        break;
      case 2: // stay
        {
          timer += Time.deltaTime;
          if (timer >= stayTime) {
            stage = 3;
            timer = 0f;
          }
        }
        break;
      case 3: // fadeout
        {
          timer += Time.deltaTime;
          float percentage = Mathf.Clamp01(timer / fadeoutTime);
          float evalVaule = fadeoutCureve.Evaluate(percentage);
          float offsetX = evalVaule * fadeoutDistane;
          Vector2 result = (Vector2)MGameMain.GetInstance().Player.GetPosition() + new Vector2(45f, 60f);
          result = new Vector2(result.x * scale, (result.y + shift) * scale);
          // y stays at the full rise height reached in stage 1, while x slides left by the curve
          // value times fadeoutDistane.
          result = new Vector2(result.x - offsetX, result.y + upHight);
          float dis = oneFrameMaxMoveDistance * Time.deltaTime;
          if ((result - (Vector2)myTransform.localPosition).sqrMagnitude <= dis * dis) {
            myTransform.localPosition = result;
          } else {
            myTransform.localPosition = (Vector2)myTransform.localPosition + (result - (Vector2)myTransform.localPosition).normalized * dis;
          }
          // Alpha follows the same curve value as the drift, so a curve ending at 1 leaves the
          // label invisible when it is destroyed.
          color.a = 1f - evalVaule;
          sprite.color = color;
          if (percentage == 1f) {
            Destroy(gameObject);
          }
        }
        break;
    }
  }

  public void StartEffect() {
    timer = 0f;
    rawPos = (Vector2)myTransform.localPosition;
    scale = MGameMain.GetInstance().gameScale;
    shift = MGameMain.GetInstance().gameDeviate;
    stage = 1;
  }
}
