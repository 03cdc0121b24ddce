/*
 * Super bonus tip that grows the sprite's width from zero to its design width, holds, then shrinks
 * it back, keeping the sprite disabled outside the animation.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// 超级bonus关出现动画，这是一个字符提示
/// </summary>
public class PguiBonusTips : MonoBehaviour {

    public UISprite uiSprite;

    public float inDealy = 0f;
    public float inDuration = 1f;

    public EaseType inEaseType = EaseType.Linear;

    public float outDealy = 2f;
    public float outDuration = 1f;

    public EaseType outEaseType = EaseType.Linear;

    int spWidth;

    void Awake()
    {
        GameEventCanter.GetInstance().Event_MGame_GUI_ShowSuperBonusTips += StartAnima;
        uiSprite.enabled = false;
        spWidth = uiSprite.width;
    }

    void OnDestroy()
    {
        GameEventCanter.GetInstance().Event_MGame_GUI_ShowSuperBonusTips -= StartAnima;
    }

    void StartAnima()
    {
        uiSprite.width = 0;
        HOTween.To(uiSprite, inDuration, new TweenParms().Prop("width", spWidth).Delay(inDealy).Ease(inEaseType).OnStart(AnimaStart));
        // Both tweens are created together, so outDealy counts from the same moment as inDealy;
        // with the defaults the grow ends at 1 s and the shrink begins at 2 s, leaving one second
        // at full width.
        HOTween.To(uiSprite, outDuration, new TweenParms().Prop("width",0).Delay(outDealy).Ease(outEaseType).OnComplete(AnimaOver));
    }

    void AnimaStart()
    {
        uiSprite.enabled = true;
    }

    void AnimaOver()
    {
        uiSprite.enabled = false;
    }
}
