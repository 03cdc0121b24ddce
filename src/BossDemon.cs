/*
 * Demon boss whose entrance hides it for the delay, then shows it playing comeonAction once. The
 * callback fires on the first frame the sprite has moved off that action. No effect and no
 * movement are involved.
 */
using System.Collections;
using UnityEngine;

public class BossDemon : Boss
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
