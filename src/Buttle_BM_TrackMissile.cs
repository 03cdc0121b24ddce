/*
 * A homing missile that travels along a curve through three points in bazierPoints over
 * trackNeedTimer seconds, then explodes. SetTarget, if called before StartMove, aims the curve at
 * a boss's center. Otherwise StartMove builds a default curve toward x = 1200 at the launch height
 * with a random bend. Move advances the time, turns the missile along its path and calls Bomb at
 * the end. Uninstall clears bazierPoints, so a reused missile with no new target gets a fresh
 * default curve. The particle fade-out and re-entry guard work like the pencil missile's.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 道具—追踪型导弹
/// </summary>
public class Buttle_BM_TrackMissile : Buttle,ITracker
{
    /// <summary>
    /// 爆炸特效
    /// </summary>
    public Effect bombEffect;
    /// <summary>
    /// 追踪时间
    /// </summary>
    public float trackNeedTimer;
    /// <summary>
    /// 飞行过程中，贝塞尔曲线随机取点的范围
    /// </summary>
    public int flexPointRange;
    /// <summary>
    /// 火焰粒子
    /// </summary>
    public ParticleSystem fireParticle;
    /// <summary>
    /// 烟雾粒子
    /// </summary>
    public ParticleSystem smokeParticle;
    public MeshRenderer meshRenderer;
    public float bombShakeScreenTime = 0.45f;


    /// <summary>
    /// 追踪当前已用的时间
    /// </summary>
    float trackUsedTimer;
    /// <summary>
    /// 正在拆除时
    /// </summary>
    bool deteleing;
    /// <summary>
    /// 贝塞尔曲线点（开始飞行前被赋值）
    /// </summary>
    Vector3[] bazierPoints;

    //-------------------------------行为--------------------------------//
    public void SetTarget(Transform target)
    {
        // The target must carry a Boss component. Its center is added as an offset to the target's
        // local position to form the end point.
        Vector3 center = target.GetComponent<Boss>().center;
        bazierPoints = new Vector3[3];
        bazierPoints[0] = CacheTranform.localPosition;
        // Random.onUnitSphere gives a random direction in 3D, so the bend point lies
        // flexPointRange away from the start in any direction, z included.
        bazierPoints[1] = CacheTranform.localPosition + UnityEngine.Random.onUnitSphere * flexPointRange;
        bazierPoints[2] = target.localPosition + center;
    }

    /// <summary>
    /// 开始移动
    /// </summary>
    public override void StartMove()
    {
        MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        MGameMain.GetInstance().gameFlow.AddButtleAtSceneButtlesList(this);
        fireParticle.enableEmission = true;
        smokeParticle.enableEmission = true;
        fireParticle.Play();
        smokeParticle.Play();
        trackUsedTimer = 0;
        // A curve set by SetTarget is kept. The default curve is built only when none exists.
        if (bazierPoints == null)
        {
            Vector3 startPoint = CacheTranform.localPosition;
            Vector3 endPoint = new Vector3(1200, startPoint.y, 0);
            bazierPoints = new Vector3[3];
            bazierPoints[0] = startPoint;
            // The bend sits halfway along x, with a random height offset of -300..299. For
            // example, a start x of 200 puts the bend at x = 700 on the way to 1200.
            bazierPoints[1] = new Vector3(startPoint.x + (endPoint.x - startPoint.x) * 0.5f, startPoint.y + UnityEngine.Random.Range(-300, 300), 0);
            bazierPoints[2] = endPoint;
        }
        AudioManager.Instance().Play(AudioIDManager.Single.trackMissileFireAudio);
    }
    public override void Move(float worldMovedDis)
    {
        Vector2 oldPosition = CacheTranform.localPosition;
        // Clamping makes t reach exactly 1. For example, with trackNeedTimer 1.5, elapsed time
        // stops at 1.5 and t = 1.5 / 1.5 = 1.
        trackUsedTimer = Mathf.Min(trackUsedTimer + Time.deltaTime, trackNeedTimer);
        float t = trackUsedTimer / trackNeedTimer;
        // The position for t comes from YoyoBezier.DoBenzierForNPoints applied to the three
        // control points.
        CacheTranform.localPosition = YoyoBezier.DoBenzierForNPoints(t, bazierPoints);
        // Setting right to the frame's displacement turns the missile to face its direction of
        // travel.
        CacheTranform.right = (Vector2)CacheTranform.localPosition - oldPosition;
        // Exact equality is reliable here because Mathf.Min returns trackNeedTimer itself once the
        // time is used up.
        if (trackUsedTimer == trackNeedTimer)
        {
            Bomb();
        }
    }

    public override void Bomb()
    {
        base.Bomb();
        if (GameData.GetInstance().effectOn)
        {
            Effect effect = ObjectFactory.CreateObject(bombEffect, MGameMain.GetInstance().effectLayer) as Effect;
            effect.CacheTranform.localPosition = CacheTranform.localPosition;
            effect.StartEffect();
        }
        AudioManager.Instance().Play(AudioIDManager.Single.trackMissileBombAudio);
        if (bombShakeScreenTime > 0)
            MGameMain.GetInstance().ShakeScreen(bombShakeScreenTime);
        ObjectFactory.DeteleObject(this);
    }

    public override bool HitTestForBoss(Rect[] bossRect, int bossID)
    {
        // A destroying missile or a boss ID already hit is ignored. On overlap the ID is recorded
        // first, then Bomb runs unless the missile penetrates.
        if (destroying || CheckIsAttacked(bossID))
            return false;
        Rect thisRect = GetRectOnWorld();
        for (int i = 0; i < bossRect.Length; i++)
        {
            if (VTools.CheckRectIntersect(bossRect[i], thisRect))//碰撞到Boss之一
            {
                attackedObjectIDs.Add(bossID);
                if (!penetration)
                    Bomb();
                return true;
            }
        }
        return false;
    }

    void OnDrawGizmosSelected()
    {
        // The editor box is drawn in world space, using hitRect for size and hitCenter for offset,
        // both scaled by lossyScale.
        Vector2 pos = Transform.position;
        Vector2 scale = Transform.lossyScale;
        float width = hitRect.x * scale.x;
        float height = hitRect.y * scale.y;
        float hitCenterX = hitCenter.x * scale.x;
        float hitCenterY = hitCenter.y * scale.y;
        Gizmos.DrawWireCube(new Vector2(pos.x + hitCenterX, pos.y + hitCenterY), new Vector2(width, height));
    }
    public override void ResetObject()
    {
        base.ResetObject();
        deteleing = false;
        fireParticle.enableEmission = true;
        smokeParticle.enableEmission = true;
        meshRenderer.enabled = true;
    }

    public override void Uninstall(Action onComplete)
    {
        // A repeated call while uninstalling returns without calling its onComplete.
        if (deteleing)
            return;
        deteleing = true;
        meshRenderer.enabled = false;
        // Clearing the curve makes the next StartMove on this pooled instance rebuild it unless
        // SetTarget runs first.
        bazierPoints = null;
        MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        MGameMain.GetInstance().gameFlow.RemoveButtleAtSceneButtlesList(this);
        StartCoroutine(Coro_Uninstalling(() =>
        {
            base.Uninstall(onComplete);
        }));
    }
    IEnumerator Coro_Uninstalling(Action func)
    {
        // Emission stops, and the loop waits frame by frame until both systems have no live
        // particles. Only then does the deferred base.Uninstall run.
        fireParticle.enableEmission = false;
        smokeParticle.enableEmission = false;
        while (true)
        {
            if (fireParticle.particleCount == 0 && smokeParticle.particleCount == 0)
            {
                func();
                fireParticle.Stop();
                smokeParticle.Stop();
                break;
            }
            yield return 0;
        }
    }
}
