/*
 * Boss variant whose entrance, after the delay, starts the entrance effect at the boss's own
 * position. At the same moment it reveals the boss playing comeonAction once. The callback fires
 * when the sprite leaves that action.
 */
using System.Collections;
using UnityEngine;

public class BossScorpion : Boss
{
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
        // Unlike the other boss entrances, there is no 1.2 s wait, so the effect and the reveal
        // begin together.
        ef.transform.localPosition = CacheTransform.localPosition;
        ef.StartEffect();
        CacheRenderer.enabled = true;
        xSprite.enabled = true;
        xSprite.Action = comeonAction;
        xSprite.LoopTimes = 1;
        while (xSprite.Action == comeonAction)
        {
            yield return 0;
        }
        callback();
        ComeonAnimation = null;
    }
}
