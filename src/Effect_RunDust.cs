/*
 * Keeps a sprite-animation dust effect at a fixed offset from the player while it is running.
 */
using UnityEngine;
/// <summary>
/// 人物跑动的尘土
/// </summary>
public class Effect_RunDust : Effect_XSpritePlay
{
    bool starting = false;
    Vector3 tPos;

    void Update()
    {
        if (!starting) return;
        Transform.localPosition = MGameMain.GetInstance().Player.GetPosition() + tPos;
    }

    public override void StartEffect()
    {
        base.StartEffect();
        starting = true;
        // The offset is measured once here. Update then adds it to the player's position every
        // frame until OverEffect clears the flag.
        tPos = Transform.localPosition - MGameMain.GetInstance().Player.GetPosition();
    }

    /// <summary>
    /// 时间到（统一由效果管理器安排结束）
    /// </summary>
    public override void OverEffect()
    {
        base.OverEffect();
        starting = false;
    }
}
