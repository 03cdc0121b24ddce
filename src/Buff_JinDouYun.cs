/*
 * Buff that grants powers, switches the player into cloud-riding mode with JinDouYunEnter and
 * starts a looping sound. Clearing reverses all three. When it ends, it adds the floor-repair buff
 * without checking whether the player is alive.
 */
using UnityEngine;

public class Buff_JinDouYun : Buff
{
    [PowerMask]
    public int powers;//获得能力
    private GameCharacter role;
    private bool flashing;
    
    //开启冲刺
    protected override void _ActiveBuffImpl()
    {
        base._ActiveBuffImpl();
        role = MGameMain.GetInstance().Player;
        // The powers added here are removed in _ClearBuff with the same mask.
        role.AddPowers(powers);//激活能力
        //动作变为坐云
        role.JinDouYunEnter();
        //改为循环的状态动作
        AudioManager.Instance().PlayLoop(AudioIDManager.Single.jinDouYunBuffAudio, true);
    }

    //关闭冲刺
    protected override void _ClearBuff()
    {
        base._ClearBuff();
        role.RemovePowers(powers);//清除获得的能力
        role.JinDouYunExit();
        AudioManager.Instance().StopLoop(AudioIDManager.Single.jinDouYunBuffAudio);
    }

    protected override void _ActiveAfterDisposal()
    {
        role.AddRepairFloorBuff();
    }
}
