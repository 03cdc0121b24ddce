/*
 * A missile that flies right at a fixed 500 units per second along a sine wave around its launch
 * height. The period and amplitude of the wave are picked at random in StartMove. Bomb spawns the
 * optional effect, plays the bomb sound, shakes the screen if configured and deletes the object.
 * Uninstall is overridden: it hides the mesh, leaves gameFlow's lists at once, and defers
 * base.Uninstall until both particle systems have no live particles, so the trail fades out. The
 * deteleing flag blocks re-entry until ResetObject clears it.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 道具—铅弹
/// </summary>
public class Buttle_BM_PencilMissile : Buttle
{
    /// <summary>
    /// 周期振幅浮动范围
    /// </summary>
    public Vector2 cycleRange;
    /// <summary>
    /// 振幅浮动范围
    /// </summary>
    public Vector2 amplitudeRange;
    /// <summary>
    /// 爆炸特效
    /// </summary>
    public Effect bombEffect;
    /// <summary>
    /// 爆炸时触发震屏
    /// </summary>
    public float bombShakeScreenTime;
    /// <summary>
    /// 火焰粒子
    /// </summary>
    public ParticleSystem fireParticle;
    /// <summary>
    /// 烟雾粒子
    /// </summary>
    public ParticleSystem smokeParticle;
    public MeshRenderer meshRenderer;

    /// <summary>
    /// 正在拆除时
    /// </summary>
    bool deteleing;

    /// <summary>
    /// 起始位置
    /// </summary>
    Vector2 beginPosition;
    /// <summary>
    /// 正弦函数随机周期值
    /// </summary>
    int cycle;
    /// <summary>
    /// 正弦函数随机振幅值
    /// </summary>
    int amplitude;

    //-------------------------------行为--------------------------------//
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
        beginPosition = CacheTranform.localPosition;
        // The integer form of Random.Range excludes its maximum. For example, a cycleRange of
        // (200, 400) yields 200..399, and equal bounds yield that value.
        cycle = UnityEngine.Random.Range((int)cycleRange.x, (int)cycleRange.y);
        amplitude = UnityEngine.Random.Range((int)amplitudeRange.x, (int)amplitudeRange.y);
        AudioManager.Instance().Play(AudioIDManager.Single.pencilMissileFireAudio);
    }
    public override void Move(float worldMovedDis)
    {
        //移动
        Vector2 pos = CacheTranform.localPosition;
        // Horizontal speed is the fixed 500 per second. The speed field and worldMovedDis are not
        // used for this missile's motion.
        float x = pos.x + 500 * Time.deltaTime;
        // The height depends only on horizontal distance from the start. For example, with
        // amplitude 50 and cycle 200, 50 units right of the start gives sin(π/2) = 1, so y is
        // beginY + 50. At 100 units the missile is back at beginY.
        float y = beginPosition.y + amplitude * Mathf.Sin(Mathf.PI * 2 * (x - beginPosition.x) / cycle);

        Vector2 currentPoint = new Vector2(x, y);
        CacheTranform.localPosition = currentPoint;
        // Leaving the play area deletes the missile directly, without Bomb, so no effect, sound or
        // shake plays.
        if (currentPoint.x < -100 || currentPoint.x > 1300 || currentPoint.y < -100 || currentPoint.y > 800)
        {
            ObjectFactory.DeteleObject(this);
        }
    }

    /// <summary>
    /// 爆炸
    /// </summary>
    public override void Bomb()
    {
        base.Bomb();
        if (GameData.GetInstance().effectOn)
        {
            Effect effect = ObjectFactory.CreateObject(bombEffect, MGameMain.GetInstance().effectLayer) as Effect;
            effect.CacheTranform.localPosition = CacheTranform.localPosition;
            effect.StartEffect();
        }
        AudioManager.Instance().Play(AudioIDManager.Single.pencilMissileBombAudio);
        // A zero or negative bombShakeScreenTime turns the screen shake off.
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
        // The editor box is drawn in world space. hitRect gives its size and hitCenter its offset
        // from the object's position, both scaled by lossyScale.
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
        // A second call made while uninstalling returns at once, and the onComplete passed to it
        // is never called.
        if (deteleing)
            return;
        deteleing = true;
        // The mesh is hidden and the missile removed from the move and hit lists immediately. Only
        // the particles stay visible while they fade.
        meshRenderer.enabled = false;
        MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        MGameMain.GetInstance().gameFlow.RemoveButtleAtSceneButtlesList(this);
        // base.Uninstall, and with it onComplete, runs only once the coroutine sees both particle
        // counts at zero.
        StartCoroutine(Coro_Uninstalling(() =>
        {
            base.Uninstall(onComplete);
        }));
    }
    IEnumerator Coro_Uninstalling(Action func)
    {
        // Turning off emission stops new particles while existing ones live out their lifetime.
        // The loop below waits for that.
        fireParticle.enableEmission = false;
        smokeParticle.enableEmission = false;
        while (true)
        {
            // The counts are checked once per frame, because yield return 0 resumes on the next
            // frame. Stop is called only after the callback has run.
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
