/*
 * When the game init event fires, lays out one icon per entry of iconNames after the first,
 * centered on this object, reusing the template sprite for the first slot and cloning it for the
 * rest.
 */
using UnityEngine;

/// <summary>
/// 道具图标系统，根据特定规则在游戏开始时生成道具图标
/// </summary>
public class ItemIconSystem : MonoBehaviour {
  public int gap = 10;
  public UISprite iconSprite;
  private int iconWidth;

  public string[] iconNames;
  private float leftX;
  // 道具图标排列规则，gap控制图标间距，icon[0]固定存在，其余图标根据count是否为时刻生成
  private void Awake() {
    iconSprite.gameObject.SetActive(false);
    iconWidth = iconSprite.width;
    GameEventCanter.GetInstance().Event_MGame_Init += Init;

  }

  private void OnDestroy() {
    GameEventCanter.GetInstance().Event_MGame_Init -= Init;
  }

  private void Init() {

    int count = 0;
    int iconCount = iconNames.Length - 1;
    int[] shows = new int[iconCount];
    int sum = 0;
    for (int i = 0; i < iconCount; ++i) {
      // Bit i of count selects iconNames[i + 1]; selected indices are packed to the front of
      // shows, and slots left unfilled keep 0 and so show iconNames[0].
      if ((count & (1 << i)) != 0) {
        shows[sum] = i + 1;
        sum += 1;
      }
    }
    // Centers the row: with 3 icons of width 40 and gap 10, leftX is -50, giving x positions -50,
    // 0 and 50.
    leftX = -(iconCount - 1) * (iconWidth + gap) * 0.5f;
    for (int i = 0; i < iconCount; ++i) {
      UISprite sp;
      if (i == 0) {
        sp = iconSprite;
      } else {
        sp = (UISprite)Instantiate(iconSprite);
        sp.transform.parent = transform;
        sp.transform.localScale = Vector3.one;
      }
      sp.spriteName = iconNames[shows[i]];
      sp.gameObject.SetActive(true);
      sp.transform.localPosition = new Vector3((iconWidth + gap) * i + leftX, 0f, 0f);
    }
  }
}
