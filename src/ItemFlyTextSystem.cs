/*
 * Spawns the item fly-text effects: on the item-name event it waits one frame, clones the template
 * chosen by id, places it over the player and starts its animation. The templates are hidden at
 * Start so only clones are seen, and id is used directly as an index into itemTexts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item文字显示飞行动效系统
/// </summary>
public class ItemFlyTextSystem : MonoBehaviour {
  public ItemFlyText[] itemTexts;
  private float scale;
  private float shift;

  private void Start() {
    scale = MGameMain.GetInstance().gameScale;
    shift = MGameMain.GetInstance().gameDeviate;
    GameEventCanter.GetInstance().Event_MGame_GUI_ItemNameFly += StartEffect;
    for (int i = 0; i < itemTexts.Length; ++i) {
      itemTexts[i].gameObject.SetActive(false);
    }
  }

  private void OnDestroy() {
    GameEventCanter.GetInstance().Event_MGame_GUI_ItemNameFly -= StartEffect;
  }

  private void StartEffect(Vector2 pos, int id) {
    StartCoroutine(Coro_SrartEffect(pos, id));
  }

  private IEnumerator Coro_SrartEffect(Vector2 pos, int id) {
    yield return 0;
    ItemFlyText ift = (ItemFlyText)Instantiate(itemTexts[id]);
    // Activation must come before StartEffect, because a clone of an inactive template runs Awake
    // only when activated, and Awake caches the transform that StartEffect reads.
    ift.gameObject.SetActive(true);
    ift.transform.parent = transform;
    Vector2 rPos = (Vector2)MGameMain.GetInstance().Player.GetPosition() + new Vector2(50f, 60f);
    ift.transform.localPosition = new Vector2(rPos.x * scale, (rPos.y + shift) * scale);
    ift.transform.localScale = Vector3.one * 1.5f;
    ift.StartEffect();
  }
}
