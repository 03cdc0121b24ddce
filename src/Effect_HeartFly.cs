/*
 * Flies a heart sprite with a trail from its spawn point to the HP heart, along a curve that
 * YoyoBezier.DoBenzierForNPoints computes from three control points. StartEffect fills the points
 * and schedules EffectUpdate every frameTime with InvokeRepeating. Each tick advances time by a
 * fixed step, so how long the flight takes depends on the number of ticks, not on the render frame
 * rate. On arrival the sprite hides, the trail lifetime shrinks and ClearEffect runs after
 * trailOverTime; OverEffect skips that tail and clears at once.
 */
using UnityEngine;

/// <summary>
/// 心碎粒子
/// 起始运动轨迹点的算法可以更改
/// </summary>
public class Effect_HeartFly : Effect
{
    public SpriteRenderer sprite;
    public TrailRenderer trail;

    public float inflectionPointRadius = 200f;//拐点范围圆半径

    public float duration = 1f;//飞行时间
    public int fps = 30;

    public float trailOverTime = 0.1f;
   
    float frameTime;//一帧时间长度

    float currentTime;
    float currentProgress;
    float currentVaule;

    private Transform myTransform;

    private GameObject myGameObject;

    private Vector3[] bezierNeedVtxs = new Vector3[3];
    
    float trailRawTime;

    MGameMain gameMain;

    private void Awake()
    {
        trail.enabled = false;
        sprite.enabled = false;

        trail.sortingLayerName = "EffectFore";

        myTransform = transform;
        myGameObject = gameObject;
        gameMain = MGameMain.GetInstance();

        // An fps of 30 gives a tick of about 0.033 s, so with duration 1 the path completes after
        // 30 ticks.
        frameTime = 1f / fps;
        trailRawTime = trail.time;
    }

    public override void StartEffect()
    {
        currentTime = 0f;
        bezierNeedVtxs[0] = myTransform.localPosition;
        // The bend point is sampled from a square of side 2 × inflectionPointRadius centred on the
        // start.
        float _x = bezierNeedVtxs[0].x + Random.Range(-inflectionPointRadius, inflectionPointRadius);
        float _y = bezierNeedVtxs[0].y + Random.Range(-inflectionPointRadius, inflectionPointRadius);
        bezierNeedVtxs[1] = new Vector2(_x, _y);
        bezierNeedVtxs[2] = gameMain.pguiHpHeartWorldPosition;

        // Restores the lifetime that the previous arrival shortened to trailOverTime.
        trail.time = trailRawTime;//复原尾迹时间
        InvokeRepeating("EffectUpdate", frameTime, frameTime);
    }

    private void EffectUpdate()
    {
        currentTime += frameTime;
        // Clamp01 makes the last tick land on exactly 1, so the equality check below fires.
        currentProgress = Mathf.Clamp01(currentTime / duration);

        myTransform.position = YoyoBezier.DoBenzierForNPoints(currentProgress, bezierNeedVtxs);

        //算到1来的时候关闭一些东西
        if (currentProgress == 1)
        {
            //终止帧循环
            CancelInvoke("EffectUpdate");
            //关闭心跳动画的显示
            sprite.enabled = false;
            //更改尾迹时间
            trail.time = trailOverTime;

            //清除特效的延迟
            Invoke("ClearEffect", trailOverTime);
        }

    }

    private void ClearEffect()
    {
        ObjectFactory.DeteleObject(this);
    }

    public override void OverEffect()
    {
        base.OverEffect();
        //突然的OverEffect会瞬间清理完需要尾迹动画
        CancelInvoke("EffectUpdate");
        ClearEffect();
    }

    public override void ResetObject()
    {
        used = true;
        trail.enabled = true;
        sprite.enabled = true;
        myGameObject.SetActive(true);

        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        }
    }
    public override void Uninstall(System.Action onComplete)
    {
        used = false;

        trail.enabled = false;
        sprite.enabled = false;
        myGameObject.SetActive(false);

        myTransform.localPosition = Vector3.one;

        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        }

        if (onComplete != null) onComplete();
    }
}
