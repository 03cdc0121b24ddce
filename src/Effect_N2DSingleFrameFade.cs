/*
 * Shows a still sprite for duration seconds with optional HOTween fades at either end, then
 * returns it to ObjectFactory. Awake caches the sprite color and its alpha as the fully visible
 * target. StartEffect sets the start alpha, queues the fade tweens and schedules OverEffect at
 * duration. Uninstall cancels pending invokes and, when FollowStageMove is set, the move-list
 * entry.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins.Core;

/// <summary>
/// 静止图片的淡入淡出
/// 用于技能爆炸的底部菜单键的显示效果
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class Effect_N2DSingleFrameFade : Effect
{
    public float duration = 1f;//静止的时间
    public float fadeTime = 0.5f;//淡出和淡入使用时间

    public bool FadeIn;//开始是否淡入
    public bool FadeOut;//结束是否淡出

    SpriteRenderer spriteRenderer;
    Color color;
    float alpha;

    void Awake()
    {
        spriteRenderer = renderer as SpriteRenderer;
        color = spriteRenderer.color;
        alpha = color.a;
    }

    public override void StartEffect()
    {
        float t = duration;
        if (FadeIn)
        {
            //淡出进入
            color.a = 0f;
            spriteRenderer.color = color;

            // Fades back up to the cached alpha, not to 1, so the editor opacity is kept.
            HOTween.To(spriteRenderer, fadeTime, new TweenParms().Prop("color", new Color(color.r, color.g, color.b, alpha)));

        }
        else
        {
            color.a = alpha;
            spriteRenderer.color = color;
        }

        if (FadeOut)
        {
            //本动画结束后淡入删除
            HOTween.To(spriteRenderer, fadeTime, new TweenParms().Prop("color", new Color(color.r, color.g, color.b, 0f)).Delay(Mathf.Max(0f, t - fadeTime)));
        }

        Invoke("OverEffect", t);
    }

    public override void OverEffect()
    {
        base.OverEffect();
        ObjectFactory.DeteleObject(this);
    }

    public override void ResetObject()
    {
        used = true;
        spriteRenderer.enabled = true;

        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        }
    }

    public override void Uninstall(System.Action onComplete)
    {
        CancelInvoke();

        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        }
        spriteRenderer.enabled = false;

        used = false;
        if (onComplete != null) onComplete();
    }

    public override bool Prestrain()
    {
        Transform.localPosition = new Vector2(-1000, 0);
        StartEffect();
        return true;
    }
}
