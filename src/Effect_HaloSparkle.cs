/*
 * Adds a halo sprite on top of the inherited XSprite playback, with the halo's alpha following a
 * curve once per start. Awake caches the halo's color and alpha and hides it. StartEffect shows it
 * at zero alpha and runs the fade coroutine, and OverEffect hides it and stops that coroutine if
 * it is still running.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class Effect_HaloSparkle : Effect_XSpritePlay {
    public SpriteRenderer haloSprite;

    // 精灵透明度曲线
    public AnimationCurve haloFlashCureve;

    private Color haloColor;
    public float haloFlashTime = 0.5f; // 光的持续时间

    private float startAlpha; // 光的初始透明度
    IEnumerator Coro;
    protected override void Awake() {
        base.Awake();

        haloColor = haloSprite.color;
        startAlpha = haloColor.a;
        haloSprite.enabled = false;
    }

    public override void StartEffect() {
        base.StartEffect();

        haloSprite.enabled = true;

        haloColor.a = 0;
        haloSprite.color = haloColor;

        Coro = Coro_HeloUpdate();
        StartCoroutine(Coro);
    }

    IEnumerator Coro_HeloUpdate() {
        float t = 0;

        while (true) {
            t += Time.deltaTime;

            // T是时间比
            float T = Mathf.Min(t / haloFlashTime, 1);

            // Curve output scales the cached alpha, so a curve value of 1 restores the editor
            // alpha exactly.
            float a = haloFlashCureve.Evaluate(T) * startAlpha;

            haloColor.a = a;
            haloSprite.color = haloColor;

            if (T == 1)
                break;
            else
                yield return 0;
        }
        // A null handle means OverEffect has no coroutine to stop.
        Coro = null;
    }

    public override void OverEffect() {
        base.OverEffect();
        haloSprite.enabled = false;

        // 持续用半主帧停止播放
        if (Coro != null)
            StopCoroutine(Coro);
    }
}
