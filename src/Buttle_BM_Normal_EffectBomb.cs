/*
 * A projectile that flies in a straight line while a coroutine cycles its sprite through
 * flySprites. It explodes when it leaves the play area or hits a boss. StartMove must run first:
 * it sets frameTime, starts the animation and registers the object in gameFlow's move and
 * scene-projectile lists. Bomb removes it from both lists, spawns bombEffect only when effects are
 * enabled, and hands the object back to ObjectFactory. ResetObject rewinds the animation to frame
 * 0 so a reused instance starts clean.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 道具—带飞行帧动画的、碰撞触发爆炸的子弹
/// </summary>
public class Buttle_BM_Normal_EffectBomb : Buttle
{
    /// <summary>
    /// sprite渲染器
    /// </summary>
    public SpriteRenderer spriteRenderer;
    public Sprite[] flySprites;
    public Effect bombEffect;

    /// <summary>
	/// 当前是第几帧
	/// </summary>
	int nowFrame;
    /// <summary>
    /// 每一帧花费的时间
    /// </summary>
	float frameTime;
    /// <summary>
    /// 动画是帧/秒
    /// </summary>
    public int fps = 24;


    //-------------------------------行为--------------------------------//
    private void OnDrawGizmosSelected()
    {
        Rect rect = GetRectOnWorld();
        Gizmos.DrawWireCube(new Vector2(rect.x + rect.width * 0.5f, rect.y + rect.height * 0.5f), new Vector2(rect.width, rect.height));
    }

    public override void StartMove()
    {
        // The frame period comes from fps. For example, fps 24 gives 1/24 ≈ 0.0417 seconds between
        // sprite changes.
        frameTime = 1f / fps;
        StartCoroutine("Coro_FlyUpdate");
        MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        MGameMain.GetInstance().gameFlow.AddButtleAtSceneButtlesList(this);
    }
    IEnumerator Coro_FlyUpdate()
    {
        while (true)
        {
            spriteRenderer.sprite = flySprites[nowFrame];
            yield return new WaitForSeconds(frameTime);
            // The modulo wraps the animation. With 4 sprites, frame 3 advances to (3 + 1) % 4 = 0.
            nowFrame = (nowFrame + 1) % flySprites.Length;
        }
    }

    public override void Move(float worldMovedDis)
    {
        // Translate works in the object's own space, so the shot moves along its local x axis by
        // speed per second. A negative speed moves it the other way.
        Transform.Translate(new Vector2(speed * Time.deltaTime, 0));
        Vector2 localPos = Transform.localPosition;
        // The play area is x -100..1300 and y -100..800 in local coordinates. Leaving it calls
        // Bomb rather than just deleting the object, so the explosion still plays at the edge.
        if (localPos.x < -100 || localPos.x > 1300 || localPos.y < -100 || localPos.y > 800)
        {
            Bomb();
        }
    }

    public override void Bomb()
    {
        base.Bomb();
        MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        MGameMain.GetInstance().gameFlow.RemoveButtleAtSceneButtlesList(this);
        if (GameData.GetInstance().effectOn)
        {
            Effect effect = ObjectFactory.CreateObject(bombEffect, MGameMain.GetInstance().effectLayer) as Effect;
            effect.CacheTranform.localPosition = CacheTranform.localPosition;
            effect.StartEffect();
        }
        ObjectFactory.DeteleObject(this);
    }

    public override void ResetObject()
    {
        base.ResetObject();
        spriteRenderer.sprite = flySprites[0];
        nowFrame = 0;
    }
    public override bool HitTestForBoss(Rect[] bossRect, int bossID)
    {
        // The check is skipped while the object is being destroyed or when this boss ID is already
        // recorded. This keeps one projectile from damaging the same boss twice.
        if (destroying || CheckIsAttacked(bossID))
            return false;
        Rect thisRect = GetRectOnWorld();
        for (int i = 0; i < bossRect.Length; i++)
        {
            if (VTools.CheckRectIntersect(bossRect[i], thisRect))//碰撞到Boss之一
            {
                // The ID is recorded before Bomb runs. A penetrating shot keeps flying and is
                // ignored by this boss afterwards, and the method returns true on the first
                // overlapping rect.
                attackedObjectIDs.Add(bossID);
                if (!penetration)
                    Bomb();
                return true;
            }
        }
        return false;
    }
}
