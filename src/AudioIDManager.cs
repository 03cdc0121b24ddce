/*
 * Lazily loads one shared settings asset from the Resources path "Setting/AudioIDManager" and
 * caches it in a static field on first read of Single. The remaining public string fields are data
 * set in the asset. The Header attributes group them in the Inspector. Other code reads fields
 * such as pencilMissileFireAudio or trackMissileBombAudio and passes them to
 * AudioManager.Instance().Play, so an entry left empty in the asset is what gets passed on.
 */
using UnityEngine;

public class AudioIDManager : ScriptableObject
{
    private static AudioIDManager single;
    public static AudioIDManager Single
    {
        get
        {
            // Resources.Load returns null when no asset of this type exists at the path. The field
            // then stays null, Single returns null, and each later read tries the load again.
            if (single == null)
            {
                single = Resources.Load<AudioIDManager>("Setting/AudioIDManager");
            }
            return single;
        }
    }

    /// <summary>
    /// The header text is only an Inspector label for the group of fields below it. Renaming it
    /// does not change which field other code reads.
    /// </summary>
    [Header("--[人物技能]--")]
    [AudioIDConfig]
    public string nobiSkillCastAudio;
    [AudioIDConfig]
    public string nobiSkillingAudio;
    [AudioIDConfig]
    public string shiukaSkillCastAudio;
    [AudioIDConfig]
    public string shiukaSkillingAudio;
    [AudioIDConfig]
    public string takeshiSkillCastAudio;
    [AudioIDConfig]
    public string takeshiSkillingAudio;

    [Header("--[人物动作]--")]
    [AudioIDConfig]
    public string roleHurtManAudio;
    [AudioIDConfig]
    public string roleHurtWomanAudio;
    [AudioIDConfig]
    public string roleJumpAudio;
    [AudioIDConfig]
    public string roleSlideAudio;
    [AudioIDConfig]
    public string roleQuickFallAudio;
    [AudioIDConfig]
    public string roleDieAudio;
    [AudioIDConfig]
    public string roleReviveAudio;
    [AudioIDConfig]
    public string roleRelayAudio;
    [AudioIDConfig]
    public string roleBigestLandAudio;

    [Header("--[道具]--")]
    [AudioIDConfig]
    public string pencilMissileFireAudio;
    [AudioIDConfig]
    public string pencilMissileBombAudio;
    [AudioIDConfig]
    public string trackMissileFireAudio;
    [AudioIDConfig]
    public string trackMissileBombAudio;
    [AudioIDConfig]
    public string magnetBuffAudio;
    [AudioIDConfig]
    public string shieldBuffAudio;
    [AudioIDConfig]
    public string shieldDisappearAudio;
    [AudioIDConfig]
    public string stealthBuffAudio;
    [AudioIDConfig]
    public string jinDouYunBuffAudio;

    [Header("--[障碍物]--")]
    [AudioIDConfig]
    public string obstacleDamageAudio;
    [AudioIDConfig]
    public string springAudio;//弹簧板
    [AudioIDConfig]
    public string stampBirdAudio;//大鸟
    [AudioIDConfig]
    public string warningLineAudio;//黄色讯号线

    [Header("--[其它]--")]
    [AudioIDConfig]
    public string petUseSkillAudio;
    [AudioIDConfig]
    public string pauseCountDownAudio;
    [AudioIDConfig]
    public string warningAudio;
    [AudioIDConfig]
    public string bossEscapeAudio;
    [AudioIDConfig]
    public string bossModeLastTimeSound;
    [AudioIDConfig]
    public string startDashAudio;
    [AudioIDConfig]
    public string enterDokodemoDoorAudio;
    [AudioIDConfig]
    public string comboCostAudio;
    [AudioIDConfig]
    public string clickBottonAudio;
    [AudioIDConfig]
    public string boss2SpringBallAudio;
    [AudioIDConfig]
    public string transferAudio;

    [Header("--[BGM]--")]
    [AudioIDConfig]
    public string bossModeBGM;
    [AudioIDConfig]
    public string bossModeBonusBGM;
    [AudioIDConfig]
    public string bonusModeBGM;
}
