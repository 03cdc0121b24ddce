/*
 * Boss variant with the same entrance and slide-in as the King Kong boss, except that it starts
 * 200 above the player's starting height. Escape is the base version. It also derives eye points
 * from the sprite's slot rectangles, and marks them with gizmos when selected.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class BossUFO : Boss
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
        var savePos = CacheTransform.localPosition;
        // The boss starts off-screen at x 1450 and 200 above the player's starting height, then
        // tweens back to its saved placement.
        CacheTransform.localPosition = new Vector3(1450, MGameMain.GetInstance().roleBebinPosition.y + 200);
        HOTween.To(CacheTransform, 1f, new TweenParms().Prop("localPosition", savePos).Ease(EaseType.EaseOutBack));
        while (xSprite.Action == comeonAction)
        {
            yield return 0;
        }
        callback();
        ComeonAnimation = null;
    }

    //获取眼睛位置
    public Vector2[] GetEyePoint()
    {
        // Each slot rectangle yields one point at the rectangle's x and at y plus height, offset
        // by the boss's local position. Example: boss at (800, 100) and slot (10, 20, 30, 40) give
        // (810, 160).
        var rects = xSprite.GetSlotPoint();
        Vector2[] temp = new Vector2[rects.Length];
        for (int i = 0; i < rects.Length; i++)
        {
            temp[i] = new Vector2(transform.localPosition.x + rects[i].x, transform.localPosition.y + rects[i].y + rects[i].height);
        }
        return temp;
    }
    
    protected override void _OnDrawGizmosSelected()
    {
        // Radius-5 spheres are drawn at each eye point, on top of the base class's hit-box gizmos.
        base._OnDrawGizmosSelected();
        var eyes = GetEyePoint();
        for (int i = 0; i < eyes.Length; i++)
        {
            Gizmos.DrawSphere(eyes[i], 5);
        }
    }
}
