/*
 * Pooled map-name banner for a stage. SetMapIcon picks the sprite by stage id and sizes it
 * pixel-perfect. StartTips then flies the banner in from x 1136 plus its width while it fades in,
 * holds it, and flies it back out while it fades out, returning the object to ObjectFactory at the
 * end.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;

[RequireComponent(typeof(UISprite))]
public class PguiTipsMapName : PoolMonoBehaviour
{
    public string[] mapnameSprites;
    UISprite uisprite;

    public float fadeinTime = 0.5f;			//淡入时间
    public float fadeoutTime = 0.5f;			//淡出时间
    public float fadeoutDelay = 1.0f;			//淡出延迟

    void Awake()
    {
        uisprite = GetComponent<UISprite>();
    }

    public override void ResetObject()
    {
        used = true;
        uisprite.enabled = true;
    }

    public override void Uninstall(Action onComplete)
    {
        used = false;
        uisprite.enabled = false;
        if (onComplete != null)
            onComplete();
    }

    public override bool Prestrain()
    {
        return false;
    }

    public void SetMapIcon(int stageID)
    {
        // stageID is used directly as an array index, so a value outside mapnameSprites throws.
        uisprite.spriteName = mapnameSprites[stageID];
        uisprite.MakePixelPerfect();
    }

    public void StartTips()
    {
        Transform.localScale = Vector3.one;
        Vector3 postion = Transform.localPosition;
        postion = new Vector3(1136 + uisprite.width, postion.y, 0);
        // From starts at the off-side point and ends at the placed position; both tweens start
        // now, so fadeoutDelay also counts from this call.
        HOTween.From(Transform, fadeinTime, new TweenParms().Prop("localPosition", postion).OnUpdate(FallInUpdate).Ease(EaseType.EaseInOutElastic));
        HOTween.To(Transform, fadeoutTime, new TweenParms().Prop("localPosition", postion).Delay(fadeoutDelay).Ease(EaseType.EaseInBack).OnUpdate(FallOutUpdate).OnComplete(FallOutComplete));
    }

    private void FallInUpdate(TweenEvent e)
    {
        float p = e.tween.position / e.tween.duration;
        // Alpha follows the tween's elapsed fraction; 0.25 s into a 0.5 s tween gives 0.5.
        uisprite.alpha = p;
    }

    private void FallOutUpdate(TweenEvent e)
    {
        float p = e.tween.position / e.tween.duration;
        uisprite.alpha = 1 - p;
    }

    private void FallOutComplete()
    {
        ObjectFactory.DeteleObject(this);
    }
}
