/*
 * Runs the sky-flight phase of the game flow. Init loads the sky tables on first use and builds
 * the emitters, which share one effect emitter and one item creator. Enter continues floor
 * generation from the ground and bans input. StateUpdate then steps a per-frame state machine:
 * Ready (take-off and white fade), Flying (battery drain, movement, emitters and hit checks),
 * LowAltitude (the descent or the boss hold) and Exiting, which hands over to boss mode. Boss code
 * steers the phases through public hooks such as BossEscape, PursuitBoss and Dash. Exit clears the
 * scene and undoes Enter's input ban and event subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class FlowSkyState : FlowState {

    /// <summary>
    /// Top-level phase; stateStep numbers the sub-steps inside Ready and LowAltitude and is reset
    /// to 0 whenever LowAltitude is entered.
    /// </summary>
    private enum SkyState{
        Ready = 0,
        Flying,
        LowAltitude,
        Exiting,
    }

    private MGameMain gameMain;
    private GameData gameData;
    private FlowSkyState.SkyState nowState;
    /// <summary>
    /// In this class it only scales the background scroll rate; Init takes it from the stage's
    /// scroll_spd and Dash swaps it for the length of a dash.
    /// </summary>
    public float skySpeed;

    public SkyBoss boss;
    public GameObject enemy_hp_bar_perfab;

    private int comboNum;
    private int stateStep;
    private float timer;
    private float skyFlyBatteryMax = 110f;
    /// <summary>
    /// Remaining flight energy in seconds: it starts full at skyFlyBatteryMax and drops by
    /// Time.deltaTime each frame while attenuation is set.
    /// </summary>
    private float skyFlyBattery;
    private float batteryConsumeSpeed = 1f;
    /// <summary>
    /// Timer for the fade steps: it rises during the take-off and the descent, is reset to 1 or 2.5
    /// at the turn, and then counts back down.
    /// </summary>
    private float whiteValue;
    private float skyFlyedDistance;
    /// <summary>
    /// Gates battery drain; the take-off, EndDash and PursuitBoss set it, while Dash and
    /// DisStageBoss clear it.
    /// </summary>
    private bool attenuation;

    private StageBackgroundLayer bgLayerPerfab;
    private StageBackgroundLayer bgLayer;

    private Effect winglineEffect;

    private ButtleEmitter buttle_emt;
    private SkyEnemyButtleCreator enemy_buttle_emt;
    private EnemyEmitter enemy_emt;
    private ItemEmitter item_emt;
    private SkyItemCreator item_creator;
    private TemporaryEmitter temporary_emt;
    private EffectEmitter effect_emt;

    private DashEmitter dash_emt;
    [HideInInspector]
    public int dash_phase;

    [HideInInspector]
    public bool pasue;

    /// <summary>
    /// Last touch y in screen pixels, so each Moved phase applies only the drag made since the
    /// previous frame.
    /// </summary>
    private float touch_dsy;

    private float into_fly_step;

    private float fire_interval;
    /// <summary>
    /// Countdown in seconds, set to 3 when the battery empties in flight or when the descent
    /// starts; what happens when it expires depends on the phase.
    /// </summary>
    private float back_count;
    /// <summary>
    /// Extra vertical shift during the descent: it is set to 90 and falls by 15 per second once the
    /// battery is empty.
    /// </summary>
    private float low_altitude;
    /// <summary>
    /// World x the player reached at the end of the take-off tween; onChangeRole puts a new role
    /// back there.
    /// </summary>
    private float role_in_screen_x;

    // 分拣主角的移动
    private Vector3 fly_to_position;

    public FlowSkyState(MGameFlow flow, GameFlowState phase) : base(flow, phase) {}

    /// <summary>
    /// Builds all emitters and wires them together before the flow enters; onComplete is called
    /// at the end, after the sky tables are loaded on the first Init.
    /// </summary>
    public override void Init(System.Action onComplete) {
        gameMain = MGameMain.GetInstance();
        gameData = GameData.GetInstance();

        // On the first run the three sky tables load one after another through chained coroutines,
        // and Init then calls itself again. That second pass finds stage_cfg set and does the real
        // setup, so onComplete fires only after loading.
        if (SkyStageData.Single.stage_cfg == null) {
            gameMain.StartCoroutine(SkyModeConfig.Single.Load(() => gameMain.StartCoroutine(SkyStageData.Single.Load(() => gameMain.StartCoroutine(SkyBossData.Single.Load(() => Init(onComplete)))))));
            return;
        }

        stateStep = 0;
        timer = 0;
        comboNum = 0;
        whiteValue = 0;
        skyFlyedDistance = 0;
        into_fly_step = 5f;

        SkyStageData.Single.current_stage_index = gameMain.currentStageOrder;
        skySpeed = SkyStageData.Single.stage_cfg[SkyStageData.Single.current_stage_index].scroll_spd;

        // The battery capacity is read from copter_energy, indexed by the copter item level, so
        // that level must be a valid index into the table.
        skyFlyBattery = skyFlyBatteryMax = SkyModeConfig.Single.copter_energy[(int)SourcesManager.Instance.GetStageItemLevel((int)SourcesManager_Stage_Data_Id.copt)];

        // The enemy bullet creator, enemy emitter and bullet emitter share this one effect
        // emitter; the enemy, item and dash emitters share one item creator; the enemy and item
        // emitters also share one temporary emitter.
        effect_emt = new EffectEmitter();

        item_creator = new SkyItemCreator(this);

        buttle_emt = new ButtleEmitter(effect_emt);

        enemy_buttle_emt = new SkyEnemyButtleCreator(this, effect_emt);

        temporary_emt = new TemporaryEmitter();

        enemy_emt = new EnemyEmitter(this, effect_emt);
        enemy_emt.setEnemyButtleCreator(enemy_buttle_emt);
        enemy_emt.setItemCreator(item_creator);
        enemy_emt.setTemporaryEmitter(temporary_emt);

        item_emt = new ItemEmitter();
        item_emt.setItemCreator(item_creator);
        item_emt.setTemporaryEmitter(temporary_emt);

        dash_emt = new DashEmitter(item_creator);

        enemy_hp_bar_perfab = (GameObject)Resources.Load(SkyConfig.Instance.enemy_hp_bar_perfab);

        bgLayerPerfab = Resources.Load<StageBackgroundLayer>(SkyConfig.Instance.bg_source_name_dir + ((gameMain.currentStage.backgroudOrder) + 1).ToString());

        bgLayer = (StageBackgroundLayer)GameObject.Instantiate(bgLayerPerfab);
        GameObject.Destroy(bgLayer.gameObject);

        // Creates effects 6 to 9 in the effect layer and ends each one at once; the same indices
        // are spawned later for the cloud transitions.
        for (int i=6; i<10; i++) {
            Effect ef = (Effect) ObjectFactory.CreateObject(effect_emt.GetPerfab(i), gameMain.effectLayer);
            ef.OverEffect();
        }

        if (onComplete != null) {
            onComplete();
        }
    }

    public override void Enter() {
        // On this platform the sky phase is skipped and the flow goes straight to boss mode.
        if (Config.Instance.run_on_oge_tv) {
            stateStep = 10;
            gameFlow.SwitchState(GameFlowState.bossMode);
            return;
        }

        // Floor generation continues from the rightmost regular floor that has a nonzero theme and
        // an x above 0.
        landStep = 0;
        float x = 0;
        List<Floor> floors = gameFlow.GetOnSceneFloorList();
        int theChoose = -1;
        for (int i=floors.Count-1; i>=0; i--) {
            if (floors[i].FloorType == FloorType.Floor && floors[i].themeID!=0) {
                if (floors[i].GetPosition().x > x) {
                    x = floors[i].GetPosition().x;
                    theChoose = i;
                }
            }
        }

        // rundedDistance is set so the next generated floor starts where this floor ends. For
        // example, x 800 and width 200 give rundedDistance -1000 and nextFloorDistance 0, and
        // makefloor places the first new floor at 0 - (-1000) = 1000. With no such floor, both
        // counters keep their old values.
        if (theChoose != -1) {
            rundedDistance = -(x + floors[theChoose].width);
            nextFloorDistance = 0;

            floorTheme = floors[theChoose].themeID;
        }

        // Input stays banned through the take-off and is released when Ready step 2 switches to
        // Flying; Exit also lifts it.
        gameMain.Player.BanOperate();

        // Paired with the unsubscribe in Exit.
        GameEventCanter.GetInstance().Event_Player_RoleChanged += onChangeRole;
    }

    public override void Exit() {
        // Resetting to Ready lets the next Enter start again from the take-off.
        nowState = SkyState.Ready;

        gameMain.currentPet.ExitSkyMode();

        gameFlow.RemoveAllElementOnMoveList();
        gameFlow.FormatElement();

        if (boss != null) {
            boss.removeFromStage();
            boss = null;
        }

        List<ObstacleBase> obstacleList = gameFlow.GetOnSceneObstacleList();

        // The loop ends only if each DeteleObject call takes the obstacle out of this list,
        // because it always deletes entry 0.
        while (obstacleList.Count > 0) {
            ObjectFactory.DeteleObject(obstacleList[0]);
        }

        gameMain.gameState = MGameState.normal;

        GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowBattery(false);
		GameEventCanter.GetInstance().TriggerEvent_Mgame_GUI_ControlButtonVisble(SourcesManager.Instance.IsVisiButton());
        GameEventCanter.GetInstance().TriggerEvent_MGame_Gui_TouchBarVisble(false);

        GameEventCanter.GetInstance().Event_Player_RoleChanged -= onChangeRole;

        gameMain.Player.CanclBanOperate();
    }
    public override void StateUpdate() {
        pasue = gameMain.Player.IsDead;
        // Nothing advances while the time scale is zero or the player is dead.
        if (Time.timeScale == 0 || gameMain.Player.IsDead)
            return;

        switch (nowState) {
            case SkyState.Ready: {
                switch (stateStep) {
                    // Step 0 is the take-off. The ground keeps scrolling and floors keep being
                    // generated while landStep moves from 0 (start the animations) to 1 (wait for
                    // the callbacks) to 2 (white fade).
                    case 0: {

                        float step = gameFlow.GetFrameDistance();
                        rundedDistance += step;
                        // Keeps floors generated at least 1500 units ahead of the distance run.
                        if (rundedDistance + 1500 >= nextFloorDistance) {
                            makefloor();
                        }

                        switch (landStep) {
                            case 0:
                                landStep = 1;

                                // The callbacks chain in order: doctor animation, then copter
                                // animation, then a curved tween to up_sky_action_pos. landStep
                                // becomes 2 when the copter animation ends, before the tween
                                // finishes.
                                gameFlow.DoctorBeginEnterSky(() => {
                                    gameMain.Player.PlayPutonCopterAnima(() => {
                                        GameCharacter player = gameMain.Player;
                                        landStep = 2;
                                        player.FlyWait();
                                        if(player.IsLanding){
                                            GameEventCanter.GetInstance().TriggerEvent_Player_Land(false);
                                        }
                                        effect_emt.Bron(6, Vector2.zero, SkyModeConfig.Single.cloud_frame_speed, MGameMain.GetInstance().elementContainer.parent);
                                        effect_emt.Bron(7, Vector2.zero, SkyModeConfig.Single.cloud_frame_speed, MGameMain.GetInstance().elementContainer.parent);
                                        player.PlayEnterSkyAnimaion();
                                        gameMain.currentPet.EnterAttackMode();
                                        gameMain.RoleLayerOutElementContainer(true);
                                        PlugVector3Path ppath = new PlugVector3Path(SkyModeConfig.Single.up_sky_action_pos, PathType.Curved);
                                        HOTween.To(player.CacheTransform, SkyModeConfig.Single.up_sky_use_time, new TweenParms().
                                                   Prop("localPosition", ppath).OnComplete(()=>{
                                            // At the end of the tween, the screen x is recorded
                                            // for onChangeRole, and the current spot becomes the
                                            // flight target, so movingUpdate does not pull the
                                            // player elsewhere.
                                            gameMain.RoleLayerOutElementContainer(false);
                                            role_in_screen_x = player.CacheTransform.position.x;
                                            fly_to_position = player.CacheTransform.localPosition;
                                        }));
                                    });
                                });
                                break;

                            case 2:
                                    // whiteValue counts seconds here. For example, with
                                    // up_sky_use_time 2 the switch comes after 1.5 s, while the
                                    // elements rise by up to about 180 units.
                                    whiteValue += Time.deltaTime;
                                    if (whiteValue > SkyModeConfig.Single.up_sky_use_time * 0.75f) {
                                        // Reset to 1 so that Ready step 2 fades back out over one
                                        // second.
                                        whiteValue = 1;
                                        stateStep++;
                                        timer = 0;
                                        attenuation = true;

                                        // The ground scene is cleared and replaced by a fresh sky
                                        // background, scaled by cameraScale / gameScale.
                                        gameFlow.ResetLayerHeight();
                                        gameFlow.RemoveAllElementOnMoveList();
                                        gameMain.HideCurrectBackground(true);

                                        gameMain.currentPet.EnterSkyMode();
                                        gameMain.OpenDefoliationEffect(false);

                                        bgLayer = (StageBackgroundLayer)GameObject.Instantiate(bgLayerPerfab);
                                        bgLayer.transform.parent = gameMain.elementContainer.parent;
                                        float scal = gameMain.cameraScale / gameMain.gameScale;
                                        bgLayer.transform.localScale = new Vector3(scal, scal, scal);
                                        bgLayer.ShowAndInit();
                                        gameMain.Player.ChangFlyAction();
                                        gameMain.Player.ClearAllBuff();

                                        GameEventCanter.GetInstance().TriggerEvent_MGame_BatteryChang(skyFlyBattery, skyFlyBatteryMax);
                                        GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowBattery(true);
                                		// ctrlType 0 shows the control buttons and 1 the touch
                                		// bar; any other value shows neither, and 2 enables
                                		// dragging in playerCtrl.
                                		GameEventCanter.GetInstance().TriggerEvent_Mgame_GUI_ControlButtonVisble(SkyModeConfig.Single.ctrlType == 0);
                                        GameEventCanter.GetInstance().TriggerEvent_MGame_Gui_TouchBarVisble(SkyModeConfig.Single.ctrlType == 1);

                                        GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowStageName(MGameMain.MissionType.fly, (gameMain.currentStageOrder + 1).ToString(), (gameMain.currentStageStepID + 1).ToString());

                                    } else {
                                        gameMain.SetElementVerticalShift(whiteValue * 120f);
                                        break;
                                    }
                                break;
                        }

                        // The ground scroll runs every frame of step 0, whatever landStep is.
                        float dis = gameFlow.PlayerMoveThisFrame();
                        gameFlow.MoveObject(dis);
                        gameFlow.RefreshLayer();

                        break;
                    }

                    // Step 1 waits 0.75 s and then spawns cloud effect 7 once.
                    case 1: {
                            timer += Time.deltaTime;
                            if (timer > 0.75) {
                                stateStep++;
                                effect_emt.Bron(7, Vector2.zero, SkyModeConfig.Single.cloud_frame_speed, MGameMain.GetInstance().elementContainer.parent);
                            }
                            break;
                        }

                    case 2: {
                            // Step 2 fades whiteValue from 1 to 0 while elements move at the
                            // player's speed, and then starts real flight.
                            float dis = gameMain.Player.GetNowSpeed()* Time.deltaTime;
                            whiteValue -= Time.deltaTime;
                            if (whiteValue <= 0) {
                                whiteValue = 0;
                                nowState = SkyState.Flying;
                                gameMain.Player.FlyEnter();
                                gameMain.Player.CanclBanOperate();
                                attenuation = true;

                                initDashPerfab();

                                int sid = SourcesManager.Instance.GetSelectedDoraemon();
                                // The fire delay comes from the selected doraemon's level data;
                                // levels are 1-based, hence the -1.
                                fire_interval = SkyModeConfig.Single.lv_data[sid][SourcesManager.Instance.GetDoraemonLevel((ushort)sid)-1].delay;

                                gameMain.currentPet.OpenUniqueSkillSystem();

                                // Bullets, enemies and items start only now; enemies and items use
                                // the per-stage timing tables.
                                buttle_emt.Fire(fire_interval, fire_interval);
                                enemy_emt.Fire(SkyStageData.Single.enemys_time[SkyStageData.Single.current_stage_index]);
                                item_emt.Fire(SkyStageData.Single.items_time[SkyStageData.Single.current_stage_index]);

                                winglineEffect = effect_emt.Bron(12, new Vector2(568f, 320f));
                            }

                            gameFlow.MoveObject(dis);

                            bgLayer.BGUpdateForCustomSpeed(gameMain.Player.GetNowSpeed());
                            break;
                        }
                }
                break;
            }

            case SkyState.Flying: {

                    // The battery drains one unit per second. For example, with 0.01 left, a 0.016
                    // s frame gives -0.006: the value is clamped to 0, the emitters stop, and
                    // back_count gets 3. NoBattery is then called about 3 s later, once back_count
                    // goes negative.
                    if (attenuation) {
                        float fswas = skyFlyBattery;
                        if (skyFlyBattery > 0) {
                            skyFlyBattery -= Time.deltaTime;
                        } else
                        if (back_count < 0) {
                            NoBattery();
                        } else {
                            back_count -= Time.deltaTime;
                        }

                        if (fswas > 0 && skyFlyBattery < 0) {
                            skyFlyBattery = 0;
                            back_count = 3;

							enemy_emt.Stop();
							buttle_emt.Stop();
							temporary_emt.Stop();

                            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowBattery(false);
                        } else {
                            GameEventCanter.GetInstance().TriggerEvent_MGame_BatteryChang(skyFlyBattery, skyFlyBatteryMax);
                        }
                    }

                    // Movement runs before the emitters and hit checks, so collisions use this
                    // frame's positions.
                    movingUpdate();

                    baseLogicUpdate();

                    playerCtrl();

                    break;
                }

            case SkyState.LowAltitude: {
                    switch(stateStep){
                        // Step 0 spawns cloud effects 8 and 9, step 1 waits 0.75 s, step 2 raises
                        // whiteValue until it passes 0.65 × up_sky_use_time, and step 3 runs the
                        // descent or the boss hold.
                        case 0:
                            effect_emt.Bron(8, Vector2.zero, SkyModeConfig.Single.cloud_frame_speed, MGameMain.GetInstance().elementContainer.parent);
                            effect_emt.Bron(9, Vector2.zero, SkyModeConfig.Single.cloud_frame_speed, MGameMain.GetInstance().elementContainer.parent);
                            stateStep++;
                            timer = 0;
                            break;

                        case 1:
                            timer += Time.deltaTime;
                            if(timer > 0.75f){
                                stateStep++;
                            }
                            break;

                        case 2:
                            whiteValue += Time.deltaTime;
                            if (whiteValue > SkyModeConfig.Single.up_sky_use_time * 0.65f) {
                                whiteValue = 2.5f;//让下降时间增长一些
                                stateStep++;

                                // The descent starts 90 units up with a 3 s countdown; setting
                                // nextFloorDistance to rundedDistance makes the next floor appear
                                // at the current spot.
                                low_altitude = 90f;
                                back_count = 3;
                                nextFloorDistance = rundedDistance;

                                ChangeBackground();
                                gameMain.SetElementVerticalShift(low_altitude);
                                gameMain.OpenDefoliationEffect(true);
                                winglineEffect.OverEffect();

                            }
                            
                            break;

                        case 3:

                            // While the boss is alive, the player is held. back_count shrinks the
                            // shift from 90 to 0 over 3 s, the pickoff animation starts when
                            // whiteValue passes 0 (about 2.5 s), and the flow exits when
                            // back_count goes negative.
                            if (boss != null && boss.getBossHP() > 0) {

                                gameMain.Player.BanOperate();

                                float last_left = whiteValue;
                                if (whiteValue > 0) {
                                    whiteValue -= Time.deltaTime;
                                }

                                if (back_count > 0) {
                                    back_count -= Time.deltaTime;
                                    if (back_count < 0) {
                                        nowState = SkyState.Exiting;
                                    }
                                }

                                float boss_b_y = 100f;
                                float shift = back_count * 30f;
                                gameMain.SetElementVerticalShift(shift);
                                // Keeps shift plus player y at 100 or more; for example, shift 60
                                // with y 20 moves the player to y 40.
                                if ((shift + gameMain.Player.CacheTransform.localPosition.y) < boss_b_y) {
                                    gameMain.Player.CacheTransform.localPosition = new Vector3(gameMain.Player.CacheTransform.localPosition.x, boss_b_y - shift, 0);
                                }
                                if (last_left > 0 && whiteValue < 0) {
                                    //离开Boss场景之前开始播放动作
                                    gameMain.Player.PlayPickoffAnimation(()=>{
                                        gameMain.Player.FlyExit();
                                    });
                                    gameMain.currentPet.ExitAttackMode();

                                    buttle_emt.Stop();
                                }

                            } else {
                                // Without a live boss, the 3 s countdown first runs down to
                                // exactly 0. Only then does the remaining battery drain, if
                                // attenuation is set: nothing is left after NoBattery, while
                                // BossEscape adds 5.
                                if (back_count > 0) {
                                    back_count -= Time.deltaTime;
                                    if (back_count < 0) {
                                        back_count = 0;
                                    }
                                } else if (back_count == 0 && attenuation) {
                                    float fswas = skyFlyBattery;
                                    if (skyFlyBattery > 0) {
                                        skyFlyBattery -= Time.deltaTime;
                                    }

                                    if (fswas > 0 && skyFlyBattery < 0) {
                                        skyFlyBattery = 0;
                                        fswas = 0;
                                        buttle_emt.Stop();

                                        gameMain.Player.BanOperate();
                                    } else {
                                        GameEventCanter.GetInstance().TriggerEvent_MGame_BatteryChang(skyFlyBattery, skyFlyBatteryMax);
                                    }
                                }

                                float boss_b_y = 100f;
                                float shift = back_count * 30f + low_altitude;
                                gameMain.SetElementVerticalShift(shift);

                                float low_was = low_altitude;
                                // Once the battery is empty, the extra height falls by 15 per
                                // second, so 90 takes 6 s, and the player is kept where shift plus
                                // y is at least 100.
                                if (skyFlyBattery == 0) {
                                    low_altitude -= Time.deltaTime * 15f;
                                    if (low_altitude < 0) {
                                        low_altitude = 0;
                                    }

                                    if ((shift + gameMain.Player.CacheTransform.localPosition.y) < boss_b_y) {
                                        gameMain.Player.CacheTransform.localPosition = new Vector3(gameMain.Player.CacheTransform.localPosition.x, boss_b_y - shift, 0);
                                    }
                                }
                                // Fires once, when low_altitude reaches 0; Exiting is set only
                                // when the pickoff animation calls back.
                                if (low_was > 0 && low_altitude <= 0) {
                                    //离开Boss场景之前开始播放动作
                                    gameMain.Player.PlayPickoffAnimation(()=>{
                                        gameMain.Player.FlyExit();
                                        nowState = SkyState.Exiting;
                                    });
                                    gameMain.currentPet.ExitAttackMode();
                                    gameMain.RoleLayerOutElementContainer(false);
                                }
                            }

                            // distanceTheFrameForNotBossMode is written by movingUpdate, which
                            // runs after this, so the floors advance by the previous frame's
                            // distance.
                            rundedDistance += gameFlow.distanceTheFrameForNotBossMode;
                            if (rundedDistance + 1500 >= nextFloorDistance) {
                                makefloor();
                            }
                            gameFlow.RefreshMapData(false);
                            gameFlow.RefreshLayer();
                            break;
                    }

                    // Every LowAltitude step keeps moving, updating emitters and reading input as
                    // in flight.
                    movingUpdate();

                    baseLogicUpdate();

                    playerCtrl();

                    break;
                }

            case SkyState.Exiting: {
                    // Exiting lasts one frame and hands the flow to boss mode.
                    gameFlow.SwitchState(GameFlowState.bossMode);
                    break;
                }
        }
    }

    /// <summary>
    /// Only ctrlType 2 is handled here: the first touch drags the flight target up and down.
    /// </summary>
    void playerCtrl(){
        if (gameMain.Player.IsDead || gameMain.Player.IsBanOperating()) {
            return;
        }

        if (SkyModeConfig.Single.ctrlType == 2) {
            // sky_screen holds the upper bound in x and the lower bound in y.
            float max_height = SkyModeConfig.Single.sky_screen.x;
            float min_hieght = SkyModeConfig.Single.sky_screen.y;

            if (Input.touchCount < 1) {
                return;
            }

            Touch t = Input.GetTouch(0);

            switch (t.phase) {
                case TouchPhase.Began:
                    touch_dsy = t.position.y;
                    break;

                case TouchPhase.Moved:
                    // The drag since the last frame is scaled by touch_move_pixel and clipped so
                    // the target stays within the bounds; for example, a scale of 0.5 and a
                    // 40-pixel drag move the target 20 units.
                    float t_shift = (t.position.y - touch_dsy) * SkyModeConfig.Single.touch_move_pixel;

                    if (gameMain.Player.CacheTransform.localPosition.y + t_shift > max_height) {
                        t_shift = max_height - gameMain.Player.CacheTransform.localPosition.y;
                    } else if (gameMain.Player.CacheTransform.localPosition.y + t_shift < min_hieght) {
                        t_shift = min_hieght - gameMain.Player.CacheTransform.localPosition.y;
                    }

                    fly_to_position = gameMain.Player.CacheTransform.localPosition + Vector3.up * t_shift;
                    touch_dsy = t.position.y;
                        break;
            }
        }
    }

    /// <summary>
    /// Each frame the player covers half the remaining gap to fly_to_position (100, then 50, then
    /// 25), so the easing depends on frame rate. This is skipped while input is banned.
    /// </summary>
    void movingUpdate(){
        if (!gameMain.Player.IsBanOperating()) {
            gameMain.Player.CacheTransform.localPosition += 0.5f * (fly_to_position - gameMain.Player.CacheTransform.localPosition);
        }

        // The distance is the player's speed times frame time. It feeds the flight total, the
        // overall run distance and the element scroll, and is stored for LowAltitude's floor
        // generation.
        float dis = gameMain.Player.GetNowSpeed() * Time.deltaTime;
        skyFlyedDistance += dis;

        gameData.RunedDistanceAll += dis;

        gameFlow.MoveObject(dis);
        gameFlow.distanceTheFrameForNotBossMode = dis;

        if(bgLayer != null){
            // Only the background is scaled by skySpeed, so a dash changes the background scroll
            // rate but not how far elements move.
            bgLayer.BGUpdateForCustomSpeed(gameMain.Player.GetNowSpeed() * skySpeed);
        }
    }

    /// <summary>
    /// Emitters update before the hit checks, so objects spawned this frame are tested in the same
    /// frame.
    /// </summary>
    void baseLogicUpdate(){
        temporary_emt.Update();
        buttle_emt.Update();
        enemy_emt.Update();
        item_emt.Update();
        dash_emt.Update();

        CheckPetHitItem();
        CheckButtleHitObstacle();
    }

    public float GetBatteryValue() {
        return skyFlyBattery;
    }

    /// <summary>
    /// Damage reaches the player only while Flying with battery left; firing stops once the player
    /// is dead, whether or not this hit applied.
    /// </summary>
    public void RoleInjured(float value) {

        if (nowState == SkyState.Flying && skyFlyBattery > 0) {
            if (boss != null && boss.getBossHP() > 0) {
                MGameMain.GetInstance().gameFlow.AttackPlayer(gameMain.Player, value);
            } else {
                MGameMain.GetInstance().gameFlow.AttackPlayer(gameMain.Player, value);
            }
        }
        if (gameMain.Player.IsDead) {
            buttle_emt.Stop();
        }
    }

    public void ShowBossHP(bool visi) {
        GameEventCanter.GetInstance().TriggerEvent_GUI_BossHpSliderVisbleChange(PguiBossHpSlider.Type.Doctor, visi);
    }

    public void ChangeBossHP(int hp, int maxhp) {
        GameEventCanter.GetInstance().TriggerEvent_GUI_BossHpChange(hp, maxhp);
    }

    /// <summary>
    /// Ends flight for an empty battery. The boss bar hides, LowAltitude restarts at step 0, all
    /// emitters stop, and every obstacle except the boss takes damage, walking the list backward.
    /// With the battery at 0, step 3 lowers the player at once unless the boss is still alive.
    /// </summary>
    public void NoBattery() {
        ShowBossHP(false);

        nowState = SkyState.LowAltitude;

        skyFlyBattery = 0;
        stateStep = 0;

        gameMain.currentPet.CloseUniqueSkillSystem();

        temporary_emt.Stop();
        buttle_emt.Stop();
        enemy_emt.Stop();
        item_emt.Stop();

        List<ObstacleBase> dora_obs = gameFlow.GetOnSceneObstacleList();
        for (int i = dora_obs.Count - 1; i >= 0; i--) {
            if (boss != dora_obs[i]) {
                dora_obs[i].Damage(false);
            }
        }
    }

    public void BossEscape() {//boss逃跑导致玩家进入低空状态，回到普通的虹龙洞天过场
        ShowBossHP(false);

        nowState = SkyState.LowAltitude;
        stateStep = 0;

        // The 5 added seconds of battery delay the descent in LowAltitude step 3 by about 5 s.
        skyFlyBattery += 5;

        gameMain.currentPet.CloseUniqueSkillSystem();

        temporary_emt.Stop();
        buttle_emt.Stop();
        enemy_emt.Stop();
        item_emt.Stop();

        List<ObstacleBase> dora_obs = gameFlow.GetOnSceneObstacleList();
        for (int i = dora_obs.Count - 1; i >= 0; i--) {
            if (boss != dora_obs[i]) {
                dora_obs[i].Damage(false);
            }
        }

        // The role layer leaves the element container here and is put back when the descent
        // reaches the ground.
        gameMain.RoleLayerOutElementContainer(true);
    }

    public void PursuitBoss() {//boss被追上了，此时子弹打印boss，但与此同时，仍然会放出物件与其他障碍，危险！
        attenuation = true;
        buttle_emt.Fire(fire_interval, fire_interval);
    }

    public void DisStageBoss() {//boss逃开了，但是还没有脱离boss战，需要释放boss提供的物件
        attenuation = false;
        buttle_emt.Stop();
    }

    /// <summary>
    /// Needs a non-null boss; effect 10 spawns at the boss position.
    /// </summary>
    public void CreateUFOStageItem() {
        effect_emt.Bron(10, boss.Transform.position);
    }

    /// <summary>
    /// Acts only in fly mode: firing restarts, the new role returns to the screen x stored after
    /// take-off, and non-boss obstacles take damage.
    /// </summary>
    void onChangeRole(string roleID) {
        GameCharacter role = gameMain.Player;
        if (gameFlow.GetFlowState() == GameFlowState.flyMode) {
            buttle_emt.Fire(fire_interval, fire_interval);
            role.CacheTransform.position = new Vector3(role_in_screen_x, role.CacheTransform.localPosition.y);

            List<ObstacleBase> dora_obs = gameFlow.GetOnSceneObstacleList();
            for (int i = dora_obs.Count - 1; i >= 0; i--) {
                if (boss != dora_obs[i]) {
                    dora_obs[i].Damage(false);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing once bgLayer has been cleared; the ground background is shown again at the same
    /// time.
    /// </summary>
    public void ChangeBackground() {
        if (bgLayer != null) {
            GameObject.Destroy(bgLayer.gameObject);
            bgLayer = null;

            gameMain.HideCurrectBackground(false);
        }
    }

    /// <summary>
    /// Floor generation counters on one axis: rundedDistance is the distance run and
    /// nextFloorDistance is where the next floor starts, so a new floor's x is their difference.
    /// </summary>
    private float rundedDistance;
    private float nextFloorDistance;
    private int floorTheme;
    private int landStep;

    /// <summary>
    /// Each call adds one floor with theme floorTheme and advances nextFloorDistance by its width;
    /// callers check the 1500-unit lead once per frame, so at most one floor is added per frame.
    /// </summary>
    void makefloor() {
        Floor floorPosfab = gameMain.resourcesLoader.GetFloorPrefab(0, 0);

        Floor newfloor = (Floor)ObjectFactory.CreateObject(floorPosfab, gameMain.bonustimeElementLayer);
        newfloor.SetFloor((int)ThemeElementType.floor_Normal, floorTheme);

        Transform t = newfloor.transform;
        t.localScale = Vector3.one;
        t.localPosition = new Vector3((nextFloorDistance - rundedDistance), 0f);

        gameFlow.AddElementOnMoveList(newfloor);

        nextFloorDistance += newfloor.width;
    }

    public void CheckPetHitItem(){
        List<ItemBase> list = gameFlow.GetOnSceneItemList();
        // Walks backward, so an item that leaves the list during PickItem does not shift the
        // entries still to visit; an item touching the pet or the player is picked only while the
        // player lives.
        for(int i=list.Count-1; i>=0; i--){
            Rect arect = list[i].GetRectOnWorld();

            if (VTools.CheckRectIntersect(arect, gameMain.currentPet.GetRectOnWorld()) ||
                VTools.CheckRectIntersect(arect, gameMain.Player.GetRectOnWorld(RoleHitTestType.Normal))) {
                if (!gameMain.Player.IsDead) {
                    list[i].PickItem();
                }
            }
        }
    }

    public void CheckButtleHitObstacle() {
        // Stays true when there is no boss; otherwise it follows whether the boss still has HP.
        bool bossNeedHited = true;
        if (boss != null) {
            bossNeedHited = boss.getBossHP() > 0;
        }

        List<Buttle> blist = gameFlow.GetOnSceneButtleList();
        List<ObstacleBase> olist = gameFlow.GetOnSceneObstacleList();
        for (int i = blist.Count - 1; i >= 0; i--) {
            // Firing stops when a bullet reports a role hit while the player is dead.
            if (bossNeedHited && blist[i].HitTestForRole() && gameMain.Player.IsDead) {
                buttle_emt.Stop();
            }

            blist[i].HitTest(olist);
        }

        // Each obstacle touching the player hurts the player by its attack value and takes damage
        // itself.
        for (int i = olist.Count - 1; i >= 0; i--) {
            if (VTools.CheckRectIntersect(gameMain.Player.GetRectOnWorld(RoleHitTestType.Normal), olist[i].GetRectOnWorld())) {
                RoleInjured(olist[i].attack);
                olist[i].Damage(false);
            }
        }
    }

    /// <summary>
    /// Must run before Dash, which instantiates kiteperfab; Ready step 2 calls it when flight
    /// begins.
    /// </summary>
    void initDashPerfab() {
        kiteperfab = (GameObject)Resources.Load(SkyConfig.Instance.dash_effect_perfab);
    }

    private float tempSpeed;
    Effect dashKite;
    GameObject kiteperfab;

    public void Dash(float time) {//特殊地图冲刺模式

        // The normal scroll speed is saved for EndDash. Battery drain stops and the other emitters
        // pause for the dash time, while the dash emitter runs on the stage's dash schedule.
        tempSpeed = skySpeed;

        skySpeed = SkyStageData.Single.dash_cfg[SkyStageData.Single.current_stage_index].scroll_spd;

        attenuation = false;

        buttle_emt.Pause(time);
        temporary_emt.Pause(time);
        enemy_emt.Pause(time);
        item_emt.Pause(time);

        dash_emt.Fire(SkyStageData.Single.dash_items_time[SkyStageData.Single.current_stage_index]);

        gameMain.Player.SkyDashEnter();

            dashKite = (Effect)ObjectFactory.CreateObject(kiteperfab, gameMain.Player.transform);
            dashKite.transform.localPosition = Vector3.zero;

            dashKite.StartEffect();

        // The tween serves only as a timer that calls EndDash after time seconds.
        HOTween.To(this, time, new TweenParms().Prop("dash_phase", 1).OnComplete(EndDash));
    }

    /// <summary>
    /// Undoes Dash and expects the dashKite that Dash created.
    /// </summary>
    public void EndDash(){
        skySpeed = tempSpeed;

        attenuation = true;

        gameMain.Player.SkyDashExit();

        dashKite.OverEffect();

        dash_emt.Stop();
    }
}
