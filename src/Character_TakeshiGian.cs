/*
 * Runs this character's recurring skill from _Update as a four-state cycle. After a cool-down of
 * roleSkillParams[0] seconds, and only while running or sliding, it locks operation and gravity,
 * moves to the role start position, adds powers and a magnet, and damages obstacles in a fixed
 * area. It then launches upward (jump) toward skillJumpHeigh and falls (drop) until it lands 130
 * above the start height. There the cast phase lasts roleSkillParams[1] seconds and damages
 * obstacles inside a fixed area each frame. SkillOver undoes every launch change, ends the effects
 * and adds a floor repair buff; UnUse, BanSkill and Die call it first when a cast is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class Character_TakeshiGian : GameCharacter
{
    [Header("[胖虎专属]")]
    public XSpriteActionInfo skillInfo;
    public Effect haloEffect;
    public Effect skillEffect;
    public Effect arenaEffect;
    public Effect arenaDisappearEffect;
    public Vector2 skillEffectPosition;
    [PowerMask]
    public int skillPowers;

    private SkillState nowSkillState;
    /// <summary>
    /// Magnet strength added under the instance ID at launch and removed in SkillOver.
    /// </summary>
    public int addMagnetic = 500;
    //技能中的上跳最高值
    public int skillJumpHeigh = 500;
    private float skillTimer;
    private float skillCoolTime;
    private float skillDuration;
    /// <summary>
    /// Vertical speed for the jump and drop phases; positive is upward.
    /// </summary>
    private float nowUpSpeedForSkill;
    /// <summary>
    /// Copied from gameMain.RoleGravity at launch; the jump phase only ends if this is negative,
    /// since it is the only thing that lowers the speed.
    /// </summary>
    private float gravityForSkill;
    private Effect haloEffectObject;
    private Effect skillEffectObject;
    private Effect arenaEffectObject;
    private PguiSkillProgressBar progressObject;

    protected override void _Init()
    {
        base._Init();
        GameData gameData = GameData.GetInstance();
        float[] rst = gameData.roleDatas[gameData.currectUsedRoleSuffix].roleSkillParams;
        skillCoolTime = rst[0];
        skillDuration = rst[1];
        skillTimer = skillCoolTime;
        // Guarded so running _Init again keeps the existing bar instead of creating another.
        if (progressObject == null)
        {
            progressObject = Instantiate(gameMain.skillProgressPrefab) as PguiSkillProgressBar;
            progressObject.Init(gameData.GetCurrentRoleID(), gameMain.guiPanel.cachedTransform);
        }
    }


    public override void UnUse()
    {
        if (nowSkillState == SkillState.cast)
        {
            SkillOver();
        }
        base.UnUse();
        if (progressObject != null)
        {
            Destroy(progressObject.gameObject);
            progressObject = null;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (progressObject != null)
        {
            Destroy(progressObject.gameObject);
            progressObject = null;
        }
    }

    protected override void _Update(float delta)
    {
        base._Update(delta);
        if (!IsBanSkilling() && !isDead)
        {
            switch (nowSkillState)
            {
                case SkillState.wait:
                    skillTimer -= delta;
                    progressObject.SetVaule(1 - skillTimer / skillCoolTime);
                    if (skillTimer <= 0)
                    {
                        // If the character is not running or sliding, the timer stays at or below
                        // zero and the launch is retried every frame until it is.
                        if (characterState == CharacherStates.running || characterState == CharacherStates.sliding)
                        {
                            characterState = CharacherStates.special;
                            skillTimer = skillDuration;
                            ClearGravity();
                            BanOperate();
                            // Snaps to the start position first, so the launch height below is
                            // measured from there.
                            myTransform.localPosition = gameMain.roleBebinPosition;

                            banScud = true;
                            ChangXSpriteAction(doubleJumpInfo);
                            AddPowers(skillPowers);
                            Magnet.AddMagnet(GetInstanceID(), addMagnetic);
                            //清除敌人
                            List<ObstacleBase> obstacleList = gameFlow.GetOnSceneObstacleList();
                            // The launch sweep damages obstacles with x between -size.x and 1136,
                            // a wider right bound than the 800 used during cast; iterating
                            // backwards keeps indices valid if the list shrinks.
                            for (int i = obstacleList.Count - 1; i >= 0; i--)
                            {
                                ObstacleBase obstacle = obstacleList[i];
                                Vector2 startPos = obstacle.CacheTranform.localPosition;
                                if (startPos.x > -obstacle.size.x && startPos.x < 1136 && startPos.y > -obstacle.size.y && startPos.y < 640 + obstacle.size.y)
                                {
                                    obstacle.Damage();
                                }
                            }
                            gravityForSkill = gameMain.RoleGravity;
                            // Example: gravity -2000 and a start 100 below skillJumpHeigh give
                            // sqrt(2 × 2000 × 100) ≈ 632.5 upward, which stops rising exactly at
                            // skillJumpHeigh.
                            if (CacheTransform.localPosition.y < skillJumpHeigh)
                            {
                                nowSkillState = SkillState.jump;
                                //由高度计算初速度：v = sqrt |2 * (-g) * △h|
                                nowUpSpeedForSkill = Mathf.Sqrt(Mathf.Abs(2 * gravityForSkill * (skillJumpHeigh - CacheTransform.localPosition.y)));
                            }
                            else
                            {
                                // Already at or above the target height, so the character falls
                                // from rest.
                                nowSkillState = SkillState.drop;
                                nowUpSpeedForSkill = 0;
                            }

                            arenaEffectObject = (Effect)ObjectFactory.CreateObject(arenaEffect, gameMain.effectLayer);
                            arenaEffectObject.CacheTranform.localPosition = gameMain.roleBebinPosition;
                            arenaEffectObject.CacheTranform.localScale = Vector3.one;
                            arenaEffectObject.StartEffect();

                            skillEffectObject = (Effect)ObjectFactory.CreateObject(skillEffect, gameMain.effectLayer);
                            skillEffectObject.CacheTranform.localPosition = gameMain.roleBebinPosition + skillEffectPosition;
                            skillEffectObject.CacheTranform.localScale = Vector3.one;
                            skillEffectObject.StartEffect();
                            AudioManager.Instance().Play(AudioIDManager.Single.takeshiSkillCastAudio);
                        }
                    }
                    break;
                case SkillState.jump:
                    {
                        // In fixedDistance mode the step is this frame's distance from gameFlow
                        // instead of seconds, so the arc is measured in ground covered. Otherwise
                        // it uses Time.deltaTime rather than the delta argument.
                        float _delta = gameMain.jumpType == MGameMain.JumpType.fixedDistance ? gameFlow.GetFrameDistance() : Time.deltaTime;
                        // Constant-acceleration step s = v·t + g·t²/2, after which v grows by g·t.
                        float realMoveDistance = nowUpSpeedForSkill * _delta + 0.5f * gravityForSkill * _delta * _delta;
                        CacheTransform.localPosition += new Vector3(0, realMoveDistance);
                        nowUpSpeedForSkill += gravityForSkill * _delta;

                        //上跳修正
                        if (nowUpSpeedForSkill <= 0)
                        {
                            // Apex reached; drop continues the same integration from zero speed
                            // downward.
                            nowSkillState = SkillState.drop;
                        }
                    }
                    break;
                case SkillState.drop:
                    {
                        float _delta = gameMain.jumpType == MGameMain.JumpType.fixedDistance ? gameFlow.GetFrameDistance() : Time.deltaTime;
                        float realMoveDistance = nowUpSpeedForSkill * _delta + 0.5f * gravityForSkill * _delta * _delta;
                        CacheTransform.localPosition += new Vector3(0, realMoveDistance);
                        nowUpSpeedForSkill += gravityForSkill * _delta;
                        // Lands at 130 above roleBebinPosition.y, clamped so a step that
                        // overshoots doesn't leave the character below it; landing starts the
                        // timed cast.
                        if (myTransform.localPosition.y <= gameMain.roleBebinPosition.y + 130)
                        {
                            myTransform.localPosition = new Vector3(myTransform.localPosition.x, gameMain.roleBebinPosition.y + 130, myTransform.localPosition.z);
                            ChangXSpriteAction(skillInfo);
                            nowSkillState = SkillState.cast;
                            AudioManager.Instance().PlayLoop(AudioIDManager.Single.takeshiSkillingAudio, true);
                            if (GameData.GetInstance().effectOn)
                            {
                                // Created only when effects are enabled, which is why SkillOver
                                // checks it for null.
                                haloEffectObject = (Effect)ObjectFactory.CreateObject(haloEffect, gameMain.effectLayer);
                                haloEffectObject.CacheTranform.localPosition = gameMain.roleBebinPosition;
                                haloEffectObject.CacheTranform.localScale = Vector3.one;
                                haloEffectObject.StartEffect();
                            }
                            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowSkillName(3);
                        }
                    }
                    break;
                case SkillState.cast:
                    // The cast timer counts only from landing, since jump and drop don't touch it.
                    skillTimer -= delta;
                    progressObject.SetVaule(skillTimer / skillDuration);
                    if (skillTimer <= 0)
                    {
                        // The damage sweep still runs this frame after the skill ends.
                        SkillOver();
                    }
                    //删除视野中出现的敌人
                    List<ObstacleBase> sceneObstacleList = gameFlow.GetOnSceneObstacleList();
                    for (int i = sceneObstacleList.Count - 1; i >= 0; i--)
                    {
                        ObstacleBase obstacle = sceneObstacleList[i];
                        Vector2 startPos = obstacle.CacheTranform.localPosition;
                        if (startPos.x > -obstacle.size.x && startPos.x < 800 && startPos.y > -obstacle.size.y && startPos.y < 640 + obstacle.size.y)
                        {
                            obstacle.Damage();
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

    protected override void OnCallBack_xSpritePlayOver()
    {
        base.OnCallBack_xSpritePlayOver();
        // While the launch shows doubleJumpInfo, setting it again when it finishes keeps that pose
        // through jump and drop; once cast switches to skillInfo this no longer applies.
        if (characterState == CharacherStates.special && xSprite.Action == doubleJumpInfo.actionID)
        {
            ChangXSpriteAction(doubleJumpInfo);
        }
    }

    private void SkillOver()
    {
        // Each step reverses one change made at launch: state, operation ban, gravity, animation,
        // powers, magnet, loop sound and effects.
        nowSkillState = SkillState.wait;
        skillTimer = skillCoolTime;
        characterState = CharacherStates.running;
        banScud = false;
        RegainGravity();
        CanclBanOperate();
        RegainRunAnimation();
        RemovePowers(skillPowers);
        Magnet.RemoveMagnet(GetInstanceID());
        AudioManager.Instance().StopLoop(AudioIDManager.Single.takeshiSkillingAudio);
        if (haloEffectObject != null)
        {
            haloEffectObject.OverEffect();
            haloEffectObject = null;
        }
        if (skillEffectObject != null)
        {
            skillEffectObject.OverEffect();
            skillEffectObject = null;
        }
        if (arenaEffectObject != null)
        {
            // The arena leaves a disappear effect 65 above its position before it ends.
            Effect effectObject = (Effect)ObjectFactory.CreateObject(arenaDisappearEffect, gameMain.effectLayer);
            effectObject.CacheTranform.localPosition = arenaEffectObject.CacheTranform.localPosition + new Vector3(0, 65);
            effectObject.CacheTranform.localScale = Vector3.one;
            effectObject.StartEffect();
            arenaEffectObject.OverEffect();
            arenaEffectObject = null;
        }
        AddRepairFloorBuff();
    }

    //如果正在释放技能则要结束技能释放
    public override void BanSkill()
    {
        if (nowSkillState == SkillState.cast)
        {
            SkillOver();
        }
        base.BanSkill();
    }

    public override void Die(bool canReborn, bool haveDieAnima = true)
    {
        if (nowSkillState == SkillState.cast)
        {
            SkillOver();
        }
        base.Die(canReborn, haveDieAnima);
    }

    /// <summary>
    /// wait → jump or drop → cast → wait; the launch goes straight to drop when already at
    /// skillJumpHeigh or higher.
    /// </summary>
    enum SkillState { wait, jump, drop, cast }

    public override void SetSkillSlideVisble(bool visble)
    {
        if (progressObject != null)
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
