/*
 * Buff that enlarges the player. It grants powers, sets isBigest, and tweens scale to scaleFactor
 * times scale, optionally spawning an effect at the player's center. Clearing tweens the player
 * back to scaleFactor and removes the powers. Afterwards, an invulnerability period is given if
 * the player is alive.
 */
using Holoville.HOTween;
using UnityEngine;

public class Buff_Biggest : Buff
{
    [PowerMask]
    public int powers;//获得能力
    public Effect bigEffect;
    private GameCharacter role;
    private Transform roleTransform;
    public float scale = 1.5f;
    public float animTime = 1.5f;
    public EaseType animEaseType = EaseType.EaseOutElastic;

    protected override void _ActiveBuffImpl()
    {
        role = MGameMain.GetInstance().Player;
        role.AddPowers(powers);//获得能力
        role.isBigest = true;
        roleTransform = role.transform;
        // Example: scaleFactor 1 with scale 1.5 tweens to (1.5, 1.5, 1); z always stays 1.
        float s = role.scaleFactor * scale;
        //屏幕主人物变大
        HOTween.To(roleTransform, animTime, new TweenParms().Prop("localScale", new Vector3(s, s, 1.0f)).Ease(animEaseType));
        if (bigEffect)
        {
            //出现数据爆炸特效动画
            Effect ef = ObjectFactory.CreateObject(bigEffect, MGameMain.GetInstance().effectLayer) as Effect;
            ef.CacheTranform.localPosition = role.GetCenterForLocal();
            ef.StartEffect();
        }
    }

    //清楚Buff里获得的东西
    protected override void _ClearBuff()
    {
        // The player shrinks back to role.scaleFactor rather than to a saved size, using the same
        // duration and easing as the enlargement.
        HOTween.To(roleTransform, animTime, new TweenParms().Prop("localScale", new Vector3(role.scaleFactor, role.scaleFactor, 1.0f)).Ease(animEaseType));
        role.RemovePowers(powers);//清除刚才获得的能力
        role.isBigest = false;
    }

    protected override void _ActiveAfterDisposal()
    {
        if (!role.IsDead)
            role.AddUnbeatableBuff();
    }
}
