/*
 * Runs one play session of the side-scrolling game. A stack of FlowState objects holds the active
 * states, and only the top one is advanced each frame; this class supplies the services those
 * states call, including world scrolling, streaming floors, obstacles, items and carnival
 * transfers from OnceStageData, collision checks, damage and the death and revive paths. Init must
 * run first, then StateLoad, then FlowStart; Update and LateUpdate do nothing until Init has
 * finished and FlowStart has set the running flag. The world scrolls by shifting every registered
 * IMoveObject left by the distance the player covers, and gameData.RunedDistance minus
 * runnedStageAllWidth gives the position inside the current stage. Hit points, score, combo and
 * revive counters live in the shared GameData singleton, whose zero-HP event leads into the death
 * handling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using Holoville.HOTween;

public class MGameFlow : MonoBehaviour {

    MGameMain gameMain;
    GameData gameData;
    OnceStageData currentStageData;

    /// <summary>
    /// Stage length, taken as the last floor's x plus 124. It is added to runnedStageAllWidth when
    /// the next stage follows without a reset.
    /// </summary>
    float currentSateWidth;
    /// <summary>
    /// Total distance at which the current stage began. RunedDistance minus this value is the
    /// stage-local x used to decide what to spawn and where to place it.
    /// </summary>
    float runnedStageAllWidth;
    public float RunnedStageAllWidth {
        get {
            return runnedStageAllWidth;
        }
    }

    float floorEndPostion;

    int currentStageTremeID;
    /// <summary>
    /// Cursors into the current stage's parallel arrays. Each one marks the next entry not yet
    /// spawned, and each is reset to 0 when the stage changes.
    /// </summary>
    int nextFloorIndex;
    int nextObstacleIndex;
    int nextItemIndex;
    int nextCarnivalIndex;

    int floorCreatedNum;
    int obstacleCreatedNum;
    int itemCreatedNum;

    float deltaTime;
    float distanceForTheFrame;

    /// <summary>
    /// Active flow states. Only the top one is updated; the states under it wait until the states
    /// above them exit.
    /// </summary>
    Stack<FlowState> stateStack;

    /// <summary>
    /// Holds one instance per state, filled in Init according to the game mode. Transitions look
    /// states up here, so a state not registered for the mode cannot be entered.
    /// </summary>
    Dictionary<GameFlowState, FlowState> stateDict;

    /// <summary>
    /// Everything that scrolls with the world. MoveObject and PlayerDieUpdate shift each entry left
    /// by the frame distance.
    /// </summary>
    List<IMoveObject> moveObjects;
    List<ItemBase> onSceneItems;
    List<ObstacleBase> onSceneObstacles;
    List<Floor> onSceneFloors;
    List<Buttle> onSceneButtles;
    List<DokodemoTransfer> onSceneDokodemoTransfer;

    /// <summary>
    /// Stage nodes with a nonzero movement type. They are advanced on each RefreshMapData call
    /// through RefreshMovement.
    /// </summary>
    List<StageNodeBase> movementNodes;

    Transform _tempTransform;
    Vector2 _tempVector2;
    float _tempfloat;

    bool isChangeStage;
    public bool beginChangBackground;
    public int changedBackgroundState;

    float jumpHighMax;

    float bonustimeFlyedDistance;
    float bonustimeTimeNow;
    bool bonstEntering;
    DokodemoTransfer activatedDokodemoTranser;
    public DokodemoTransfer ActivatedDokodemoTranser {
        get {
            return activatedDokodemoTranser;
        }
    }
    Effect bgEffect;

    float floorWidth;

    /// <summary>
    /// 当前stage有多少个Floor
    /// </summary>
    int currentFloorNum;

    float dieTimer;
    float stageClearTimer;
    /// <summary>
    /// Frame distance that GetFrameDistance reports while in boss mode, in place of the player's
    /// own movement. It is set from outside this class.
    /// </summary>
    public float distanceTheFrameForNotBossMode;

    LayerMask playerLayerMask;
    bool endPointCreated;
    GameFlowState nowState;
    bool initOver;
    bool flowRunning;

    /// <summary>
    /// Running draw-order counter. Stage items and revive coins take increasing values from it, and
    /// it restarts at 0 on each stage change.
    /// </summary>
    int lastItemOrder;

    Doctor doctorObject;
    public Doctor DoctorObject {
        get {
            return doctorObject;
        }
    }

    /// <summary>
    /// Set when the role continues as a soul. It blocks the loss-position record on a later death
    /// and is cleared when a death is final.
    /// </summary>
    bool roleSouled;
    /// <summary>
    /// Stays true while an obstacle keeps blocking the role. LateUpdate clears it in normal and
    /// boss mode only in a frame where roleStemedThisFrame was not set.
    /// </summary>
    bool roleStemed;
    bool roleStemedThisFrame;
    /// <summary>
    /// Switches PlayerRecoverPosition to the fast catch-up speed after the role fell fully behind
    /// the left edge.
    /// </summary>
    bool fastRecoverPosition;
    /// <summary>
    /// Ensures the probability-based fall rescue in RoleDropOutScreen is rolled at most once per
    /// flow.
    /// </summary>
    bool probDropSaveOnceUsed;

    int currentStageIndex;

    float cameraYShift = 0;
    public float cameraYShiftMaxSpeed;
    public float cameraYShiftAcceleration;

    float cameraYShiftSpeed;
    float roleLastY;
    float cameraYShiftVaule;
    float cameraYShiftTarget;


    private int readyStage;
    /// <summary>
    /// 当前的成功几率
    /// </summary>
    float nowCarnivalPercent;

    /// <summary>
    /// 进入狂欢的次数
    /// </summary>
    float enteredCarnivalTimes;

    /// <summary>
    /// rundedDistance and nextFloorDistance drive InfiniteRefreshFloor. The first counts distance
    /// covered since infinite flooring began, starting negative. The second is where, on that same
    /// scale, the next generated floor goes.
    /// </summary>
    float rundedDistance;

    float nextFloorDistance;

    int floorTheme;

    int landStep;

    bool infiniteRefreshFlooring;

    // 连击数
    int currectComboNumber;
    // 连击消失剩余时间
    float comboRemainTime;
    // 连击消失总时间
    float comboMaxTime;

    // 新手引导对象
    NewbieGuide newbieGuide;
    bool openNewbieGuide;

    //速度积分相关
    bool openSpeedBonus;

    // 每日任务
    MTaskSystem mTaskSystem;
    bool openMTaskSystem;

    // 面前的角色一共跑了多少米
    float frontRoleRunDistanced;

    // 组物品信息
    Dictionary<int, ItemGroup> itemGroupInfo;

    // 狂欢死亡回调
    Action action_CarnivalDead;

    float shiftProb;

    public bool IsOpenNewbieGuide() {
        return openNewbieGuide;
    }

    /// <summary>
    /// Exits every remaining state from the top down and removes the HP-zero subscription, so the
    /// GameData singleton no longer calls into this destroyed component.
    /// </summary>
    void OnDestroy() {
        while(stateStack.Count>0){
            stateStack.Pop().Exit();
        }
        stateStack = null;
        if(openNewbieGuide){
            newbieGuide.Destroy();
            newbieGuide = null;
        }

        GameData.GetInstance ().Event_Hp_Zero -= new GameData.NoParameterEvent (OnPlayerHPZero);
    }

	// Update is called once per frame
	void Update () {
        // Nothing runs before Init completes and FlowStart starts the flow. FlowOver clears
        // flowRunning, which freezes everything here.
        if(!initOver || !flowRunning){
            return;
        }

        deltaTime = Time.deltaTime;
        // fightStartedTime grows only while the flow runs. It is compared with fightMaxTime at the
        // end of this method.
        gameData.fightStartedTime += deltaTime;

        if(stateStack.Count>0){
            FlowState fs = stateStack.Peek();

            // The top state updates first and may request a transition by setting change and
            // nextState through EnterState, SwitchState or ExitState. The request is applied right
            // after, in the same frame, and change is cleared so the request is acted on only
            // once.
            fs.StateUpdate();
            switch (fs.change) {
                case StateChange.Enter:
                    fs.change = StateChange.None;

                    // Enter puts the new state on top without exiting the current one, so the
                    // current state resumes later when the new one exits.
                    stateStack.Push(stateDict[fs.nextState]);
                    stateStack.Peek().Enter();
                    nowState = stateStack.Peek().mineState;
                    break;

                case StateChange.Switch:
                    fs.change = StateChange.None;

                    // Switch exits and removes the current state before pushing its replacement,
                    // so the stack depth stays the same.
                    fs.Exit();
                    stateStack.Pop();

                    stateStack.Push(stateDict[fs.nextState]);
                    stateStack.Peek().Enter();
                    nowState = stateStack.Peek().mineState;
                    break;

                case StateChange.Exit:
                    fs.change = StateChange.None;

                    // Exit removes the top state. The state below becomes current again, and its
                    // Enter is not called.
                    fs.Exit();
                    stateStack.Pop();
                    nowState = stateStack.Peek().mineState;
                    break;

                case StateChange.None:
                    break;
                default:
                    break;
            }
        }

        if(openNewbieGuide){
            newbieGuide.NewbieUpdate();
        }

        if(openMTaskSystem){
            mTaskSystem.MTaskUpdate();
        }

        if(openSpeedBonus){
            SpeedBonusSorceUpdate();
        }

        ComboUpdate();

        // A fightMaxTime of zero or less means no time limit. Otherwise the game ends as soon as
        // the accumulated fight time reaches the limit; for example, 60 ends the run after 60
        // seconds of running flow.
        if(gameData.fightMaxTime>0 && gameData.fightStartedTime>= gameData.fightMaxTime){
            gameMain.MGameOver();
        }
	}

    void LateUpdate() {
        if(!initOver) {
            return;
        }

        // The stem flag is cleared only in a frame where no obstacle stemmed the role.
        // ObstacleStemRole sets both flags, so the role stays stemmed while contact lasts, and
        // PlayerRecoverPosition does not pull it forward during that time.
        if(nowState == GameFlowState.normal || nowState == GameFlowState.bossMode){
            if(!roleStemedThisFrame){
                roleStemed = false;
            }
            roleStemedThisFrame = false;
        }

        if(openMTaskSystem){
            mTaskSystem.MTaskLateUpdate();
        }
    }

    /// <summary>
    /// Sets up the lists and GameData access, registers the states valid for the current game mode
    /// and, for the running modes, reads item groups and spawns the opening floors through
    /// RefreshMapData(true). Fly and boss missions build no stage content here. At the end it loads
    /// the hidden doctor object, subscribes to the HP-zero event and marks init as done.
    /// </summary>
    public void Init(MGameMain main) {
        gameMain = main;

        stateDict = new Dictionary<GameFlowState, FlowState>();
        gameData = GameData.GetInstance();

        moveObjects = new List<IMoveObject>();
        movementNodes = new List<StageNodeBase>();
        onSceneItems = new List<ItemBase>();
        onSceneObstacles = new List<ObstacleBase>();
        onSceneFloors = new List<Floor>();
        onSceneButtles = new List<Buttle>();
        onSceneDokodemoTransfer = new List<DokodemoTransfer>();

        currentStageData = main.currentStage;
        // Only normal, transfer-door, PvP and run-mission games take the theme from stage data.
        // All other modes leave it at 0.
        if(gameData.gameMode == GameData.GAME_MODE_NORMAL || gameData.gameMode == GameData.GAME_MODE_DOKODEMO_DOOR || gameData.gameMode == GameData.GAME_MODE_PVP){
            currentStageTremeID = currentStageData.themeID;
        }else if(gameData.gameMode == GameData.GAME_MODE_MISSION && gameMain.missionType==MGameMain.MissionType.run){
            currentStageTremeID = currentStageData.themeID;
        }

        if(gameData.gameMode == GameData.GAME_MODE_NORMAL || gameData.gameMode == GameData.GAME_MODE_PVP){
            stateDict.Add(GameFlowState.ready, new FlowState_OpenAnima(this, GameFlowState.ready));
            stateDict.Add(GameFlowState.normal, new FlowState_Normal(this, GameFlowState.normal));
            stateDict.Add(GameFlowState.bonustime, new FlowState_Bonus(this, GameFlowState.bonustime));
            stateDict.Add(GameFlowState.bossMode, new FlowState_Boss(this, GameFlowState.bossMode));
            stateDict.Add(GameFlowState.callBoss, new FlowState_CallBoss(this, GameFlowState.callBoss));
            stateDict.Add(GameFlowState.enterBossCarinal, new FlowState_EnterBossCarnival(this, GameFlowState.enterBossCarinal));
            openSpeedBonus = true;
            nextFloorIndex = 0;
            nextObstacleIndex = 0;
            nextItemIndex = 0;
            enteredCarnivalTimes = 0;
            frontRoleRunDistanced = 0;

            // The stage width is the x of the last floor position plus 124; a last floor at 8000,
            // for example, gives 8124.
            currentSateWidth = currentStageData.floorPositions[currentStageData.floorPositions.Length-1].x + 124;
            itemGroupInfo = new Dictionary<int, ItemGroup>();
            ReadCurrentStageItemGroupInfo();

            RefreshMapData(true);
        }else if (gameData.gameMode == GameData.GAME_MODE_DOKODEMO_DOOR) {
            stateDict.Add(GameFlowState.ready, new FlowState_OpenAnima(this, GameFlowState.ready));
            stateDict.Add(GameFlowState.normal, new FlowState_Normal(this, GameFlowState.normal));
            openSpeedBonus = false;
            nextFloorIndex = 0;
            nextObstacleIndex = 0;
            nextItemIndex = 0;

            currentSateWidth = currentStageData.floorPositions[currentStageData.floorPositions.Length - 1].x + 124;
            itemGroupInfo = new Dictionary<int, ItemGroup>();
            ReadCurrentStageItemGroupInfo();

            RefreshMapData(true);
        } else if(gameData.gameMode == GameData.GAME_MODE_MISSION){
            openSpeedBonus = false;
            switch (gameMain.missionType) {
                case MGameMain.MissionType.run:
                    stateDict.Add(GameFlowState.ready, new FlowState_OpenAnima(this, GameFlowState.ready));
                    stateDict.Add(GameFlowState.normal, new FlowState_Normal(this, GameFlowState.normal));
                    // 看狂欢次数是不是大于0
                    if (gameData.carnivalCount > 0) {
                        // Without a bonustime entry, a run mission cannot enter that state.
                        // RefreshMapData also spawns no transfers while carnivalCount is 0,
                        // because the entered count is never below it.
                        stateDict.Add(GameFlowState.bonustime, new FlowState_Bonus(this, GameFlowState.bonustime));
                    }
                    
                    nextFloorIndex = 0;
                    nextObstacleIndex = 0;
                    nextItemIndex = 0;

                    currentSateWidth = currentStageData.floorPositions[currentStageData.floorPositions.Length-1].x + 124;
                    itemGroupInfo = new Dictionary<int, ItemGroup>();
                    ReadCurrentStageItemGroupInfo();

                    RefreshMapData(true);
                    break;
                case MGameMain.MissionType.fly:
                    stateDict.Add(GameFlowState.flyMode, new FlowSkyState(this, GameFlowState.flyMode));
                    stateDict.Add(GameFlowState.bossMode, new FlowState_Boss(this, GameFlowState.bossMode));
                    break;
                case MGameMain.MissionType.boss:
                    stateDict.Add(GameFlowState.bossMode, new FlowState_Boss(this, GameFlowState.bossMode));
                    break;
                default:
                    break;
            }
        } else if(gameData.gameMode == GameData.GAME_MODE_TUTORIALS){
            openSpeedBonus = false;
            stateDict.Add(GameFlowState.normal,new FlowState_Normal(this, GameFlowState.normal));

            nextFloorIndex = 0;
            nextObstacleIndex = 0;
            nextItemIndex = 0;

            currentSateWidth = currentStageData.floorPositions[currentStageData.floorPositions.Length-1].x + 124;

            itemGroupInfo = new Dictionary<int, ItemGroup>();
            ReadCurrentStageItemGroupInfo();

            RefreshMapData(true);
        }

        // The state stack starts empty; FlowStart pushes the first states.
        stateStack = new Stack<FlowState>();

        // -- 初始化数据
        floorCreatedNum = 0;
        obstacleCreatedNum = 0;
        itemCreatedNum = 0;

        deltaTime = 0;
        runnedStageAllWidth = 0;


        // The jump ceiling is the role's start height plus twice oneMetrePixel.
        jumpHighMax = gameMain.roleBebinPosition.y + 2 * gameMain.oneMetrePixel;
        
        // The floor width includes the prefab's xFix offset, taken from floor prefab 0, 0.
        floorWidth = gameMain.resourcesLoader.GetFloorPrefab(0, 0).width + gameMain.resourcesLoader.GetFloorPrefab(0, 0).xFix;

        // A mask with only the GameRole layer bit set, built by shifting 1 by that layer's index.
        playerLayerMask = 1 << LayerMask.NameToLayer("GameRole");
        stageClearTimer = 0;

        lastItemOrder = 0;
        currentStageIndex = 0;
        readyStage = 0;

        probDropSaveOnceUsed = false;

        // The carnival chance starts from the configured base and grows in RefreshMapData each
        // time a carnival position fails its roll.
        nowCarnivalPercent = gameData.carnivalPercent;

        ComboInit();

        //加载时配表默认为隐藏
        doctorObject = Instantiate(Resources.Load<Doctor>(gameMain.doctorPaths)) as Doctor;
        // The doctor is parented under the element container at x -100 on the role's start height.
        // It stays hidden until a state or the tutorial shows it.
        doctorObject.cacheTransform.parent = gameMain.elementContainer;
        doctorObject.cacheTransform.localPosition = new Vector2(-100, gameMain.roleBebinPosition.y);
        doctorObject.Hide();

        gameData.Event_Hp_Zero += OnPlayerHPZero;
        
        initOver = true;
    }

    /// <summary>
    /// Initializes every registered state and calls onComplete once the last Init callback has
    /// fired. Counting completions lets the states finish in any order. If stateDict is empty,
    /// onComplete is never called.
    /// </summary>
    public void StateLoad(Action onComplete) {
        int allStateCount = stateDict.Count;
        int loadNumber = 0;

        foreach (KeyValuePair<GameFlowState, FlowState> item in stateDict) {
            item.Value.Init(
                () => {     
                    loadNumber++;          
                    if(loadNumber == allStateCount && onComplete != null) {
                        onComplete();
                    }
                }
            );
        }
    }

    /// <summary>
    /// Pushes the opening state for the mode. In normal, transfer-door, PvP and run-mission games,
    /// normal is pushed under ready so that normal becomes current when ready exits; only ready
    /// receives Enter here. Fly and boss missions start directly in their own state, and tutorials
    /// start in normal with the doctor shown and reset.
    /// </summary>
    public void FlowStart() {
        if(gameData.gameMode == GameData.GAME_MODE_NORMAL || gameData.gameMode == GameData.GAME_MODE_DOKODEMO_DOOR || gameData.gameMode == GameData.GAME_MODE_PVP){
            stateStack.Push(stateDict[GameFlowState.normal]);
            stateStack.Push(stateDict[GameFlowState.ready]);
            nowState = GameFlowState.ready;
            stateStack.Peek().Enter();
        }else if(gameData.gameMode == GameData.GAME_MODE_MISSION) {
            switch (gameMain.missionType) {
                case MGameMain.MissionType.run:
                    stateStack.Push(stateDict[GameFlowState.normal]);
                    stateStack.Push(stateDict[GameFlowState.ready]);
                    nowState = GameFlowState.ready;
                    stateStack.Peek().Enter();
                    break;
                case MGameMain.MissionType.fly:
                    stateStack.Push(stateDict[GameFlowState.flyMode]);
                    nowState = GameFlowState.flyMode;
                    stateStack.Peek().Enter();
                    break;
                case MGameMain.MissionType.boss:
                    stateStack.Push(stateDict[GameFlowState.bossMode]);
                    nowState = GameFlowState.bossMode;
                    stateStack.Peek().Enter();
                    break;
                default:
                    break;
            }

        } else if(gameData.gameMode == GameData.GAME_MODE_TUTORIALS) {
            stateStack.Push(stateDict[GameFlowState.normal]);
            nowState = GameFlowState.normal;
            stateStack.Peek().Enter();
            doctorObject.Show();
            doctorObject.Reset();
        }
        flowRunning = true;
    }

    public void FlowOver() {
        // Stops the flow. Update stops advancing, a pending combo is paid out without effects,
        // every state is exited, and the floor-repair coroutine is stopped if it is running.
        flowRunning = false;
        ComboOverImmediate();
        ExitAllState();
        if (RepairFloorCoroFunction != null) {
            StopCoroutine(RepairFloorCoroFunction);
            RepairFloorCoroFunction = null;
        }
    }

    // 更新速度积分
    public void SpeedBonusSorceUpdate() {
        // Score gained per second is (speed/100) squared plus the role's addedRoleSpeed, scaled by
        // the frame time. For example, speed 500 with addedRoleSpeed 3 gives 25 + 3 = 28 points
        // per second. Zero or negative speed scores nothing.
        float nowRoleSpeed = gameMain.Player.GetNowSpeed();
        if(nowRoleSpeed>0){
            float addspeed = gameData.GetCurrectRoleData().addedRoleSpeed;
            float sor = ((nowRoleSpeed*0.01f * (nowRoleSpeed*0.01f))+addspeed) * Time.deltaTime;
            gameData.Once_score += sor; 
        }
    }

    public void CreateNewbieGuide(string jsonString){
        // Once the guide is created, Update drives it every frame and OnDestroy destroys it.
        newbieGuide = new NewbieGuide(jsonString);
        openNewbieGuide = true;
    }

    public void CheckAndStartNewbieGuide(){
        if(openNewbieGuide){
            newbieGuide.GuideGo();
        }
    }

    /// <summary>
    /// 刷新玩家前进
    /// </summary>
    public float PlayerMoveThisFrame() {
        // Frame time is capped at 0.1 s so that one long frame cannot jump the world far ahead;
        // speed 600 over a 0.25 s frame moves 60, not 150. The distance is added to both distance
        // counters and kept in distanceForTheFrame for ObstacleStemRole and GetFrameDistance.
        distanceForTheFrame = gameMain.Player.GetNowSpeed() * Mathf.Min(Time.deltaTime, 0.1f);

        gameData.RunedDistance += distanceForTheFrame;
        gameData.RunedDistanceAll += distanceForTheFrame;

        return distanceForTheFrame;
    }

    /// <summary>
    /// 刷新玩家落后的位置
    /// </summary>
    /// <param name="frameDiatance"></param>
    public void PlayerRecoverPosition(float frameDis) {
        // Pulls a role lagging behind its start x back toward it, never past it: frameDis 10 at
        // speed 2 with a lag of 15 moves min(20, 15) = 15. Nothing moves while the role is
        // stemmed. In fast mode, closing the gap exactly removes the recover power and returns to
        // the normal speed.
        GameCharacter role = gameMain.Player;
        if (role.GetPosition().x < gameMain.roleBebinPosition.x && !roleStemed) {
            float speed = fastRecoverPosition ? gameMain.roleFastRecoverSpeed : gameMain.roleLaggardRecoverSpeed;
            float lagDis = gameMain.roleBebinPosition.x - role.GetPosition().x;
            float moveDis = Mathf.Min(frameDis * speed, lagDis);

            // 增加技能返回原位的计时器
            if (moveDis == lagDis && fastRecoverPosition) {
                role.RemovePowers(gameMain.roleRecoverPower);
                fastRecoverPosition = false;
            }

            role.CacheTransform.Translate(new Vector2(moveDis, 0));
        }
    }

    /// <summary>
    /// 检测角色落后屏幕
    /// </summary>
    public void CheckRoleLaggardOutScale() {
        // Triggers once when the role is fully past the left edge, meaning its x is below minus
        // its box width. The role takes a laggard hit unless unbeatable and gets the recover power
        // if still alive. fastRecoverPosition blocks repeats until PlayerRecoverPosition completes
        // the catch-up.
        GameCharacter role = gameMain.Player;
        if(role.GetPosition().x < -role.generalBoxSize.x && !fastRecoverPosition) {
            fastRecoverPosition = true;
            if(role.powerStateArray[(int)RolePowerType.Unbeattable] == 0) {
                AttackPlayer(role, gameMain.roleLaggardHurtHp);
            }
            if(!role.IsDead) {
                role.AddPowers(gameMain.roleRecoverPower);
            }
        }
    }

    /// <summary>
    /// Changs the next stage data.
    /// </summary>
    /// <param name="resetPosition"> 是否加载清理下一个场景的元素.
    /// true if change nex stage , at once loop stage.</param>
    public void ChangeNextStageData(bool resetPosition = false) {
        
        // The background order is read before and after advancing, so that a difference can start
        // the background change below.
        int oldBGID = gameMain.currentStage.backgroudOrder;
        isChangeStage = true;

        gameMain.ChangeNextStage();
        // currentStageIndex must rise before ReadCurrentStageItemGroupInfo, so the new stage's
        // group keys do not collide with earlier ones in itemGroupInfo.
        currentStageIndex++;

        int newBGID = gameMain.currentStage.backgroudOrder;

        lastItemOrder = 0;
        currentStageData = gameMain.currentStage;
        currentStageTremeID = currentStageData.themeID;
        nextFloorIndex = 0;
        nextObstacleIndex = 0;
        nextItemIndex = 0;
        nextCarnivalIndex = 0;

        ReadCurrentStageItemGroupInfo();

        Floor expectedFloor = gameMain.resourcesLoader.GetFloorPrefab(0, 0);
        if(resetPosition) {
            // With a reset, the new stage starts at the current distance and every on-scene floor
            // is deleted. Two plain floors are laid left of the origin at -width and -2*width, and
            // the background is swapped at once.
            runnedStageAllWidth = gameData.RunedDistance;

            for(int i = onSceneFloors.Count - 1; i >= 0; i--) {
                ObjectFactory.DeteleObject(onSceneFloors[i]);
            }

            for(int i = 0; i < 2; i++) {
                Floor floor = (Floor)ObjectFactory.CreateObject(expectedFloor, gameMain.elementContainer);

                floor.SetFloor(0, gameMain.currentStage.themeID);
                floor.CacheTranform.localPosition = new Vector2(-floor.width * (i + 1), 0);
                AddElementOnMoveList(floor);
            }
        } else {
            // Without a reset, the old stage's width is added before currentSateWidth is
            // recomputed below, so the new stage begins exactly where the previous one ends.
            // Swapping these two steps would offset the new stage by its own width.
            runnedStageAllWidth += currentSateWidth;
        }

        currentSateWidth = currentStageData.floorPositions[currentStageData.floorPositions.Length-1].x + 124;
        if(!resetPosition) {
            // A background change is only flagged here, with changedBackgroundState set to 0, for
            // another part of the flow to carry out.
            if(oldBGID != newBGID) {
                beginChangBackground = true;
                changedBackgroundState = 0;
            }
        } else {
            gameMain.ChangeBackground(null);
        }
    }

    /// <summary>
    /// Counts the items of each positive group id in the stage; a group of 0 or less means no
    /// group. ItemGroup is a struct, so an existing entry is read, changed and written back, since
    /// changing the copy alone would leave the dictionary untouched. Entries from earlier stages
    /// stay in the dictionary.
    /// </summary>
    private void ReadCurrentStageItemGroupInfo() {
        int[] aryItemGroups = currentStageData.itemGroups;
        for (int i = 0; i < aryItemGroups.Length; i++) {
            if (aryItemGroups[i] > 0) {
                int key = GroupIdToKey(aryItemGroups[i]);
                if (itemGroupInfo.ContainsKey(key)) {
                    ItemGroup info = itemGroupInfo[key];
                    info.count++;
                    itemGroupInfo[key] = info;
                } else {
                    ItemGroup info;
                    info.count = 1;
                    info.getNum = 0;
                    info.addSorce = 0;
                    itemGroupInfo.Add(key, info);
                }
            }
        }
    }

    /// <summary>
    /// Makes group ids unique per stage within the run; group 7 in the third stage (index 2)
    /// becomes key 2007. Keys stay distinct only while ids are below 1000.
    /// </summary>
    private int GroupIdToKey(int id) {
        return currentStageIndex * 1000 + id;
    }

    /// <summary>
    /// Refreshs the stage data.
    /// </summary>
    public void RefreshMapData(bool first = false) {
        if(first) {
            // On the first call, one floor using the stage's first floor id is placed left of the
            // origin at -width, at the first floor's height, so there is ground behind the start
            // point.
            Floor expectedFloor0 = gameMain.resourcesLoader.GetFloorPrefab(0, 0);

            Floor f01st = (Floor)ObjectFactory.CreateObject(expectedFloor0, gameMain.elementLayer);
            Transform tf01st = f01st.transform;
            tf01st.localScale = Vector3.one;
            f01st.SetFloor(currentStageData.floorIDs[0], currentStageTremeID);

            f01st.SetPosition(new Vector2(-f01st.width, currentStageData.floorPositions[0].y));
            AddElementOnMoveList(f01st);
        }

        if(infiniteRefreshFlooring) {
            // In infinite flooring mode, a plain floor is added ahead whenever the generated
            // ground runs short, in addition to any stage floors below.
            InfiniteRefreshFloor();
        }
  
        while(nextFloorIndex < currentStageData.floorIDs.Length) {
            // Each spawn loop takes entries in order while their stage x lies within 1500 of the
            // stage-local distance, and stops at the first one beyond that, so entries are
            // expected in ascending x. Example: with runnedStageAllWidth 5000 and RunedDistance
            // 5600, the window reaches 2100, and an entry at 2000 lands at 2000 + 5000 - 5600 =
            // 1400.
            if(gameData.RunedDistance - runnedStageAllWidth + 1500 > currentStageData.floorPositions[nextFloorIndex].x) {
                Floor expectedFloor = gameMain.resourcesLoader.GetFloorPrefab(0, 0);

                Floor newFloor = (Floor)ObjectFactory.CreateObject(expectedFloor, gameMain.elementLayer);
                Transform newFloorTransform = newFloor.transform;
                newFloorTransform.localScale = Vector3.one;

                newFloor.SetFloor(currentStageData.floorIDs[nextFloorIndex], currentStageTremeID);

                floorCreatedNum++;

                // Floors with a nonzero movement type copy their parameters into a new list and
                // join movementNodes.
                if (currentStageData.floorMovementTypes[nextFloorIndex] != 0) {
                    newFloor.movementType = (StageNodeMovementType)currentStageData.floorMovementTypes[nextFloorIndex];
                    newFloor.movementParams = new List<float>(currentStageData.floorMovementParams[nextFloorIndex]);
                    AddElementOnMovementStageList(newFloor);
                }

                Vector2 floorPosition = currentStageData.floorPositions[nextFloorIndex];
                float _x = floorPosition.x + runnedStageAllWidth - gameData.RunedDistance + newFloor.xFix;
                newFloor.SetPosition(new Vector2(_x, floorPosition.y));
                // floorEndPostion is in stage coordinates, without runnedStageAllWidth.
                floorEndPostion = floorPosition.x + newFloor.width + newFloor.xFix;

                nextFloorIndex++;

                AddElementOnMoveList(newFloor);

                // 判断是不是生成最后一个了
                if (gameData.gameMode != GameData.GAME_MODE_MISSION && gameData.gameMode != GameData.GAME_MODE_TUTORIALS && nextFloorIndex >= currentStageData.floorIDs.Length) {
                    gameMain.currentStageStepID ++;

                    if (gameMain.GetNextStageType() == 0) {
                         ChangeNextStageData();
                    } else if (gameMain.GetNextStageType() == 1) {
                         EnterState(GameFlowState.callBoss);
                    }
                    break;
                }

            } else {
                break;
            }
        }

        while(nextObstacleIndex < currentStageData.obstacleIDs.Length) {
            if(runnedStageAllWidth + currentStageData.obstaclePositions[nextObstacleIndex].x < gameData.RunedDistance + 1500) {
                int id = currentStageData.obstacleIDs[nextObstacleIndex];
                ObstacleBase expectedObstacle = (ObstacleBase)ObjectFactory.CreateObject(gameMain.resourcesLoader.GetObstaclePrefab(id), gameMain.elementLayer);
				// Obstacles whose id is not in obstacleOrderToID get an empty obstacleID.
				// FallCoinForObstacle then drops nothing for them.
				if(GameIdManager.obstacleOrderToID.ContainsKey(id))
				{
					expectedObstacle.obstacleID = GameIdManager.obstacleOrderToID[id];
				}
				else
				{
					expectedObstacle.obstacleID = string.Empty;
				}
                Transform expectedTransform = expectedObstacle.transform;
                expectedTransform.localScale = Vector3.one;

                // The GameObject name gets a running count suffix; the thirteenth obstacle created
                // ends in "_12".
                expectedObstacle.name = gameMain.resourcesLoader.GetObstaclePrefab(currentStageData.obstacleIDs[nextObstacleIndex]).name + "_" + obstacleCreatedNum.ToString();
                obstacleCreatedNum++;

                expectedObstacle.customID = currentStageData.obstacleCustomTheme[nextObstacleIndex];
                // A null or empty custom state falls back to the "default" state.
                if(string.IsNullOrEmpty(currentStageData.obstacleCustonState[nextObstacleIndex])) {
                    expectedObstacle.SetState("default");
                } else {
                    expectedObstacle.SetState(currentStageData.obstacleCustonState[nextObstacleIndex]);
                }

                if(currentStageData.obstacleMovementTypes[nextObstacleIndex] != 0) {
                    expectedObstacle.movementType = (StageNodeMovementType)currentStageData.obstacleMovementTypes[nextObstacleIndex];
                    expectedObstacle.movementParams = new List<float>(currentStageData.obstacleMovementParams[nextObstacleIndex]);
                    AddElementOnMovementStageList(expectedObstacle);
                }

                Vector2 obstaclePosition = currentStageData.obstaclePositions[nextObstacleIndex];
                float _x = obstaclePosition.x + runnedStageAllWidth - gameData.RunedDistance;
                expectedObstacle.SetPosition(new Vector2(_x, obstaclePosition.y));

                nextObstacleIndex++;

                AddElementOnMoveList(expectedObstacle);
            } else {
                break;
            }
        }

        // Items spawned in this call are kept in ascending x, with ties broken by ascending y,
        // through an insertion sort. They are then numbered onward from lastItemOrder, so draw
        // order follows position. Items from earlier calls keep their numbers.
        List<ItemBase> needSortList = new List<ItemBase>();
        while(nextItemIndex < currentStageData.itemIDs.Length) {
            if(runnedStageAllWidth + currentStageData.itemPositions[nextItemIndex].x < gameData.RunedDistance + 1500) {

                int id = currentStageData.itemIDs[nextItemIndex];
                ItemBase expectedItem = GameIdManager.CtreateItemFromRuntime(gameMain, id);
                Transform expectedTransform = expectedItem.transform;
                expectedTransform.localScale = Vector3.one;

                expectedItem.isStageItem = true;
                // Group key 0 marks an ungrouped item; RoleHitItem tracks only items with a
                // nonzero key.
                expectedItem.groupKey = currentStageData.itemGroups[nextItemIndex] > 0 ? GroupIdToKey(currentStageData.itemGroups[nextItemIndex]) : 0;

                gameData.appearStageItemNum++;
                gameData.apperStageItemScore += expectedItem.GetItemScore();

                // Unlike floors and obstacles, every item gets its movement type and parameters
                // assigned. Only items with a nonzero type join movementNodes.
                expectedItem.movementType = (StageNodeMovementType)currentStageData.itemMovementTypes[nextItemIndex];
                expectedItem.movementParams = new List<float>(currentStageData.itemMovementParams[nextItemIndex]);
                if((int)expectedItem.movementType != 0) {
                    AddElementOnMovementStageList(expectedItem);
                }

                Vector2 itemPosition = currentStageData.itemPositions[nextItemIndex];
                float _x = itemPosition.x + runnedStageAllWidth - gameData.RunedDistance;
                expectedItem.SetPosition(new Vector3(_x, itemPosition.y));

                itemCreatedNum++;

                nextItemIndex++;

                AddElementOnMoveList(expectedItem);

                bool isInserted = false;
                for (int i = 0; i < needSortList.Count; i++)
		        {
                    if(expectedTransform.localPosition.x < needSortList[i].Transform.localPosition.x) {
                        needSortList.Insert(i, expectedItem);
                        isInserted = true;
                        break;
                    } else if(expectedTransform.localPosition.x == needSortList[i].Transform.localPosition.x) {
                        if(expectedTransform.localPosition.y < needSortList[i].Transform.localPosition.y) {
                            needSortList.Insert(i, expectedItem);
                            isInserted = true;
                            break;
                        }
                    }
                    
                }

                if(!isInserted) {
                    needSortList.Add(expectedItem);
                }

            } else {
                break;
            }
        }

        for (int i = 0; i < needSortList.Count; i++)
		{
			lastItemOrder++;
            needSortList[i].SetOrder(lastItemOrder);
        }

        // Transfers spawn only while the number of carnivals entered is below carnivalCount. Each
        // carnival position is rolled once. A roll below nowCarnivalPercent spawns a transfer;
        // otherwise the chance grows by carnivalPercentCumulation up to 1, for example 0.2 to 0.3
        // to 0.4 after two misses with a step of 0.1. The chance drops to 0 only when a transfer
        // is entered.
        if(enteredCarnivalTimes < gameData.carnivalCount) {
            while(nextCarnivalIndex < currentStageData.carnivalPositions.Length) {
                if(runnedStageAllWidth + currentStageData.carnivalPositions[nextCarnivalIndex].x < gameData.RunedDistance + 1500) {
                    float currect = UnityEngine.Random.Range(0.0f, 1.0f);
                    if(currect < nowCarnivalPercent) {
                        DokodemoTransfer expectedItem = (DokodemoTransfer)ObjectFactory.CreateObject(gameMain.resourcesLoader.GetDokodemoTransferPrefab(), gameMain.elementLayer);
                        Transform tf = expectedItem.transform;
                        tf.localScale = Vector3.one;

                        Vector2 stageVec = currentStageData.carnivalPositions[nextCarnivalIndex];
                        float _x = stageVec.x + runnedStageAllWidth - gameData.RunedDistance;
                        expectedItem.SetPosition(new Vector2(_x, stageVec.y));

                        AddElementOnMoveList(expectedItem);
                        expectedItem.SetHitHandle(DokodemoTransferHitRoleHandleForNormal);
                    } else {
                        nowCarnivalPercent = Mathf.Min(nowCarnivalPercent + gameData.carnivalPercentCumulation, 1.0f);
                    }
                    nextCarnivalIndex++;
                } else {
                    break;
                }
            }
        }      

        // 地鼠大冒险需要终点
        if (gameData.gameMode == GameData.GAME_MODE_MISSION && !endPointCreated && currentStageData.endpointPosition != 0 && runnedStageAllWidth + currentStageData.endpointPosition < gameData.RunedDistance + 1500) {
            // A mission spawns its end point once, when a nonzero endpointPosition enters the 1500
            // window. It is placed at the role's start height and scrolls with the world.
            GameObject pref = gameMain.resourcesLoader.GetTutorialsEndpint();
            GameObject endobj = Instantiate(pref) as GameObject;
            DokodemoDoor ddd = endobj.GetComponent<DokodemoDoor>();
            Transform tendr = endobj.transform;
            tendr.parent = gameMain.elementLayer;
            tendr.localScale = Vector3.one;
            _tempfloat = currentStageData.endpointPosition + runnedStageAllWidth - gameData.RunedDistance;
            tendr.localPosition = new Vector3(_tempfloat, gameMain.roleBebinPosition.y);
            AddElementOnMoveList(ddd);

            endPointCreated = true;
        }

        RefreshMovement();
    }

    void InfiniteRefreshFloor() {
        // Generates at most one plain floor per call from the current frame distance. When the
        // distance covered comes within 1500 of nextFloorDistance, a floor is placed at
        // nextFloorDistance minus rundedDistance, and nextFloorDistance advances by that floor's
        // width. These floors use the bonustime element layer and floorTheme.
        float frameDis = GetFrameDistance();

        rundedDistance += frameDis;

        if(rundedDistance + 1500 >= nextFloorDistance) {
            Floor expectedFloor0 = gameMain.resourcesLoader.GetFloorPrefab(0, 0);
            Floor newFloor = (Floor)ObjectFactory.CreateObject(expectedFloor0, gameMain.bonustimeElementLayer);

            newFloor.SetFloor(0, floorTheme);

            Transform newFloorTransform = newFloor.transform;
            newFloorTransform.localScale = Vector3.one;
            newFloorTransform.localPosition = new Vector3(nextFloorDistance - rundedDistance, 0);
            AddElementOnMoveList(newFloor);

            nextFloorDistance += newFloor.width;
        }
    }

    /// <summary>
    /// Starts the infinite refresh floor.
    /// </summary>
    public void StartInfiniteRefreshFloor() {
        // Finds the rightmost themed floor with positive x and sets rundedDistance to minus its
        // right edge, so the first generated floor, at nextFloorDistance 0, continues right after
        // it; a floor at 800 with width 124 gives -924. With no such floor, generation starts near
        // 124 and uses the stage theme.
        infiniteRefreshFlooring = true;

        landStep = 0;

        // -- 回去找最大的地面
        float maxX = 0;
        List<Floor> floors = GetOnSceneFloorList();
        int startId = -1;
        for(int i = floors.Count - 1; i >= 0; i--) {
            if(floors[i].FloorType == ThemeElement.Floor && floors[i].themeID != 0) {
                if(floors[i].GetPosition().x > maxX) {
                    maxX = floors[i].GetPosition().x;
                    startId = i;
                }
            }
        }

        if(startId != -1) {
            rundedDistance = -(maxX + floors[startId].width);
            nextFloorDistance = 0;
            floorTheme = floors[startId].themeID;
        } else {
            rundedDistance = -124;
            nextFloorDistance = 0;
            floorTheme = currentStageTremeID;
        }

    }

    /// <summary>
    /// Refreshs the movement
    /// </summary>
    public void RefreshMovement() {
        // Walking the list backwards means a node that removes itself during its update does not
        // cause another node to be skipped.
        for(int i = movementNodes.Count - 1; i >= 0; i--) {
            movementNodes[i].MovementUpdate(gameMain.roleBebinPosition.x);
        }
    }

    /// <summary>
    /// Refreshs the hp.
    /// </summary>
    public void RefreshHp() {
        // HP drains over time unless the role is paused or the unlimited-HP test flag is set.
        // hpConsumeDecrease cuts the drain by its clamped fraction: 0.25 leaves 75 percent, and 1
        // or more stops the drain.
        if(!gameMain.Player.isRolePause && !gameMain.testUnlimitedHp) {
            gameData.Once_hp -= gameMain.hpConsumeSpeed * Mathf.Clamp01(1 - gameData.hpConsumeDecrease) * deltaTime;
        }
    }

    /// <summary>
    /// Refreshs the layer displacement.
    /// </summary>
    public void RefreshLayer() {
		gameMain.currectBackground.BGUpdate();
    }

    public void ResetLayerHeight() {
		gameMain.currectBackground.BGHightUpdate(0);
	}

    /// <summary>
    /// Refreshs the layer hight.
    /// </summary>
    public void RefreshLayerHeight() {
        Vector2 lookAtTargetOffset;
        float lookAtSpeed;
    }

    public void ResetElementHight() {
		gameMain.elementContainer.localPosition = new Vector2(0, 0);
	}

    /// <summary>
    /// Moves the object.
    /// </summary>
    /// <param name="dis">Dis.</param>
    public void MoveObject(float dis) {
        // World objects move left by dis while the player stays in place. GravityUpdate receives
        // the same distance.
        for(int i = moveObjects.Count - 1; i >= 0; i--) {
            moveObjects[i].Move(-dis);
        }

        gameMain.Player.GravityUpdate(dis);
    }

    public float GetFrameDistance() {
        // In boss mode, the externally set distance replaces the player's own frame movement.
        if(nowState == GameFlowState.bossMode) {
            return distanceTheFrameForNotBossMode;
        }

        return distanceForTheFrame;
    }

    /// <summary>
    /// Formats the element.
    /// </summary>
    public void FormatElement() {
        // 删除之前的地板
        for(int i = moveObjects.Count - 1; i >= 0; i--) {
            // Every StageNodeBase is taken off the move list and deleted; other IMoveObject
            // entries stay.
            StageNodeBase snb = moveObjects[i] as StageNodeBase;
            if(snb != null) {
                moveObjects.RemoveAt(i);
                ObjectFactory.DeteleObject(snb.gameObject);
            }
        }

        // -- 回退地板
        Floor expectedFloor = gameMain.resourcesLoader.GetFloorPrefab(0, 0);

        // Floors are then laid back toward the left, starting from the screen x of the next
        // unspawned stage floor, or from 1500 when the stage has no floors left. A start of 1000
        // with width 124 gives ceil(1000/124) = 9 floors, the last at 1000 - 9*124 = -116. Once
        // the stage's floors are used up, infinite flooring takes over.
        float nextFloorPositionX = nextFloorIndex >= currentStageData.floorIDs.Length ? 0 : currentStageData.floorPositions[nextFloorIndex].x;
        float nextFloorPositionY = nextFloorIndex >= currentStageData.floorIDs.Length ? 0 : currentStageData.floorPositions[nextFloorIndex].y;
        float startBackX = nextFloorIndex >= currentStageData.floorIDs.Length ? 1500 : nextFloorPositionX + runnedStageAllWidth - gameData.RunedDistance + expectedFloor.xFix;
        nextFloorPositionY = startBackX;
        float backDis = startBackX;
        float floorWidth = expectedFloor.width;

        int backFloorNum = Mathf.CeilToInt(backDis / floorWidth);
        for(int i = 0; i < backFloorNum; i++) {
            Floor newFloor = (Floor)ObjectFactory.CreateObject(expectedFloor, gameMain.elementLayer);
            Transform newFloorTransform = newFloor.transform;
            newFloorTransform.localScale = Vector3.one;

            _tempfloat = backDis - floorWidth * (i + 1);
            floorCreatedNum++;

            newFloor.SetFloor(0, gameMain.currentStage.themeID);
            newFloor.SetPosition(new Vector2(_tempfloat, 0));
            AddElementOnMoveList(newFloor);
        }

        if(nextFloorIndex >= currentStageData.floorIDs.Length) {
            StartInfiniteRefreshFloor();
        }
    }

    /// <summary>
    /// Stages the clear by mission.
    /// </summary>
    /// <param name="success">If set to <c>true</c> success.</param>
    public void StageClearByMission(bool success) {
        // The mission result is stored before the game ends, so the end screen can read it.
        gameData.overMission = success;
        gameMain.MGameOver();
    }

    public void StageClearWaitExit() {
        gameMain.MGameOver();
    }

    /// <summary>
    /// Checks the role hit item.
    /// </summary>
    public void CheckRoleHitItem() {
        // The pet's rect counts only while its magnet is open; without a pet, an empty rect is
        // used. The backwards walk means items leaving the list during RoleHitItem do not cause
        // others to be skipped.
        Rect roleRect = gameMain.Player.GetRectOnWorld(RoleHitTestType.Normal);

        bool petOpen = gameMain.currentPet == null ? false : gameMain.currentPet.magentOpening;
        Rect petRect = gameMain.currentPet == null ? new Rect(0, 0, 0, 0) : gameMain.currentPet.GetRectOnWorld();
        for(int i = onSceneItems.Count - 1; i >= 0; i--) {
            if(onSceneItems[i].isActived) {
                if(VTools.CheckRectIntersect(onSceneItems[i].GetRectOnWorld(), roleRect) || (petOpen && VTools.CheckRectIntersect(onSceneItems[i].GetRectOnWorld(), petRect))) {
                    RoleHitItem(onSceneItems[i]);
                }
            }
        }
    }

    /// <summary>
    /// Checks the role hit obstacle.
    /// </summary>
    public void CheckRoleHitObstacle() {
        Rect roleRect = gameMain.Player.GetRectOnWorld(RoleHitTestType.Normal);
        for(int i = onSceneObstacles.Count - 1; i >= 0; i--) {
            // An obstacle using sprite hit rects is hit if any of its rects meets the role's rect.
            // The inner loop breaks after the first match, so each obstacle reacts at most once
            // per check.
            if(onSceneObstacles[i].useXSpriteHitRect) {
                if(onSceneObstacles[i].hitActivated) {
                    Rect[] obRects = onSceneObstacles[i].GetHitRectsOnWorld();
                    for(int j = 0; j < obRects.Length; j++) {
                        if(VTools.CheckRectIntersect(obRects[j], roleRect)) {
                            ObstacleHitRole(gameMain.Player, onSceneObstacles[i]);
                            break;
                        }
                    }                 
                }
            } else {
                if(onSceneObstacles[i].hitActivated && VTools.CheckRectIntersect(onSceneObstacles[i].GetRectOnWorld(), roleRect)) {
                    ObstacleHitRole(gameMain.Player, onSceneObstacles[i]);
                }
            }           
        }
    }

    /// <summary>
    /// Checks the role buttle hit.
    /// </summary>
    public void CheckRoleButtleHit() {
        // Each bullet tests itself against the full obstacle list.
        for(int i = onSceneButtles.Count - 1; i >= 0; i--) {
            onSceneButtles[i].HitTest(onSceneObstacles);
        }
    }

    public void CheckRoleHitDokodemoTransfer() {
        Rect roleRect = gameMain.Player.GetRectOnWorld(RoleHitTestType.Normal);
        for(int i = onSceneDokodemoTransfer.Count - 1; i >= 0; i--) {
            DokodemoTransfer trans = onSceneDokodemoTransfer[i];
            // Transfers spawned in RefreshMapData carry DokodemoTransferHitRoleHandleForNormal as
            // their hit handler.
            if(trans.hitActivated && VTools.CheckRectIntersect(trans.GetRectOnWorld(), roleRect)) {
                trans.HitRole();
            }
        }
    }

    /// <summary>
    /// normal 碰到传送门的回调
    /// </summary>
    /// <param name="doko"></param>
    void DokodemoTransferHitRoleHandleForNormal(DokodemoTransfer doko) {
        // Ignored while the role is a soul. On entry, the carnival chance resets to 0 and the
        // entered count rises, which also stops further spawns once it reaches carnivalCount. The
        // pet switches to low flight and all buffs are cleared. A roll below carnivalBossPercent
        // requests the boss carnival state; otherwise bonus time is requested. Either request is
        // applied in the next Update.
        if (!gameMain.Player.IsSouling) {
            activatedDokodemoTranser = doko;

            // 设置宠物飞行
            if(gameMain.currentPet != null) {
                gameMain.currentPet.LowPositionEnabled(true);
            }

            // 清空当前的几率
            nowCarnivalPercent = 0;

            // 进入过的次数加一
            enteredCarnivalTimes ++;

            gameMain.nowCarnivaling = true;

            // 清除所有buff
            gameMain.Player.ClearAllBuff();

            // 记录狂欢次数
            gameData.saveInfo_CARNIVAL_COUNT++;

            AudioManager.Instance().Play(AudioIDManager.Single.enterDokodemoDoorAudio);

            // 检测是否是boss狂欢
            if (UnityEngine.Random.Range(0, 1f) < gameData.carnivalBossPercent) {
                EnterCarnialBoss();
                gameData.saveInfo_BOSS_CARNIVAL_COUNT++;
            } else {
                EnterBonusTime();
            }
        }
    }

    /// <summary>
    /// 角色触碰道具
    /// </summary>
    /// <param name="item"></param>
    public void RoleHitItem(ItemBase item) {
        // A dead role picks up nothing. Each grouped item adds its score divided by 200. The bonus
        // is paid once, when the pick count equals the group size, truncated to an int; four items
        // of score 100 pay 2 points on the fourth pick.
        if(!gameMain.Player.IsDead) {
            if (item.isStageItem) {
                gameData.pickStageItemNum++;
            }
            
            item.PickItem();


            if (item.groupKey != 0) {
                // ItemGroup is a struct, so the changed copy must be written back to the
                // dictionary.
                ItemGroup info = itemGroupInfo[item.groupKey];
                info.getNum++;
                info.addSorce += item.GetItemScore()/200f;
                itemGroupInfo[item.groupKey] = info;

                if (info.getNum == info.count) {
                    int gs = (int)info.addSorce;
                    gameData.Once_score += gs;
                    GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowGroupBonusTips(gs.ToString());
                }

            }

            if(item.doraemonPlayAnima && gameMain.currentPet != null) {
                gameMain.currentPet.PlayUseItemAction();
            }
        }       
    }

    /// <summary>
    /// Obstacles the hit role.
    /// </summary>
    /// <param name="role">Role.</param>
    /// <param name="obstacle">Obstacle.</param>
    void ObstacleHitRole(GameCharacter role, ObstacleBase obstacle) {
        // Collisions count only in the normal, boss and bonus states and while the role is not
        // paused. The obstacle's own HitRole chooses the reaction.
        if((nowState != GameFlowState.normal && nowState != GameFlowState.bossMode && nowState != GameFlowState.bonustime) || role.isRolePause) {
            return;
        }

        obstacle.HitRole(gameMain.Player);
    }

    public void ObstacleAttackRole(GameCharacter role, ObstacleBase obstacle) {
        // Transparent obstacles and an unbeatable role are ignored. The block chance is the global
        // chance plus the role's, compared with Random.value in 0..1; 0.1 + 0.15 blocks about a
        // quarter of hits, and a sum of 1 or more blocks nearly all of them. Unblocked hits call
        // AttackPlayer and add to the hurt count.
        if(obstacle.IsTransparent() || role.powerStateArray[(int)RolePowerType.Unbeattable] != 0) {
            return;
        }

        if(gameData.blockingChance + gameData.GetCurrectRoleData().roleBlockingtProb > UnityEngine.Random.value) {
            BlockObstacle(role, obstacle);
        } else {
            AttackPlayer(role, obstacle.attack);
            gameData.hurtNumber++;
        }
    }

    void BlockObstacle(GameCharacter role, ObstacleBase obstacle) {
        Transform obsTf = obstacle.transform;
        // The effect appears halfway between the role and the obstacle in x, 50 above the role's
        // middle height. Making the obstacle transparent makes later attack and stem checks skip
        // it.
        float effPosX = role.GetPosition().x + (obsTf.localPosition.x - role.GetPosition().x) * 0.5f;
        float effPosY = role.GetPosition().y + role.height * 0.5f + 50;

        if(gameMain.blockEffect) {
            Effect blockEf = ObjectFactory.CreateObject(gameMain.blockEffect, gameMain.effectLayer) as Effect;
            blockEf.transform.localPosition = new Vector2(effPosX, effPosY);
            blockEf.StartEffect();
        }

        obstacle.Transparent();
    }

    /// <summary>
    /// Obstacles the sprungoff role.
    /// </summary>
    /// <param name="role">Role.</param>
    /// <param name="targetY">Target y.</param>
    /// <param name="speed">Speed.</param>
    public void ObstacleSprungoffRole(GameCharacter role, float upSpeed, bool spring = false) {
        role.PassiveJump(upSpeed, spring);
    }

    public void ObstacleSprungoffRoleForQuickFall(GameCharacter role, Vector2 pos, string obstalceID) {
        // A quick-fall kill bounces the role at a fixed speed, drops the obstacle's prize set for
        // the current combo level and counts the kill.
        role.PassiveJump(gameMain.RoleQuickFallKillUpSpeed, false);

        FallCoinForObstacle(pos, obstalceID);

        gameData.saveInfo_QuickFallKillCount++;
    }

    public void ObstacleStemRole(GameCharacter role, ObstacleBase ob) {
        if(ob.IsTransparent()) {
            return;
        }

        // Uses the same block roll as ObstacleAttackRole. An unblocked stem pushes the role back
        // by this frame's distance, which cancels its forward move, and sets both stem flags.
        if(gameData.blockingChance + gameData.GetCurrectRoleData().roleBlockingtProb > UnityEngine.Random.value) {
            BlockObstacle(role, ob);
        } else {
            role.CacheTransform.Translate(new Vector2(-distanceForTheFrame, 0));
            roleStemed = true;
            roleStemedThisFrame = true;
        }
    }

    /// <summary>
    /// Obstacles the bounce role.
    /// </summary>
    /// <param name="role">Role.</param>
    /// <param name="speedX">Speed x.</param>
    public void ObstacleBounceRole(GameCharacter role, ObstacleBase ob) {
        role.Bounce();
    }

    /// <summary>
    /// Des the role out scale.
    /// </summary>
    /// <param name="role">Role.</param>
    public void RoleDropOutScreen(GameCharacter role) {
        // Falls during bonus time are ignored. The first fall in a flow uses up the single
        // probability roll; if a pet is present and the roll is below probDropSaveOnceProb, the
        // role is rescued. Later falls skip that roll even if it failed. After that, a pet plus
        // any remaining pet or general save charge rescues the role; otherwise HP is set to 0 and
        // an active soul is ended.
        if(nowState == GameFlowState.bonustime) {
            return;
        }

        gameData.saveInfo_IN_TO_DEEP++;

        if (!probDropSaveOnceUsed) {
            probDropSaveOnceUsed = true;
            if (gameMain.currentPet != null && UnityEngine.Random.Range(0f, 1f) < gameData.probDropSaveOnceProb) {
                role.ClearGravity();
                SavedPlayer(role);
                return;
            }
        }


        if(gameMain.currentPet == null || (gameData.dropSaveForPet == 0 && gameData.dropSave == 0)) {
            if(role.IsSouling) {
                role.SoulOver();
            }
            gameData.Once_hp = 0;
        } else {
            role.ClearGravity();
            SavedPlayer(role);
        }
    }

    /// <summary>
    /// Any positive attack costs exactly 1 HP, whatever its size, and a shield is removed instead
    /// of taking HP. The injured reaction and the hurt count apply only while HP stays above 0, so
    /// a killing hit does not play the injured reaction.
    /// </summary>
    public void AttackPlayer(GameCharacter role, float attack) {
        if(!gameMain.testUnlimitedHp) {
            if(role.Sheilding) {
                role.RemoveSheild();
            } else {
                gameData.Once_hp -= attack > 0 ? 1 : 0;
            }
        }

        //只有没死的时候才有伤害状态
        if(gameData.Once_hp > 0) {
            role.Injured();
            gameData.saveInfo_HURT_COUNT++;
        }
    }


    /// <summary>
    /// Battles the hit obstacle.
    /// </summary>
    /// <param name="buttle">Buttle.</param>
    /// <param name="obstacle">Obstacle.</param>
    public void BattleHitObstacle(Buttle buttle, ObstacleBase obstacle) {
        obstacle.Damage();
    }

    /// <summary>
    /// 生成掉落的物品雨
    /// </summary>
    /// <param name="fallPoint"></param>
    /// <param name="itemIDs"></param>
    public void FallCoin(Vector2 fallPoint, string[] itemIDs) {
        // Spreads items over a fan of itemRubberBandAngel degrees centred on 0, giving each item
        // its own slice. Alternating items take near or far distances, and which parity is near is
        // chosen at random. With 90 degrees and 3 items, the slices are 15..45, -15..15 and
        // -45..-15. Each item starts at fallPoint and follows a rubber-band path to its target.
        int count = itemIDs.Length;
        float angelDifferences = gameMain.itemRubberBandAngel / count;
        float baseAngel = gameMain.itemRubberBandAngel * 0.5f;
        int leftAngelOrRight = UnityEngine.Random.Range(0f, 1f)<0.5f ? 0 : 1;
        float distanceRandomMin = gameMain.itemRubberBandDistanceRange.x;
        float distanceRandomMax = gameMain.itemRubberBandDistanceRange.y;
        float distanceRandomHalf = distanceRandomMin + (distanceRandomMax - distanceRandomMin) * 0.5f;
        float forwardTime = gameMain.itemRubberBandForwardTime;
        float stopTime = gameMain.itemRubberBandStopTime;
        float backTime = gameMain.itemRubberBandBackTime;

        for (int i = 0; i < count; i++)
		{
            ItemBase item = (ItemBase)ObjectFactory.CreateObject(gameMain.resourcesLoader.GetItemPrefab(itemIDs[i]), gameMain.elementContainer);
            item.CacheTranform.localPosition = fallPoint;
            item.itemID = itemIDs[i];
            AddElementOnMoveList(item);
            float useAngel = UnityEngine.Random.Range(baseAngel-angelDifferences*(i), baseAngel-angelDifferences*(i+1));
            float userDistance = i % 2 == leftAngelOrRight ? UnityEngine.Random.Range(distanceRandomMin, distanceRandomHalf) : UnityEngine.Random.Range(distanceRandomHalf, distanceRandomMax);
            // The target is a vector of the chosen length rotated about the z axis by the chosen
            // angle, then offset from fallPoint.
            Vector2 myTarget = (Vector2)fallPoint + (Vector2)(Quaternion.Euler(0, 0, useAngel) * new Vector3(userDistance, 0, 0));
            item.StartRubberBandTracing(myTarget, forwardTime, stopTime, backTime);
		}
    }

    /// <summary>
    /// 在障碍物坐标生成掉落的物品雨
    /// </summary>
    /// <param name="fallPoint"></param>
    /// <param name="obstalceID"></param>
    public string[] FallCoinForObstacle(Vector2 fallPoint, string obstalceID) {
        // The prize table is chosen by the current combo. A combo of at least comboLevel3 uses
        // level 3, at least comboLevel2 uses level 2, and anything lower uses level 1. An empty id
        // returns an empty array and drops nothing.
        string[] getItems;
        if (!string.IsNullOrEmpty(obstalceID)) {
            if (currectComboNumber >= gameData.comboLevel3) {
                getItems = gameData.obstacleData_quickFallPrize_lv3[obstalceID];
            } else if (currectComboNumber >= gameData.comboLevel2) {
                getItems = gameData.obstacleData_quickFallPrize_lv2[obstalceID];
            } else {
                getItems = gameData.obstacleData_quickFallPrize_lv1[obstalceID];
            }

            FallCoin(fallPoint, getItems);
        } else {
            getItems = new string[0];
        }

        return getItems;
    }

    /// <summary>
    /// Adds the element on move list.
    /// </summary>
    /// <param name="t">T.</param>
    public void AddElementOnMoveList(IMoveObject t) {
        // There is no duplicate check here, unlike the movement, obstacle and transfer lists. An
        // object added twice would be moved twice per frame.
        moveObjects.Add(t);
    }

    /// <summary>
    /// Removes the element on move list.
    /// </summary>
    /// <param name="t">T.</param>
    public void RemoveElementOnMoveList(IMoveObject t) {
        if(moveObjects.Contains(t)) {
            moveObjects.Remove(t);
        }
    }

    /// <summary>
    /// Removes all element on move list.
    /// </summary>
    public void RemoveAllElementOnMoveList() {
        // Deletes every stage node, then clears the whole list. Movers that are not stage nodes
        // are dropped from the list without being deleted.
        for(int i = moveObjects.Count - 1; i >= 0; i--) {
            StageNodeBase snb = moveObjects[i] as StageNodeBase;
            if(snb != null) {
                ObjectFactory.DeteleObject(snb);
            }
        }

        moveObjects.Clear();
    }

    /// <summary>
    /// Gets the on scene move list.
    /// </summary>
    /// <returns>The on scene move list.</returns>
    public List<IMoveObject> GetOnSceneMoveList() {
        // Returns the live list, so changes made by the caller affect scrolling directly.
        return this.moveObjects;
    }

    /// <summary>
    /// Adds the element on movement stage list.
    /// </summary>
    /// <param name="st">St.</param>
    public void AddElementOnMovementStageList(StageNodeBase st) {
        if(!movementNodes.Contains(st)) {
            movementNodes.Add(st);
        }
    }

    /// <summary>
    /// Removes the element on movement stage list.
    /// </summary>
    /// <param name="st">St.</param>
    public void RemoveElementOnMovementStageList(StageNodeBase st) {
        if(movementNodes.Contains(st)) {
            movementNodes.Remove(st);
        }
    }

    public void AddItemAtSceneitemList(ItemBase item)
    {
        onSceneItems.Add(item);
    }
    
    public void RemoveItemAtSceneitemList(ItemBase item)
    {
        onSceneItems.Remove(item);
    }

    public List<ItemBase> GetOnSceneItemList() {
        return onSceneItems;
    }

    /// <summary>
    /// The obstacle and transfer lists reject duplicates; the item, floor and bullet lists do not.
    /// </summary>
    public void AddObstacleAtSceneObstacleList(ObstacleBase ob) {
        if (!onSceneObstacles.Contains(ob)) {
            onSceneObstacles.Add(ob);
        }
    }

    public void RemoveObstacleAtSceneObstacleList(ObstacleBase ob) {
        if (onSceneObstacles.Contains(ob)) {
            onSceneObstacles.Remove(ob);
        }
    }

    public List<ObstacleBase> GetOnSceneObstacleList() {
        return onSceneObstacles;
    }

    public void AddDokodemoTransferAtList(DokodemoTransfer dd) {
        if (!onSceneDokodemoTransfer.Contains(dd)) {
            onSceneDokodemoTransfer.Add(dd);
        }
    }

    public void RemoveDokodemoAtList(DokodemoTransfer dd) {
        if (onSceneDokodemoTransfer.Contains(dd)) {
            onSceneDokodemoTransfer.Remove(dd);
        }
    }

    public float GetDistanceOnCurrectStage() {
        // Stage-local distance, the same value the spawn loops in RefreshMapData compare against.
        return gameData.RunedDistance - runnedStageAllWidth;
    }

    public void AddFloorAtSceneFloorList(Floor floor) {
        onSceneFloors.Add(floor);
    }

    public void RemoveFloorAtSceneFloorList(Floor floor) {
        onSceneFloors.Remove(floor);
    }

    public List<Floor> GetOnSceneFloorList() {
        return onSceneFloors;
    }

    /// <summary>
    /// Adds the buttle at scene buttles list.
    /// </summary>
    /// <param name="buttle">Buttle.</param>
    public void AddButtleAtSceneButtlesList(Buttle buttle) {
        onSceneButtles.Add(buttle);
    }

    /// <summary>
    /// Removes the buttle at scene buttles list.
    /// </summary>
    /// <param name="buttle">Buttle.</param>
    public void RemoveButtleAtSceneButtlesList(Buttle buttle) {
        onSceneButtles.Remove(buttle);
    }

    /// <summary>
    /// Gets the on scene buttle list.
    /// </summary>
    /// <returns>The on scene buttle list.</returns>
    public List<Buttle> GetOnSceneButtleList() {
        return onSceneButtles;
    }

    /// <summary>
    /// Gets the flow state.
    /// </summary>
    /// <returns>The flow state.</returns>
    public GameFlowState GetFlowState() {
        return nowState;
    }

    public int GetCurrentStageTremeID() {
        return currentStageTremeID;
    }

    void SavedPlayer(GameCharacter role) {
        StartCoroutine(Coro_SavedPlayer(role));
    }

    IEnumerator Coro_SavedPlayer(GameCharacter role) {
        // The pet charge is used before the general one, and nothing is used when both are 0, as
        // can happen after the one-time probability rescue. After 0.5 s the paused role is lifted
        // at twice roleUpSpeed per second until its y passes 300. After another 0.3 s it gets
        // unbeatable and floor-repair buffs and regains gravity.
        role.WaitSave();

        if(gameData.dropSaveForPet > 0) {
            gameData.dropSaveForPet--;
        } else if(gameData.dropSave > 0) {
            gameData.dropSave--;
        }

        role.isRolePause = true;
        gameMain.currentPet.GotoPullRole();

        yield return new WaitForSeconds(0.5f);

        Transform playerTrans = role.transform;
        while(true) {

            playerTrans.localPosition += Vector3.up * gameMain.roleUpSpeed * 2 * Time.deltaTime;

            if(playerTrans.localPosition.y > 300) {
                break;
            }

            yield return 0;
        }

        yield return new WaitForSeconds(0.3f);

        gameMain.currentPet.ExitPullRole();
        role.isRolePause = false;
        role.ExitSave();
        role.AddUnbeatableBuff();
        role.AddRepairFloorBuff();
        role.RegainGravity();
    }

    public void DamageAllObstacle()
    {
        List<ObstacleBase> aryOb = GetOnSceneObstacleList();
        for (int i = aryOb.Count - 1; i >= 0; i--)
        {
            // Only obstacles whose x lies strictly between 0 and 1136 are damaged. The backwards
            // walk means removals during Damage do not cause others to be skipped.
            if(aryOb[i].CacheTranform.localPosition.x > 0 && aryOb[i].CacheTranform.localPosition.x < 1136)
            {
                aryOb[i].Damage();
            }
        }
    }

    #region 召唤小叮当

    IEnumerator ienum_SJerry;

    public void StartSJerry(int radius,string[] baseIDs,string sjerryID, Effect chang) {
        // Starts only when no run is active. Calls made while running ignore their arguments until
        // StopSJerry clears the handle.
        if(ienum_SJerry == null) {
            ienum_SJerry = Coro_SJerryUpdate(radius, baseIDs, sjerryID, chang);
            StartCoroutine(ienum_SJerry);
        }
    }

    public void StopSJerry() {
        StopCoroutine(ienum_SJerry);
        ienum_SJerry = null;
    }

    /// <summary>
    /// Every 0.05 s the radius grows by 50, up to radius; 200 is reached after four ticks. Each
    /// item in Node state whose id is in baseIDs and lies within that radius of the role's centre
    /// is replaced by a new sjerryID item at the same position and scale. The loop never ends on
    /// its own.
    /// </summary>
    IEnumerator Coro_SJerryUpdate(int radius, string[] baseIDs, string sjerryID, Effect chang) {
        float currectRadius = 0;
        float frameTime = 0.05f;

        while(true) {
            currectRadius = Mathf.Clamp(currectRadius + frameTime * 1000, 0, radius);
            int count = onSceneItems.Count;
            Vector2 rolPos = gameMain.Player.GetCenterForLocal();
            float sqrRadius = currectRadius * currectRadius;
            // The count is taken before the loop, which runs downward. Replacements appended to
            // the list are therefore not revisited in this pass, and deleting an original does not
            // cause an unvisited item to be skipped.
            for(int i = count - 1; i >= 0; i--) {
                ItemBase rawItem = onSceneItems[i];
                if(CheckContainID(baseIDs, rawItem.itemID) && rawItem.nowAffectedType == ItemBase.AffectedType.Node) {

                    if((rawItem.GetPosition() - rolPos).sqrMagnitude <= sqrRadius) {

                        ItemBase prefab = gameMain.resourcesLoader.GetItemPrefab(sjerryID);
                        ItemBase newItem = ObjectFactory.CreateObject(prefab, gameMain.elementLayer) as ItemBase;
                        Transform nitf = newItem.transform;
                        Transform oldTf = rawItem.Transform;
                        nitf.localScale = oldTf.localScale;

                        nitf.localPosition = oldTf.localPosition;
                        newItem.itemID = sjerryID;
                        AddElementOnMoveList(newItem);
                        AddItemAtSceneitemList(newItem);
                        ObjectFactory.DeteleObject(rawItem);

                        if(gameData.effectOn && chang)
                        {
                            Effect effect = ObjectFactory.CreateObject(chang, nitf) as Effect;
                            Transform eftf = effect.transform;
                            eftf.localPosition = Vector2.zero;
                            eftf.localScale = Vector3.one;
                            effect.StartEffect();
                        }

                        // Tweens the new item from twice its scale back to its current scale.
                        HOTween.From(nitf, 0.25f, new TweenParms().Prop("localScale", nitf.localScale * 2).Ease(EaseType.EaseOutBack));
                    }
                }

            }

            yield return new WaitForSeconds(frameTime);
        }
    }

    /// <summary>
    /// Exact match by linear scan; an empty array returns false.
    /// </summary>
    bool CheckContainID(string[] ids, string id) {
        for (int i = 0; i < ids.Length; i++)
        {
            if (ids[i] == id) {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region 小黄文
    IEnumerator RepairFloorCoroFunction;

    public void StartRepairFloor() {
        if(RepairFloorCoroFunction == null) {
            RepairFloorCoroFunction = Coro_RepairFloorUpdate();
            StartCoroutine(RepairFloorCoroFunction);
        }
    }

    public void StopRepairFloor() {
        StopCoroutine(RepairFloorCoroFunction);
        RepairFloorCoroFunction = null;
    }

    /// <summary>
    /// Every 0.3 s, fills gaps in the ground with cloud floors on a 124-unit grid. With no floors
    /// at all, one cloud floor goes at -RunedDistanceAll % 124, which lies in (-124, 0]; 300 gives
    /// -52. That floor is aligned so its left edge is at the role's start height.
    /// </summary>
    IEnumerator Coro_RepairFloorUpdate() {
        while(true) {
            List<Floor> floors = onSceneFloors;

            float sakl = 1e8f;
            int id = -1;

            //如果当前地图只有猴子(例如在猴子屋)
            if(floors.Count == 0)
            {
                float tX = -gameData.RunedDistanceAll % 124;
                
                Floor prefab = gameMain.resourcesLoader.GetFloorPrefab(0, 0);

                Floor fl = (Floor)ObjectFactory.CreateObject(prefab, gameMain.elementLayer);
                Transform fltf = fl.transform;
                fltf.localScale = Vector3.one;
                fl.SetCloudFloor();
                fl.SetPosition(new Vector2(tX, gameMain.roleBebinPosition.y - fl.GetLeftHorizontalPointY()));
                AddElementOnMoveList(fl);
            }

            // Floor x positions are snapshotted here, so floors created later in this pass are not
            // part of the gap test.
            float[] fxs = new float[floors.Count];

            for(int i = 0; i < floors.Count; i++) {
                fxs[i] = floors[i].CacheTranform.localPosition.x;
                if(fxs[i] < sakl) {
                    sakl = fxs[i];
                    id = i;
                }
            }

            //如果当前场景地图有大于等于1块地图
            if(id != -1) {
                // The grid starts at the leftmost floor's x, shifted into (-124, 0] by whole
                // steps, and covers slots up to 1200. A leftmost x of 200 gives 200 - 2*124 = -48
                // and floor((1200 + 48)/124) = 10 slots.
                float lx = sakl - Mathf.CeilToInt(sakl / 124) * 124;
                float fc = Mathf.FloorToInt((1200 - lx) / 124);

                // ty tracks the ground height at the right edge of the previous slot, starting
                // from the leftmost floor.
                float ty = floors[id].CacheTranform.localPosition.y + floors[id].GetRightHorizontalPointY();

                for(int a = 0; a < fc; a++) {
                    bool haved = false;
                    for(int i = 0; i < fxs.Length; i++) {
                        // A slot counts as filled when a floor's x is within half a step of it and
                        // that floor's left edge is no more than 150 above the current height. The
                        // height then follows that floor's right edge. An empty slot gets a cloud
                        // floor whose left edge sits at the current height.
                        if(fxs[i] > lx + (a-0.5f) * 124 && fxs[i] < lx + (a + 0.5f) * 124) {
                            if(ty + 150 >= floors[i].CacheTranform.localPosition.y + floors[i].GetLeftHorizontalPointY()) {
                                haved = true;
                                ty = floors[i].CacheTranform.localPosition.y + floors[i].GetRightHorizontalPointY();
                                break;
                            }
                        }
                    }

                    if(!haved) {
                        Floor prefab = gameMain.resourcesLoader.GetFloorPrefab(0, 0);

                        Floor fl = (Floor)ObjectFactory.CreateObject(prefab, gameMain.elementLayer);
                        Transform fltf = fl.transform;
                        fltf.localScale = Vector3.one;
                        fl.SetCloudFloor();
                        fl.SetPosition(new Vector2(lx + a * 124, ty - fl.GetLeftHorizontalPointY()));
                        AddElementOnMoveList(fl);
                    }
                }
            }

            yield return new WaitForSeconds(0.3f);
        }
    }
    #endregion

    #region 机构死亡

    public void OnPlayerHPZero() {
        GameCharacter role = gameMain.Player;
        // HP zero is ignored during Rush power, a dead dash or while the role is a soul. A
        // carnival death runs only the carnival callback; any other death goes through PlayerDie.
        if(role.powerStateArray[(int)RolePowerType.Rush] == 0 && !gameMain.CurrentRoleDeadDashing && !role.IsSouling) {
            if(gameMain.nowCarnivaling) {
                PlayerCarnivalDie();
            }else{
                PlayerDie();
            }
        }
    }

    void PlayerDie() {
        dieTimer = 0;

        GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_HideHpHelo();

        gameMain.RoleHideWindline();

        if(gameMain.currentPet != null) {
            gameMain.currentPet.EnterRoleDeadMode();
        }

        // In normal state with no earlier soul, the stage id and the role's stage-local x are
        // recorded. That x is the distance into the stage plus the role's screen x.
        if (!roleSouled && nowState == GameFlowState.normal && gameMain.stageIDs.Count > 0) {
            string id = gameMain.stageIDs[gameMain.currentStageOrder];
            int xCoord = (int)(gameData.RunedDistance - runnedStageAllWidth + gameMain.Player.GetPosition().x);
            gameData.saveInfo_RoleLoseInfo.Add(new RoleLosePosition(id, xCoord));
        }

        // 复活判定
        if(gameData.soulTime > 0 && gameMain.Player.GetPosition().y > 0) {
            gameMain.Player.Die(true);
            Invoke("PlayerSoul", 1f);
        } else if(gameData.rebornNumberTimes > 0 && gameMain.Player.GetPosition().y > 0) {
            gameMain.Player.Die(true);
            Invoke("PlayerReborn", 1);
        } else {
            gameMain.Player.Die(false);
            roleSouled = false;
            if (gameData.gameMode == GameData.GAME_MODE_PVP && gameData.currectUsedRoleSuffix < gameData.roleDatas.Length - 1) {
                 StartCoroutine(VTools.WaitInvoke(1f, PlayerRelay));
            } else {
                if((gameData.gameMode == GameData.GAME_MODE_NORMAL || gameData.gameMode == GameData.GAME_MODE_MISSION) && gameMain.reviveNumber < gameData.GetCurrectRoleData().reviveNeeded.Length) {
                    // freeRevive 1 shows the relive board, 2 revives on the next frame, and any
                    // other value plays the coin rain followed by the gift board.
                    if(gameData.freeRevive == 1){
                        ShowReliveBoard();
                    }else if(gameData.freeRevive == 2){
                        StartCoroutine( VTools.WaitInvokeNextFrame(PlayerRevive));
                    }else{
                        StartCoroutine(Coro_FireRevieCoin());
                    }
                } else {
                    if(gameData.supStageClearAnima)
                    {
                        StartCoroutine(VTools.WaitInvoke(2, () => {
                            GameEventCanter.GetInstance().TriggerEvent_MGame_StartStageClearMask(gameData.stageClearMaskTime);
                        }));
                    }
                    StartCoroutine(VTools.WaitInvoke(3, GameOverGotoNextSurface));
                }
            }
        }
    }

    public void SaveCurrectRoleDistance() {
        // Credits the distance run since the last call to the current role. A total of 5000 with
        // 3000 at the previous call adds 2000, and the marker moves to 5000 for the next call.
        float regDis = gameData.RunedDistanceAll - frontRoleRunDistanced;
        frontRoleRunDistanced = gameData.RunedDistanceAll;
        GameData.GetInstance().roleRunDistances[GameData.GetInstance().currectUsedRoleSuffix] += regDis;
    }

    void PlayerCarnivalDie() {
        // Carnival deaths skip the revive logic: the role dies and the callback registered through
        // SetCarnivalDeadCallBack runs, if one is set.
        dieTimer = 0;
        gameMain.Player.Die(true);
        if(action_CarnivalDead != null) {
            action_CarnivalDead();
        }
    }

    public void SetCarnivalDeadCallBack(Action callback) {
        action_CarnivalDead = callback;
    }

    public void ClearCarnivalDeadCallBack() {
        action_CarnivalDead = null;
    }

    /// <summary>
    /// Picks 40 of the 55 cells of an 11 by 5 grid without repeats, one every 0.02 s. Cell sizes
    /// use integer division: 1036/11 = 94 and 460/5 = 92. Cell 23 is column 1, row 2, giving x
    /// between about 158 and 224 and y = 140 + 46 + 2*92 = 370. After 2 s, the gift board opens for
    /// the next revive and its cost.
    /// </summary>
    IEnumerator Coro_FireRevieCoin() {
        int row = 11;
        int col = 5;
        int count = col * row;

        List<int> lotteryArray = new List<int>();
        for(int i = 0; i < count; i++) {
            lotteryArray.Add(i);
        }

        float gridW = 1036 / row;
        float gridH = 460 / col;

        int shownCount = 40;
        while(shownCount > 0) {
            shownCount--;

            int index = UnityEngine.Random.Range(0, lotteryArray.Count);
            int id = lotteryArray[index];
            lotteryArray.RemoveAt(index);
            Vector2 pos = new Vector2(50 + (UnityEngine.Random.Range(0.15f, 0.85f) * gridW) + (id % row * gridW), 140f + 0.5f * gridH + (id / row * gridH));

            CreateOneRevieCoin(pos);
            yield return new WaitForSeconds(0.02f);
        }

        yield return new WaitForSeconds(2f);
        ShowReliveGiftBoard(gameMain.reviveNumber + 1, gameData.GetCurrectRoleData().reviveNeeded[gameMain.reviveNumber], int.Parse(gameData.GetCurrentRoleID()));
    }

    void CreateOneRevieCoin(Vector2 pos) {
        // Random.Range with int bounds excludes the upper bound, so the coin id is 1 or 2. The
        // coin starts at x -100 on its target row and flies with a shake to its target x.
        ItemBase item = GameIdManager.CtreateItemFromRuntime(gameMain, UnityEngine.Random.Range(1, 3));
        Transform itf = item.transform;
        itf.localScale = Vector3.one;

        lastItemOrder++;
        item.SetOrder(lastItemOrder);

        item.SetPosition(new Vector2(-100, pos.y));

        item.StartFlyShake(UnityEngine.Random.Range(20, 60), UnityEngine.Random.Range(0.5f, 2.5f), true, pos.x, UnityEngine.Random.Range(1.5f, 2.5f));
        AddElementOnMoveList(item);
    }

    public void ShowReliveBoard() {
        int rt = gameMain.reviveNumber;
        // The cost is 0 when the revive is free; otherwise it is reviveNeeded at the current
        // revive number. The board receives it as JSON of the form {"WaitTime":w,"ExpendCount":c}.
        int reviveExpend = gameData.freeRevive == 1 ? 0 : gameData.GetCurrectRoleData().reviveNeeded[rt];

        StringBuilder sb = new StringBuilder();
        sb.Append('{');
        sb.Append("\"WaitTime\":").Append(gameData.reviveWaitTime).Append(',');
        sb.Append("\"ExpendCount\":").Append(reviveExpend);
        sb.Append('}');

        // The handler is subscribed before the window opens and removed only by CloseReliveBoard,
        // which runs on Close or on a successful relive.
        GameEventCanter.GetInstance().Event_MGame_OnStrengthReliveHandle += OnStrengthReliveHandle;
        WindowsManager.Single.OpenWindow("ReliveWindow", sb.ToString(), (s) => {
            LitJson.JSONNode returnBack = LitJson.JSON.Parse(s);
            string click = returnBack["ButtonClick"].ToString();
            switch (click)
            {
            case "Relive":
                // The window is paused first. A free revive calls the handler directly; otherwise
                // the cost request is made and the window stays paused until
                // OnStrengthReliveHandle runs.
                WindowsManager.Single.PauseWindow("ReliveWindow", true);
                if (gameData.freeRevive == 1) {
                    OnStrengthReliveHandle(true);
                } else {
                    GameManager.tryCostReliveStrength(reviveExpend, int.Parse(gameData.GetCurrentRoleID()));
                }
                break;
            case "Close":
                CloseReliveBoard();
                if(gameData.supStageClearAnima)
                {
                    if (gameData.supStageClearAnima) {
                        GameEventCanter.GetInstance().TriggerEvent_MGame_StartStageClearMask(gameData.stageClearMaskTime);
                    }
                    StartCoroutine(VTools.WaitInvoke(1, GameOverGotoNextSurface));
                }else{
                    GameOverGotoNextSurface();
                }
                break;
            }
        });

    }

    void CloseReliveBoard() {
        GameEventCanter.GetInstance().Event_MGame_OnStrengthReliveHandle -= OnStrengthReliveHandle;
        WindowsManager.Single.CloseWindow("ReliveWindow");
    }

    void OnStrengthReliveHandle(bool succes) {
        // A failed payment only unpauses the window, so the board stays open for another choice.
        WindowsManager.Single.PauseWindow("ReliveWindow", false);
        if(succes) {
            CloseReliveBoard();
            if(gameData.freeRevive == 0){
                gameData.saveInfo_DIAMOND_RESURRECT++;
            }
            PlayerRevive();
        }
    }

    public void ShowReliveGiftBoard(int relive_times, int relive_strength, int hero_index) {
        // The hide handler unsubscribes itself, so it fires once. A result of 1 means the gift was
        // bought and the role revives; any other result returns to the relive board.
        GameEventCanter.GetInstance().Event_MGame_OnReliveGiftBoardHide += OnReliveGiftBoardHide;
        GameManager.showReliveLayout(relive_times, relive_strength, hero_index);
    }

    void OnReliveGiftBoardHide(int i) {
        GameEventCanter.GetInstance().Event_MGame_OnReliveGiftBoardHide -= OnReliveGiftBoardHide;
        if(i == 1) {
            gameData.saveInfo_BUY_REVIVE_GIFT = true;
            PlayerRevive();
        } else {
            ShowReliveBoard();
        }
    }

    public float PlayerDieUpdate() {
        // Over the first second after death, the world slows linearly to a stop. dieTimer rises by
        // the frame time up to 1, and speed is the base speed times (1 - dieTimer); a base of 600
        // at 0.25 gives 450. The frame that reaches 1 has speed 0, so later calls return 0 and
        // only call Move(0). Gravity uses the full base speed throughout.
        if(dieTimer < 1) {
            dieTimer = Mathf.Clamp01(dieTimer + deltaTime);
            float speed = gameMain.GetNowBaseSpeed() * (1 - dieTimer);

            distanceForTheFrame = speed * deltaTime;

            gameData.RunedDistance += distanceForTheFrame;
            gameData.RunedDistanceAll += distanceForTheFrame;

            for(int i = moveObjects.Count - 1; i >= 0; i--) {
                moveObjects[i].Move(-distanceForTheFrame);
            }

            gameMain.Player.GravityUpdate(gameMain.GetNowBaseSpeed() * deltaTime);

            gameMain.currectBackground.BGUpdateForCustomSpeed(speed);
        } else {
            for(int i = moveObjects.Count - 1; i >= 0; i--) {
                moveObjects[i].Move(0);
            }

            gameMain.Player.GravityUpdate(gameMain.GetNowBaseSpeed() * deltaTime);
        }

        return distanceForTheFrame;
    }

    void PlayerReborn() {
        // Restores rebornHp, uses one reborn charge and grants an unbeatable buff.
        gameData.Once_hp = gameData.rebornHp;
        gameData.rebornNumberTimes --;
        

        gameMain.Player.Reborn();

        gameMain.Player.AddUnbeatableBuff();

        if(gameMain.currentPet != null) {
            gameMain.currentPet.ExitRoleDeadMode();
        }
    }

    void PlayerSoul() {
        // roleSouled stops a later death from recording a loss position, until a final death
        // clears it.
        roleSouled = true;
        gameMain.Player.Soul();

        if(gameMain.currentPet != null) {
            gameMain.currentPet.ExitRoleDeadMode();
        }
    }

    void GameOverGotoNextSurface() {
        // Marks the mission as not completed before ending the game.
        gameData.overMission = false;
        gameMain.MGameOver();
    }

    void PlayerRelay() {
        gameMain.PlayerRelay();
        gameMain.IsGamePause = false;
        if(gameMain.currentPet != null) {
            gameMain.currentPet.ExitRoleDeadMode();
        }
    }

    void PlayerRevive() {
        gameMain.PlayerRevive();
        gameMain.IsGamePause = false;
        // A revive restores HP to the full MaxHP.
        gameData.Once_hp = gameData.MaxHP;
        if(gameMain.currentPet != null) {
            gameMain.currentPet.ExitRoleDeadMode();
        }
    }

    void OnPlayerDash() {
        gameMain.PlayerDeadDash();
        gameMain.IsGamePause = false;
        if(gameMain.currentPet != null) {
            gameMain.currentPet.ExitRoleDeadMode();
        }
    }

    #endregion

    #region 游戏流程
    /// <summary>
    /// Enters the bonus time.
    /// </summary>
    public void EnterBonusTime() {
        EnterState(GameFlowState.bonustime);
    }

    public void EnterCarnialBoss() {
        EnterState(GameFlowState.enterBossCarinal);
    }

    /// <summary>
    /// Enters the boss mode and do not fly
    /// </summary>
    public void EnterBossMode() {
        SwitchState(GameFlowState.bossMode);
    }

    /// <summary>
    /// Enters the boss mode and change the next stage
    /// </summary>
    public void EnterBossModeAndChangeNextStage() {
        // EnterBossMode only requests the switch, which happens in the next Update. gameMain's
        // stage advances immediately, while this class's spawn cursors and stage data stay as they
        // are.
        EnterBossMode();
        gameMain.ChangeNextStage();
    }

    /// <summary>
    /// Enters the fly mode.
    /// </summary>
    public void EnterFlyMode() {
        // Same effect as EnterState(GameFlowState.flyMode).
        stateStack.Peek().nextState = GameFlowState.flyMode;
        stateStack.Peek().change = StateChange.Enter;
    }

    /// <summary>
    /// 开始库巴叔叔移动
    /// </summary>
    public void DoctorBeginEnterSky(Action comple) {
        // The doctor is shown, reset and placed at x 1200 on the role's start height before it
        // starts flying. The callback is passed on to the doctor.
        doctorObject.Show();
        doctorObject.Reset();
        doctorObject.cacheTransform.localPosition = new Vector2(1200, gameMain.roleBebinPosition.y);
        doctorObject.BeginFly(comple);
    }

    public void DoctorCallBoss(Action comple) {
        doctorObject.Show();
        doctorObject.Reset();
        doctorObject.cacheTransform.localPosition = new Vector2(1200, gameMain.roleBebinPosition.y);
        doctorObject.CallBoss(comple);
    }

    /// <summary>
    /// Enters the state.
    /// </summary>
    /// <param name="state">State.</param>
    public void EnterState(GameFlowState state) {
        // Only flags the current top state. Update applies the request after that state's next
        // StateUpdate, and a later request in the same frame overwrites an earlier one. The stack
        // must not be empty.
        stateStack.Peek().nextState = state;
        stateStack.Peek().change = StateChange.Enter;
    }

    /// <summary>
    /// Exits the state.
    /// </summary>
    public void ExitState() {
        stateStack.Peek().change = StateChange.Exit;
    }

    /// <summary>
    /// Switchs the state.
    /// </summary>
    /// <param name="state">State.</param>
    public void SwitchState(GameFlowState state) {
        stateStack.Peek().nextState = state;
        stateStack.Peek().change = StateChange.Switch;
    }

    /// <summary>
    /// Exits all state.
    /// </summary>
    public void ExitAllState() {
        // Exits states from the top down. Unlike the Exit case in Update, no state becomes current
        // afterwards.
        while(stateStack.Count > 0) {
            stateStack.Pop().Exit();
        }
    }
    #endregion

    #region 连击

    private void ComboInit(){
        // The combo window length comes from killComboMaxTime.
        comboMaxTime = gameData.killComboMaxTime;
    }

    private void ComboUpdate() {
        // Counts down only while positive, so ComboOver runs once when the window expires.
        if(comboRemainTime > 0){
            comboRemainTime -= Time.deltaTime;
            if(comboRemainTime<=0){
                comboRemainTime = 0;
                ComboOver();
            }
        }
    }

    private void ComboOver() {
        // A single hit gives no reward. Two or more hits pay round(n² × addedRoleSpeed × 0.2); 5
        // hits with 10 pay 50. The best combo is recorded, and the GUI, audio and effect play. The
        // count resets in every case.
        if(currectComboNumber > 1) {
            if(currectComboNumber > gameData.saveInfo_COMBO) {
                gameData.saveInfo_COMBO = currectComboNumber;
            }
            int soc = Mathf.RoundToInt(currectComboNumber * currectComboNumber * gameData.GetCurrectRoleData().addedRoleSpeed * 0.2f);
            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_CloseComboReward(soc);
            gameData.Once_score += soc;

            AudioManager.Instance().Play(AudioIDManager.Single.comboCostAudio);


            if(gameData.effectOn) {
                Effect_XSpritePlay eff = (Effect_XSpritePlay)ObjectFactory.CreateObject(gameMain.pickupEffect, gameMain.effectLayer);
                eff.CacheTranform.localPosition = gameMain.Player.GetCenterForLocal();
                eff.targetAction = 1;
                eff.StartEffect();
            }
        }
        currectComboNumber = 0;
    }

    /// <summary>
    /// 连击立刻结束
    /// </summary>
    private void ComboOverImmediate() {
        // Pays the same score and records the best combo, without GUI, audio or effect. FlowOver
        // uses it to settle a combo that is still open.
        if(currectComboNumber > 1) {
            if(currectComboNumber > gameData.saveInfo_COMBO) {
                GameData.GetInstance().saveInfo_COMBO = currectComboNumber;
            }
            int soc = Mathf.RoundToInt(currectComboNumber * currectComboNumber * gameData.GetCurrectRoleData().addedRoleSpeed * 0.2f);
            gameData.Once_score += soc;
            currectComboNumber = 0;
        }
    }

    public int ComboAddOne(){
        // Each kill restarts the timer at the full window. The combo tip is shown from the second
        // hit onward.
        currectComboNumber++;
        comboRemainTime = comboMaxTime;
        if(currectComboNumber > 1) {
            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ComboTipsText(currectComboNumber);
        }
        return currectComboNumber;
    }

    private int GetCurrectComboLv() {
        // Uses the same thresholds as FallCoinForObstacle. Level 3 is checked first, so
        // comboLevel3 is expected to be above comboLevel2.
        if(currectComboNumber >= gameData.comboLevel3) {
            return 3;
        } else if(currectComboNumber >= gameData.comboLevel2) {
            return 2;
        } else {
            return 1;
        }
    }
    #endregion

    // 组结构
    struct ItemGroup {
        /// <summary>
        /// count is the number of items in the group, getNum the number picked so far, and addSorce
        /// the accumulated bonus of score/200 per pick.
        /// </summary>
        public int count;
        public int getNum;
        public float addSorce;
    }

}
