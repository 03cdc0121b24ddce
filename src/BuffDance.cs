/*
 * Buff that grants powers, a speed bonus and a larger magnet radius to the player, and removes
 * them when it ends. The speed bonus is keyed by the instance's hash code string and the magnet
 * radius by its instance ID. After it ends, the player gets an invulnerability period if still
 * alive with HP left.
 */
using UnityEngine;

public class BuffDance : Buff
{
    public float speedPlus;//速度增加成都
    [PowerMask]
    public int powers;//获得能力
    private GameCharacter role;
    private MGameMain gameMain;
    public float magneticForceRadius = 300;

    protected override void _ActiveBuffImpl()
    {
        gameMain = MGameMain.GetInstance();
        role = gameMain.Player;
        //激活能力
        role.AddPowers(powers);
        //提升速度
        if (speedPlus != 0)
        {
            // The same hash-code string is used in _ClearBuff, so exactly this entry is removed;
            // the bonus is skipped when speedPlus is 0.
            role.AddSpeedItem(this.GetHashCode().ToString(), speedPlus);
        }
        //增加吸附范围
        role.Magnet.AddMagnet(GetInstanceID(), magneticForceRadius);
    }

    protected override void _ClearBuff()
    {
        //取消速度
        if (speedPlus != 0)
        {
            role.RemoveSpeedItem(this.GetHashCode().ToString());
        }
        //取消状态
        role.RemovePowers(powers);
        //恢复吸附器设定
        role.Magnet.RemoveMagnet(GetInstanceID());
    }

    protected override void _ActiveAfterDisposal()
    {
        // The invulnerability period is granted only if the player isn't dead and Once_hp is above
        // 0.
        if (!role.IsDead && GameData.GetInstance().Once_hp > 0)
        {
            //获得不被碰撞的时间
            role.AddUnbeatableBuff();
        }
    }
}
