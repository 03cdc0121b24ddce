/*
 * Draws cinematic letterbox bars by sliding a top sprite and a bottom sprite in from outside the
 * game area over tweenTimer seconds, then back out when the effect ends. Awake measures the bottom
 * bar's scaled height and the scaled game height once, and both bars move relative to those fixed
 * values. Each bar brings showHeight units of itself into view. The object deactivates only when
 * the bottom bar's exit tween completes.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
/// <summary>
/// 电影镜头效果
/// </summary>
public class Effect_Widescreen : Effect
{
    public float tweenTimer = 0.5f;
    public float showHeight = 52f;
    public SpriteRenderer top;
    public SpriteRenderer bottom;

    private float bottomHeight;
    private float gameHeight;

    private Transform topTransform, bottomTransform;

    private void Awake()
    {
        topTransform = top.transform;
        bottomTransform = bottom.transform;
        bottomHeight = bottom.sprite.rect.height * bottomTransform.localScale.y;
        gameHeight = MGameMain.GetInstance().gameHeight * MGameMain.GetInstance().gameScale;
        CacheGameObject.SetActive(false);
    }

    public override void StartEffect()
    {
        CacheGameObject.SetActive(true);
        // The hidden start positions are set on every start, so each slide-in begins from fully
        // off screen.
        topTransform.localPosition = new Vector2(0, gameHeight);
        bottomTransform.localPosition = new Vector2(0, -bottomHeight);
        HOTween.To(topTransform, tweenTimer, new TweenParms().Prop("localPosition", new Vector3(0, gameHeight - showHeight)));
        // For example, a bottom bar 60 units high moves from y = -60 to y = -8, a rise of
        // showHeight.
        HOTween.To(bottomTransform, tweenTimer, new TweenParms().Prop("localPosition", new Vector3(0, showHeight - bottomHeight)));
    }

    public override void OverEffect()
    {
        base.OverEffect();
        HOTween.To(topTransform, tweenTimer, new TweenParms().Prop("localPosition", new Vector3(0, gameHeight)));
        HOTween.To(bottomTransform, tweenTimer, new TweenParms().Prop("localPosition", new Vector3(0, -bottomHeight)).OnComplete(OverTweenOver));
    }

    void OverTweenOver()
    {
        CacheGameObject.SetActive(false);
    }

    public override void ResetObject()
    {
        CacheGameObject.SetActive(true);
        used = true;
        topTransform.localPosition = new Vector2(0, gameHeight);
        bottomTransform.localPosition = new Vector2(0, -bottomHeight);
    }

    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        CacheGameObject.SetActive(false);
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
