/*
 * Boss variant whose entrance first shows the entrance effect and waits 1.2 s. It then reveals the
 * boss playing comeonAction while it slides in from x 1450, at the player's starting height, back
 * to its placed position. Its escape leaves toward x 1450 at that same height instead of the base
 * class's fixed point.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class BossKingKong : Boss
{
    public float castWaitTime;//攻击前摔打的时间
    public Vector2 castPosition;
    public int comeonAction;

    public override void StartComeonAnimation(DeleOnComplete callback, float delay)
    {
        CacheRenderer.enabled = false;
        xSprite.enabled = false;
        ComeonAnimation = Coro_ComeonAnimation(callback, delay);
        StartCoroutine(ComeonAnimation);
    }

    IEnumerator Coro_ComeonAnimation(DeleOnComplete callback, float delay)
    {
        yield return new WaitForSeconds(delay);
        Effect ef = (Effect)ObjectFactory.CreateObject(comeOnEffect, MGameMain.GetInstance().effectLayer);
        ef.transform.localPosition = new Vector2(-100, 400);
        ef.StartEffect();
        yield return new WaitForSeconds(1.2f);
        CacheRenderer.enabled = true;
        xSprite.enabled = true;
        xSprite.Action = comeonAction;
        xSprite.LoopTimes = 1;
        // The placed position is saved before the jump off-screen, so the 1 s overshooting tween
        // returns the boss exactly where it was put.
        var savePos = CacheTransform.localPosition;
        CacheTransform.localPosition = new Vector3(1450, MGameMain.GetInstance().roleBebinPosition.y);
        HOTween.To(CacheTransform, 1f, new TweenParms().Prop("localPosition", savePos).Ease(EaseType.EaseOutBack));
        // Completion waits on the sprite action, not the tween, so the callback can fire before or
        // after the slide has finished.
        while (xSprite.Action == comeonAction)
        {
            yield return 0;
        }
        callback();
        ComeonAnimation = null;
    }

    public override void BossEscape(DeleOnComplete onComplete)
    {
        escapeCompleteCallBack = onComplete;
        AudioManager.Instance().Play(AudioIDManager.Single.bossEscapeAudio);
        HOTween.To(CacheTransform, 1f, new TweenParms().Prop("localPosition", new Vector3(1450f, MGameMain.GetInstance().roleBebinPosition.y, 0f)).OnComplete(EscapeOver).Ease(EaseType.EaseInBack));
    }
}
