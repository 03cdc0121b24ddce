/*
 * Adds a halo sprite on top of the inherited frame playback, and the halo's alpha follows a curve
 * once per start. _Awake caches the halo's editor color and alpha and hides the halo. StartEffect
 * shows it at zero alpha and launches the fade coroutine, and OverEffect hides it and stops the
 * coroutine if it is still running.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class Effect_CoinSparkle : Effect_PlayFrame
{
    public SpriteRenderer haloSprite;

    // 白色光透明度曲线
    public AnimationCurve haloFlashCureve;

    private Color haloColor;
    public float haloFlashTime = 0.5f; // 光的持续时间

    private float startAlpha; // 光的初始透明度
    IEnumerator Coro;
    protected override void _Awake()
    {
        base._Awake();

        haloColor = haloSprite.color;
        startAlpha = haloColor.a;
        haloSprite.enabled = false;
    }

    public override void StartEffect()
    {
        base.StartEffect();

        haloSprite.enabled = true;

        haloColor.a = 0;
        haloSprite.color = haloColor;

        Coro = Coro_HeloUpdate() ;
        StartCoroutine(Coro);
    }

    IEnumerator Coro_HeloUpdate()
    {
        float t = 0;

        while (true)
        {
            t += Time.deltaTime;

            // T是时间比
            float T = Mathf.Min(t / haloFlashTime, 1);

            // The curve value scales the cached starting alpha, so a curve value of 0.5 with
            // startAlpha 0.8 gives 0.4.
            float a = haloFlashCureve.Evaluate(T) * startAlpha;

            haloColor.a = a;
            haloSprite.color = haloColor;

            // Mathf.Min caps T at 1, so this check passes on the frame where elapsed time first
            // reaches haloFlashTime, after that final alpha has been applied.
            if (T == 1)
                break;
            else
                yield return 0;
        }
        // Clearing the handle tells OverEffect there is nothing left to stop.
        Coro = null;
    }

    public override void OverEffect()
    {
        base.OverEffect();
        haloSprite.enabled = false;

        // 持续用半主帧停止播放
        if (Coro != null)
            StopCoroutine(Coro);
    }
}
