/*
 * Each time the object is enabled, fades its own sprite from its starting alpha down to zero,
 * using the target sprite's RGB. Disabling the object stops the fade.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 光晕特效
/// 通过动态改变精灵的透明度模拟光晕
/// </summary>
public class Effect_HaloColor : MonoBehaviour
{
    public SpriteRenderer target;// 另一个接受特效的精灵对象
    public float duration = 0.5f;// 光使用的时间
    public AnimationCurve cureve = AnimationCurve.Linear(0f, 0f, 1f, 1f);// 用与光的过度曲线
    
    SpriteRenderer spRenderer;// 用于缓存精灵对象
    float alpha;// 用于缓存光晕对象的alpha值
    float alphaSave;
    float usedTime;

    private void Awake()
    {
        spRenderer = renderer as SpriteRenderer;

        alphaSave = alpha = spRenderer.color.a;
    }

    void OnEnable()
    {
        StartCoroutine("Coro_Update");
    }
    void OnDisable()
    {
        StopCoroutine("Coro_Update");
    }
    /// <summary>
    /// 用于正真产生光晕效果的协同进度对象
    /// </summary>
    /// <returns></returns>
    IEnumerator Coro_Update()
    {
        yield return 0;

        var color = target.color;
        alpha = alphaSave;
        color.a = alpha;
        spRenderer.color = color;
        usedTime = 0f;

        while (alpha > 0f)
        {
            usedTime += Time.deltaTime;
            // The curve gives the share of the saved alpha to remove: a curve value of 0.25 with
            // alphaSave 0.8 leaves 0.6. The loop ends only once alpha reaches zero or below.
            alpha = alphaSave - cureve.Evaluate(Mathf.Clamp01(usedTime / duration)) * alphaSave;
            color.a = alpha;
            spRenderer.color = color;
            yield return 0;
        }
    }
}
