/*
 * Gives this character a timed speed skill with a clock effect. _Init adds the current role's
 * roleSkillParams[0] to the shared GameData.soulTime, and _NotUse takes back that amount minus the
 * number of uses counted by Soul. Soul starts the speed bonus, sounds and effects, SoulOver
 * removes them, and _Update feeds the clock the share of skill time left.
 */
using UnityEngine;

public class Character_NobiNobita : GameCharacter
{
    [Header("[大雄专属]")]
    public Effect soulEffect;
    public Effect_Clock clockEffect;
    public Vector2 clockPoint;

    private Effect_Clock effectClock;
    private int useSoulCount = 0;

    protected override void _Init()
    {
        base._Init();
        useSoulCount = 0;
        GameData gameData = GameData.GetInstance();
        GameData.GetInstance().soulTime += gameData.roleDatas[gameData.currectUsedRoleSuffix].roleSkillParams[0];
    }

    protected override void _NotUse()
    {
        base._NotUse();
        GameData gameData = GameData.GetInstance();
        GameData.GetInstance().soulTime -= gameData.roleDatas[gameData.currectUsedRoleSuffix].roleSkillParams[0] - useSoulCount;
    }

    public override void Soul()
    {
        base.Soul();
        useSoulCount++;
        GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowSkillName(0);
        AudioManager.Instance().Play(AudioIDManager.Single.nobiSkillCastAudio);
        AudioManager.Instance().PlayLoop(AudioIDManager.Single.nobiSkillingAudio, true);
        // Keyed by instance ID plus "_Soul" so SoulOver removes exactly this entry; the amount is
        // roleSkillParams[1].
        AddSpeedItem(GetInstanceID() + "_Soul", GameData.GetInstance().GetCurrectRoleData().roleSkillParams[1]);
        Effect effectObject = (Effect)ObjectFactory.CreateObject(soulEffect, CacheTransform);

        effectObject.CacheTranform.localPosition = Vector3.zero;
        effectObject.CacheTranform.localScale = Vector3.one;
        effectObject.StartEffect();

        // The clock appears a quarter second after the cast, on the effect layer instead of under
        // the character, offset from the character's position by clockPoint.
        StartCoroutine(VTools.WaitInvoke(0.25f, () =>
        {
            effectClock = (Effect_Clock)ObjectFactory.CreateObject(clockEffect, gameMain.effectLayer);
            effectClock.CacheTranform.localPosition = (Vector3)((Vector2)myTransform.localPosition + clockPoint);
            effectClock.CacheTranform.localScale = Vector3.one;
            effectClock.SetPositionForRole(clockPoint);
            effectClock.StartEffect();
        }));
    }

    public override void SoulOver()
    {
        base.SoulOver();
        RemoveSpeedItem(GetInstanceID() + "_Soul");
        AudioManager.Instance().StopLoop(AudioIDManager.Single.nobiSkillingAudio);
        if (effectClock)
        {
            effectClock.OverEffect();
        }
    }

    protected override void _Update(float delta)
    {
        base._Update(delta);
        if (effectClock)
        {
            // Share of skill time left, clamped to 0..1; 3 of 6 seconds remaining gives 0.5.
            float rate = Mathf.Clamp01(soulRemainingTime / soulAllTime);
            effectClock.SetVaule(rate);
        }
    }
}
