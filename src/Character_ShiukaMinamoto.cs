/*
 * Runs this character's recurring skill as a two-state cycle driven by _Update. In wait, a
 * countdown of roleSkillParams[0] seconds fills a progress bar. At zero it switches to cast for
 * roleSkillParams[1] seconds, darkening the background, playing sounds and an effect, and bubbling
 * obstacles inside a fixed area every frame. SkillOVer returns to wait and undoes the cast's side
 * effects, and UnUse, BanSkill and Die call it first when a cast is active. The progress bar is
 * created in _Init, destroyed in UnUse or OnDestroy, and follows the character while visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class Character_ShiukaMinamoto : GameCharacter
{
    [Header("[静香专属]")]
    public Effect shiukaCastSkillEffect;
    public Effect shikaDoubleJumpEffect;

    /// <summary>
    /// Starts as wait, the enum's first value, so a fresh character begins in cool-down.
    /// </summary>
    private SkillState nowSkillState;
    private float skillTimer;
    private float skillCoolTime;
    private float skillDuration;
    private Effect shiukaCastSkillEffectObject;
    private PguiSkillProgressBar progressObject;

    protected override void _Init()
    {
        base._Init();
        GameData gameData = GameData.GetInstance();
        float[] rst = gameData.roleDatas[gameData.currectUsedRoleSuffix].roleSkillParams;
        skillCoolTime = rst[0];
        skillDuration = rst[1];
        // The first cast comes one full cool-down after init.
        skillTimer = skillCoolTime;

        // Parented to the GUI panel rather than the character, so it is destroyed explicitly and
        // moved to follow the character each frame.
        progressObject = Instantiate(gameMain.skillProgressPrefab) as PguiSkillProgressBar;
        progressObject.Init(gameData.GetCurrentRoleID(), gameMain.guiPanel.cachedTransform);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (progressObject != null)
        {
            Destroy(progressObject.gameObject);
        }
    }

    public override void UnUse()
    {
        if (nowSkillState == SkillState.cast)
        {
            SkillOVer();
        }
        base.UnUse();
        if (progressObject != null)
        {
            Destroy(progressObject.gameObject);
            progressObject = null;
        }
    }

    protected override void _Update(float delta)
    {
        base._Update(delta);
        // While skills are banned or the character is dead, the timer stays frozen in its current
        // state.
        if (!IsBanSkilling() && !isDead)
        {
            switch (nowSkillState)
            {
                case SkillState.wait:
                    skillTimer -= delta;
                    // Fills from 0 to 1; with a 10 second cool time and 4 seconds left it shows
                    // 0.6.
                    progressObject.SetVaule(1- skillTimer / skillCoolTime);
                    if (skillTimer <= 0)
                    {
                        nowSkillState = SkillState.cast;
                        skillTimer = skillDuration;
                        MGameMain.GetInstance().BackgroundDark(0.5f, 0.5f);
                        GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowSkillName(2);
                        AudioManager.Instance().Play(AudioIDManager.Single.shiukaSkillCastAudio);
                        AudioManager.Instance().PlayLoop(AudioIDManager.Single.shiukaSkillingAudio, true);
                        if (shiukaCastSkillEffect != null)
                        {
                            shiukaCastSkillEffectObject = (Effect)ObjectFactory.CreateObject(shiukaCastSkillEffect, gameMain.effectLayer);
                            shiukaCastSkillEffectObject.CacheTranform.localPosition = Vector3.zero;
                            shiukaCastSkillEffectObject.StartEffect();
                        }
                    }
                    break;
                case SkillState.cast:
                    skillTimer -= delta;
                    // Drains from 1 to 0 across the cast.
                    progressObject.SetVaule(skillTimer / skillDuration);
                    if (skillTimer <= 0)
                    {
                        // The bubble sweep below still runs this frame after the cast ends.
                        SkillOVer();
                    }
                    List<ObstacleBase> sceneObstacleList = gameFlow.GetOnSceneObstacleList();
                    // Iterating backwards keeps the remaining indices valid if the list shrinks
                    // during the loop.
                    for (int i = sceneObstacleList.Count - 1; i >= 0; i--)
                    {
                        ObstacleBase obstacle = sceneObstacleList[i];
                        Vector2 startPos = obstacle.CacheTranform.localPosition;
                        // Skips obstacles already bubbled; the rest are hit when x lies between
                        // -size.x and 800 and y lies between -size.y and 640 + size.y.
                        if(!obstacle.IsBubble() && startPos.x > -obstacle.size.x && startPos.x < 800 && 
                            startPos.y > -obstacle.size.y && startPos.y < 640 + obstacle.size.y)
                        {
                            obstacle.Bubble();
                        }
                    }
                    break;
            }
        }
        if (progressObject && progressObject.GetVisble())
        {
            progressObject.SetPosition(CacheTransform.localPosition, CacheTransform.localScale.y);
        }
    }

    private void SkillOVer()
    {
        nowSkillState = SkillState.wait;
        skillTimer = skillCoolTime;
        MGameMain.GetInstance().CancelBackgroundDrark(0.5f);
        AudioManager.Instance().StopLoop(AudioIDManager.Single.shiukaSkillingAudio);
        if (shiukaCastSkillEffectObject != null)
        {
            shiukaCastSkillEffectObject.OverEffect();
            shiukaCastSkillEffectObject = null;
        }
    }

    public override void BanSkill()
    {
        // Ends an active cast before the ban, so the dark background, loop sound and effect don't
        // linger.
        if (nowSkillState == SkillState.cast)
        {
            SkillOVer();
        }
        base.BanSkill();
    }

    public override void _Jump()
    {
        base._Jump();
        // The extra effect plays only when nowJumpNumber exceeds 1, attached under the character's
        // transform.
        if(nowJumpNumber > 1)
        {
            Effect effectObject = (Effect)ObjectFactory.CreateObject(shikaDoubleJumpEffect, myTransform);
            effectObject.CacheTranform.localPosition = Vector3.zero;
            effectObject.CacheTranform.localScale = Vector3.one;
            effectObject.StartEffect();
        }
    }

    public override void Die(bool canReborn, bool haveDieAnima = true)
    {
        // Ends an active cast before the base death handling runs.
        if (nowSkillState == SkillState.cast)
        {
            SkillOVer();
        }
        base.Die(canReborn, haveDieAnima);
    }

    enum SkillState { wait, cast }

    public override void SetSkillSlideVisble(bool visble)
    {
        if (progressObject)
        {
            progressObject.SetVisble(visble);
        }
    }

    public override void HideOnStageClear()
    {
        base.HideOnStageClear();
        SetSkillSlideVisble(false);
    }
}
