/*
 * Buff for a dash. It grants powers, a speed bonus, an optional effect attached to the player and
 * a larger magnet radius. Clearing reverses these and detaches the effect before ending it.
 * Afterwards, if the player is alive with HP and not in win mode, it grants invulnerability and
 * floor repair and damages all obstacles in the scene.
 */
using Holoville.HOTween;
using UnityEngine;

public class Buff_Dash : Buff
{
    public float speedPlus;//速度增加成都
    public Effect effectPrefab;//冲刺特效
    public Vector2 effectPosition;//冲刺特效出现位置
    private Effect effect;
    [PowerMask]
    public int powers;//获得能力
    public Color effectColor = Color.white;
    /// <summary>
    /// Protected so that dash subclasses can set and use the player reference.
    /// </summary>
    protected GameCharacter role;
    public float magneticForceRadius = 300;

    protected override void _ActiveBuffImpl()
    {
        role = MGameMain.GetInstance().Player;
        role.AddPowers(powers);//激活能力
        if (speedPlus != 0)
        {//提升速度
            role.AddSpeedItem(this.GetHashCode().ToString(), speedPlus);
        }
        if (GameData.GetInstance().effectOn && effectPrefab)
        {//如果开启效果，生成冲刺特效
            effect = ObjectFactory.CreateObject(effectPrefab, MGameMain.GetInstance().effectLayer) as Effect;
            // Parenting makes the effect follow the player, with effectPosition as the offset and
            // scale reset to 1 in the player's space.
            effect.transform.parent = role.transform;
            effect.transform.localPosition = effectPosition;
            effect.transform.localScale = Vector3.one;
            // Only afterimage effects take the configurable tint.
            if (effect is Effect_Afterimage)
            {//如果是残像特效
                (effect as Effect_Afterimage).afterimageColor = effectColor;
            }
            effect.StartEffect();
        }
        // A radius of 0 or below skips the magnet entry here, and the same test skips its removal
        // in _ClearBuff.
        if (magneticForceRadius > 0)
        {//增加吸附范围
            role.Magnet.AddMagnet(GetInstanceID(), magneticForceRadius);
        }
    }

    protected override void _ClearBuff()
    {
        if (speedPlus != 0)
        {//取消速度
            role.RemoveSpeedItem(this.GetHashCode());
        }
        role.RemovePowers(powers);//清除获得的能力
        // This uses the same test as creation, so it runs when the effect was spawned.
        if (GameData.GetInstance().effectOn && effectPrefab)
        {//如果开启效果，且是在主场景的角色身上附加效果
            // The effect is moved back to the effect layer before OverEffect, so its ending plays
            // independently of the player.
            effect.transform.parent = MGameMain.GetInstance().effectLayer;
            effect.OverEffect();
        }
        if(magneticForceRadius > 0)
        {//恢复吸附范围
            role.Magnet.RemoveMagnet(GetInstanceID());
        }
    }

    protected override void _ActiveAfterDisposal()
    {
        if (!role.IsDead && GameData.GetInstance().Once_hp > 0 && !role.isWinMode)
        {//重新获得不会被碰撞的时间
            role.AddUnbeatableBuff();
            role.AddRepairFloorBuff();
            MGameMain.GetInstance().DamageSceneAllObstacles();
        }
    }
}
