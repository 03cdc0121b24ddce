/*
 * Plays an intro animation for a tutorial tip. Start adds a TweenScale that grows the frame from
 * zero over 0.5 s, then a coroutine waits 0.25 s of real time before Two adds alpha fades to the
 * arrow, text background and text and activates them. Every tween ignores time scale, so the
 * sequence also runs while the game is paused.
 */
using UnityEngine;
using System.Collections;

public class PguiTutorialsTips : MonoBehaviour
{
    public UISprite rect;         //方框
    public UISprite arrow;        //箭头
    public UISprite textBackground;
    public UILabel text;          //文字
    public AnimationCurve rectAnimCurve;
    public AnimationCurve alphaAnimCurve;

    private void Start()
    {
        TweenScale ts_rect = rect.gameObject.AddComponent<TweenScale>() as TweenScale;
        ts_rect.from = Vector3.zero;
        ts_rect.animationCurve = rectAnimCurve;
        ts_rect.duration = 0.5f;
        ts_rect.ignoreTimeScale = true;

        // Started by name, so the string must match the coroutine's method name.
        StartCoroutine("Coro_delay");
    }

    private IEnumerator Coro_delay()
    {
        float start = Time.realtimeSinceStartup;

        while (Time.realtimeSinceStartup < start + 0.25f) yield return null;

        Two();
    }

    private void Two()
    {
        // Each part is optional; unassigned ones are skipped, and the rest fade in with the same
        // curve and duration.
        if (arrow)
        {
            TweenAlpha ta_arrow = arrow.gameObject.AddComponent<TweenAlpha>() as TweenAlpha;
            ta_arrow.from = 0;
            ta_arrow.animationCurve = alphaAnimCurve;
            ta_arrow.duration = 0.5f;
            ta_arrow.ignoreTimeScale = true;
            arrow.gameObject.SetActive(true);
        }

        if (textBackground)
        {
            TweenAlpha ta_textBackground = textBackground.gameObject.AddComponent<TweenAlpha>() as TweenAlpha;
            ta_textBackground.from = 0;
            ta_textBackground.animationCurve = alphaAnimCurve;
            ta_textBackground.duration = 0.5f;
            ta_textBackground.ignoreTimeScale = true;
            textBackground.gameObject.SetActive(true);
        }

        if (text)
        {
            TweenAlpha ta_text = text.gameObject.AddComponent<TweenAlpha>() as TweenAlpha;
            ta_text.from = 0;
            ta_text.animationCurve = alphaAnimCurve;
            ta_text.duration = 0.5f;
            ta_text.ignoreTimeScale = true;
            text.gameObject.SetActive(true);
        }
    }
}
