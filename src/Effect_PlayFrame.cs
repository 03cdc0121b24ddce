/*
 * Cycles a sprite through a frame array at fps, with an optional pause after the last frame and an
 * option to stop instead of looping. Awake caches components and the configured fps, then calls
 * the _Awake hook. StartEffect computes the frame interval and starts Coro_Playing only when there
 * is more than one frame. Uninstall stops the coroutine by name.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 自播的特效
/// 帧图序列播放
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class Effect_PlayFrame : Effect
{
    /// <summary>
    /// 在Awake中为该特效自定义初始操作
    /// </summary>
    protected virtual void _Awake() { }

    public Sprite[] frames;//帧资源
    public int fps;//播放速度

    public float playCooltime;//播放停留的间隔时间

    protected int baseFps;//初始化缓存的速度帧值

    SpriteRenderer spriteRenderer;
    Transform myTransform;
    GameObject myGameObject;

    float frameTime;//帧间隔时间
    int currectFrameId;//当前帧号
    int framesCount;//帧个数

    public bool loop = true;

    public bool autoDetele = false;

    void Awake()
    {
        spriteRenderer = renderer as SpriteRenderer;
        myTransform = transform;
        myGameObject = gameObject;
        // Keeps the inspector fps so subclasses can rescale it on each start.
        baseFps = fps;

        _Awake();
    }

    public override void StartEffect()
    {
        frameTime = 1.0f / fps;
        currectFrameId = 0;
        framesCount = frames.Length;
        if (framesCount > 1)
        {
            StartCoroutine("Coro_Playing");
        }
    }

    IEnumerator Coro_Playing()
    {
        // The waits are built once from frameTime, so changing fps during a run has no effect
        // until the next StartEffect.
        var wait = new WaitForSeconds(frameTime);
        var wait2 = new WaitForSeconds(frameTime + playCooltime);
        yield return wait;

        while (true)
        {
            // Pre-increment and modulo wrap the index: with 4 frames it runs 1, 2, 3, 0, 1, and so
            // on, because ResetObject already showed frame 0.
            currectFrameId = ++currectFrameId % framesCount;
            spriteRenderer.sprite = frames[currectFrameId];

            // A looping run holds the last frame for wait2 and then wait, which is 2·frameTime +
            // playCooltime in total.
            if (currectFrameId == framesCount - 1)
            {
                if (!loop)
                {
                    break;
                }

                yield return wait2;
            }

            yield return wait;
        }

        if (autoDetele)
        {
            yield return wait;

            OverEffect();
        }
    }

    public override void OverEffect()
    {
        base.OverEffect();
        ObjectFactory.DeteleObject(this);
    }

    public override void ResetObject()
    {
        used = true;
        spriteRenderer.sprite = frames[0];

        myGameObject.SetActive(true);

        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        }
    }

    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        StopCoroutine("Coro_Playing");

        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        }
        myGameObject.SetActive(false);

        if (onComplete != null) onComplete();
    }

    public override bool Prestrain()
    {
        Transform.localPosition = new Vector2(-1000, 0);
        StartEffect();
        return true;
    }
}
