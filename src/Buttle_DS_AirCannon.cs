/*
 * A shot that flies straight until the distance it has flown reaches flyDistance, then switches to
 * an explosion phase. In that phase attack becomes bombAttack, the record of hit bosses is
 * cleared, and GetRectOnWorld returns the larger bomb rect. The bomb animation plays, and the
 * object is deleted once the animation's length has passed. Awake stores the prefab's attack in
 * baseAttack, and StartMove restores it, so bonuses applied to attack during one flight do not
 * carry over to the next use.
 */
using UnityEngine;

/// <summary>
/// 伙伴—小空照炮专用子弹（和伙伴的普通子弹移动方式和爆炸方式不同）
/// </summary>
public class Buttle_DS_AirCannon : Buttle
{
    /// <summary>
    /// 绑定角色动画
    /// </summary>
    public XSprite xsprite;
    public int buttleAction;
    public int bombAction;
    /// <summary>
    /// 爆炸后的攻击力
    /// </summary>
    public int bombAttack;
    /// <summary>
    /// 爆炸后根据颜色区域中心点
    /// </summary>
    public Vector2 bombCenter;
    /// <summary>
    /// 爆炸后根据颜色区域大小
    /// </summary>
    public Vector2 bombSize;

    /// <summary>
    /// 飞行距离时间（受到技能加成）
    /// </summary>
    [HideInInspector]
    public float flyDistance = 900;
    /// <summary>
    /// 是否正在爆炸
    /// </summary>
    bool bombing;
    /// <summary>
    /// 已经飞行的距离
    /// </summary>
    float flyedDis;
    /// <summary>
    /// 基础攻击力（防止被技能加成无限叠加）
    /// </summary>
    int baseAttack;

    //-------------------------------行为--------------------------------//
    void Awake()
    {
        // This captures the attack value the object starts with. StartMove resets attack to it
        // each time the shot is reused.
        baseAttack = attack;
    }

    void OnDrawGizmosSelected()
    {
        Rect rect = GetRectOnWorld();
        Gizmos.DrawWireCube(new Vector2(rect.x + rect.width * 0.5f, rect.y + rect.height * 0.5f), new Vector2(rect.width, rect.height));
        Rect rect_bomb = GetRectOnBomb();
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(new Vector2(rect_bomb.x + rect_bomb.width * 0.5f, rect_bomb.y + rect_bomb.height * 0.5f), new Vector2(rect_bomb.width, rect_bomb.height));
        Gizmos.color = Color.white;
    }

    public override void StartMove()
    {
        attack = baseAttack;
        xsprite.Action = buttleAction;
        MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        MGameMain.GetInstance().gameFlow.AddButtleAtSceneButtlesList(this);
    }
    public override void Move(float worldMovedDis)
    {
        float moveX = speed * Time.deltaTime;
        Transform.Translate(new Vector2(moveX, 0));
        Vector2 localPos = Transform.localPosition;
        // The distance flown counts only this shot's own movement. For example, at speed 600 and
        // flyDistance 900 the explosion starts after 1.5 seconds.
        flyedDis += moveX;
        if (flyedDis >= flyDistance)
        {
            Bomb();
        }
        // The bounds check runs even after the distance check. A shot that leaves x -100..1300 or
        // y -100..800 is deleted straight away.
        if (localPos.x < -100 || localPos.x > 1300 || localPos.y < -100 || localPos.y > 800)
        {
            ObjectFactory.DeteleObject(this);
        }
    }

    public override void Bomb()
    {
        attack = bombAttack;
        bombing = true;
        // Clearing the hit record lets a boss already struck by the flying shot be struck again by
        // the explosion, now at bombAttack.
        attackedObjectIDs.Clear();
        // The shot stops moving but stays in the scene-projectile list. Its bomb rect keeps being
        // hit-tested until the delayed callback removes it.
        MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        MGameMain.GetInstance().ShakeScreen(0.2f);

        xsprite.Action = bombAction;
        xsprite.Play(false);
        // The delay is the length of the bomb animation, worked out as the frame count of the
        // current action divided by frameSpeed.
        float delay = xsprite.TotalFrameInCurrentAction / xsprite.frameSpeed;
        StartCoroutine(VTools.WaitInvoke(delay, () =>
        {
            ObjectFactory.DeteleObject(this);
            MGameMain.GetInstance().gameFlow.RemoveButtleAtSceneButtlesList(this);
            MGameMain.GetInstance().CancelBackgroundDrark(0.3f);
            base.Bomb();
        }));
    }

    public override Rect GetRectOnWorld()
    {
        if (bombing)
            return GetRectOnBomb();
        else
            return base.GetRectOnWorld();
    }
    Rect GetRectOnBomb()
    {
        Vector2 pos = Transform.localPosition;
        Vector2 scale = Transform.lossyScale;
        // Mathf.Abs keeps the width and height positive when the object is mirrored by a negative
        // scale. The rect is centred on pos plus the scaled bombCenter.
        float width = bombSize.x * Mathf.Abs(scale.x);
        float height = bombSize.y * Mathf.Abs(scale.y);
        float x = pos.x + bombCenter.x * Mathf.Abs(scale.x) - width * 0.5f;
        float y = pos.y + bombCenter.y * Mathf.Abs(scale.y) - height * 0.5f;
        return new Rect(x, y, width, height);
    }

    public override void ResetObject()
    {
        base.ResetObject();
        bombing = false;
        flyedDis = 0;
    }
    public override bool HitTestForBoss(Rect[] bossRect, int bossID)
    {
        if (destroying || CheckIsAttacked(bossID))
            return false;
        Rect thisRect = GetRectOnWorld();
        for (int i = 0; i < bossRect.Length; i++)
        {
            if (VTools.CheckRectIntersect(bossRect[i], thisRect))//碰撞到Boss之一
            {
                attackedObjectIDs.Add(bossID);
                // During the explosion a hit still counts, but it does not call Bomb again.
                if (!penetration && !bombing)
                    Bomb();
                return true;
            }
        }
        return false;
    }
}
