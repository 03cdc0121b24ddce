/*
 * Loads and runs one round of the side-scrolling game, and serves as the scene-wide singleton that
 * other code reaches through GetInstance. StartLoad stores GameData and starts
 * Coro_MGameLoadAndInit. That coroutine builds the scene hierarchy and camera, reads the fight and
 * map JSON to choose stages for the current game mode, and creates backgrounds, screen effects,
 * role and pet instances, GUI pieces and pooled objects. It then waits for gameFlow's state load
 * and calls MGameStart. During play, the flow and other code call in to advance stages, swap
 * backgrounds, fade screen overlays, relay or revive the role and switch music. MGameOver tears
 * everything down and hands the result JSON to GameManager. Much state is shared across these
 * calls: gameData, the stage arrays and orders, Player, and the reference counters for background
 * fades.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// km游戏
/// </summary>
public class MGameMain : MonoBehaviour,ILoaderOnScene
{
    #region PROPERTY_STAGESPEED
    public float guiStartDashButtonShowTime = 5;
    public float guiRelayButtonShowTime = 5;
    #endregion
    /// <summary>
    /// Callback type passed to ChangeBackground and ChangeBackgroundByBossMode; it runs after the
    /// new background has been shown.
    /// </summary>
    public delegate void ChangeStageDelegate();

    //全局唯一性
    private static MGameMain instance;
    /// <summary>
    /// Created fresh from the Resources asset "ResourcesLoader" at the start of loading; its
    /// PrestrainAllResoures step runs later, once the scene objects exist.
    /// </summary>
    [HideInInspector]
    public ResourcesLoader resourcesLoader;
    //boss的道具
    public ItemBase[] bossItems;

    #region PATH_RESOURCES
    /// <summary>
    /// Resource paths are passed to Resources.Load; for example, bossHpSliderGuiPath and
    /// dokoModeTimerGuiPath are instantiated under guiPanel during loading.
    /// </summary>
    [Header("[资源路径]")]
    public string tutorialGuideFilePath;
    public string bossModeBackgroundPath;
    public string skybonusBackgroundPath;

    /// <summary>
    /// Indexed by each role's roleOrder from GameData, so there must be an entry for every
    /// roleOrder a run can contain, including one forced by a mission's compel_role.
    /// </summary>
    public string[] rolePaths;
    public string[] petUniqueSkillPaths;
    public string[] petUniqueSkillButtonPaths;
    public BossPath[] bossPaths;
    /// <summary>
    /// Loaded once per run; the single pet instance is placed at roleBebinPosition plus
    /// petPositionFromRole.
    /// </summary>
    public string petPath;
    public string doctorPaths;
    public string tutorialGuiPath;
    //Gui
    public string diamondLabelGuiPath;
    /// <summary>
    /// Instantiated under guiPanel at local (568, 40) and left inactive after loading.
    /// </summary>
    public string bossHpSliderGuiPath;
    /// <summary>
    /// Only instantiated when GameData.fightMaxTime is above zero.
    /// </summary>
    public string dokoModeTimerGuiPath;
    public string taskTipsGuiPath;
    #endregion

    #region PROEPRTY_LOAD
    /// <summary>
    /// Divides the camera x position and the overlay widths (568/gameScale, 570/gameScale,
    /// 35.5/gameScale), so it must not be zero.
    /// </summary>
    public float gameScale = 1.0f;
    /// <summary>
    /// Vertical offset subtracted from the camera's y and applied as a negative y to backgrounds
    /// and screen overlays, so they share one baseline.
    /// </summary>
    public float gameDeviate = 73;
    /// <summary>
    /// Denominator for loadProgress in _RefreshLoadProgress; after loading, it is compared with the
    /// step count and a mismatch only logs a warning.
    /// </summary>
    public int loadStepCount = 20;
    /// <summary>
    /// Reported by GetProgress; _RefreshLoadProgress keeps it within 0..1.
    /// </summary>
    float loadProgress = 0;
    /// <summary>
    /// Set once preloading has finished, before the wait on gameFlow's state load; reported by
    /// IsDone.
    /// </summary>
    bool isLoadDone = false;
    #endregion

    #region PROEPRTY
    [Header("[其它设置]")]
    public PrecreateObject[] needPrecreateObject;
    public GameObject gameSubjectPrefab;
    public Eff_ScreenRed effScreenRedPrefab;
    public Eff_ScreenBlack effBackgroundBlackPrefab;
    public Effect_Widescreen effectWidescrenPrefab;
    /// <summary>
    /// Applied with the start-dash duration in OnStartDash.
    /// </summary>
    public Buff startDashBuff;
    /// <summary>
    /// Applied from the DeadDashEnter callback in PlayerDeadDash.
    /// </summary>
    public Buff deadDashBuff;
    public Buff unbeatableBuff;
    public Buff bossReviveMagnetBuff;
    public Buff repairFloorBuff;
    public Buff reviveDashBuff;
    //相机剔除游戏对象
    public LayerMask gameCameraCullMask;
    public AnimationCurve flyItemTargetCurve;

    /// <summary>
    /// The UI camera is the first Camera found under this root.
    /// </summary>
    public Transform nguiRoot;
    /// <summary>
    /// Parent of every GUI object this class creates; loading offsets it so those children are
    /// positioned from the lower left.
    /// </summary>
    public UIPanel guiPanel;

    /// <summary>
    /// Root instantiated from gameSubjectPrefab; loading expects it to contain a child named
    /// "MGameElement" and a Camera.
    /// </summary>
    [HideInInspector]
    public GameObject gameSubject;
    [HideInInspector]
    public Transform elementLayer;
    [HideInInspector]
    public Transform bonustimeElementLayer;
    [HideInInspector]
    public Transform roleLayer;
    [HideInInspector]
    public Transform effectLayer;
    /// <summary>
    /// Taken from this same GameObject; Init(this) runs between the BeforeInit and Init events, and
    /// FlowStart runs at the end of MGameStart.
    /// </summary>
    [HideInInspector]
    public MGameFlow gameFlow;//用流程机管理游戏

    #endregion

    //游戏参数
    //是否是跳可以被改变不是锁时间
    public bool roleEnterUseJump = false;
    [PowerMask]
    public int roleRecoverPower;
    public int roleLaggardHurtHp;
    public float injuredHitRecoverTime;
    [Header("[角色属性]")]
    public float doubleClickMaxGap = 0.2f;
    public float oneMetrePixel = 70;
    public float playerJumpSceenReviseDistance = 50;
    public float roleLaggardRecoverSpeed = 0.25f;
    public float roleFastRecoverSpeed = 2.0f;
    public float roleUpSpeed = 320;
    public float roleDownSpeed = 320;
    /// <summary>
    /// Reference spawn point: relay and revive place the role at its x, and the pet is offset from
    /// it.
    /// </summary>
    public Vector2 roleBebinPosition;
    public float roleDashHigh = 320;
    public float roleDashShakeT;
    public float roleDashShakeA;
    public AnimationCurve roleDashShakeCurve;
    public AnimationCurve roleFlashAnimationCurve;

    [Header("[其它设置]")]
    #region PROEPRTY_DSTAGEDATA
    public float shakeTime = 1.0f;
    [HideInInspector]
    public bool needShowDistanceProgress = false;
    /// <summary>
    /// Assigned in StartLoad; the load coroutine calls methods on it immediately, so StartLoad must
    /// run before Coro_MGameLoadAndInit.
    /// </summary>
    GameData gameData;
    /// <summary>
    /// Backing field of Player; it points into rolePrefabs and is replaced on relay.
    /// </summary>
    GameCharacter currentUseRol;
    /// <summary>
    /// True from the start of loading until MGameStart.
    /// </summary>
    bool isGamePause = false;
    /// <summary>
    /// True from PlayerDeadDash until PlayerDeadDashOver.
    /// </summary>
    bool currentRoleDeadDashing = false;
    public bool nowCarnivaling = false;
    /// <summary>
    /// Keyed by background id. Normal-like modes create one entry per configured background file;
    /// mission mode creates only the run stage's background, "嘉年华" and "boss".
    /// </summary>
    Dictionary<string, StageBackgroundLayer> stageBackgroundObjects;
    [HideInInspector]
    public StageBackgroundLayer currectBackground;
    /// <summary>
    /// Built in the same order as stageIDs, so column 1 of a type-0 row in normalModeStageInfos
    /// indexes straight into it.
    /// </summary>
    OnceStageData[] stageDatas;
    public List<string> stageIDs;
    /// <summary>
    /// Slot i holds the stage chosen for the boss bonus entry whose id is "boss"+(i+1); it is
    /// filled only in normal mode.
    /// </summary>
    public OnceStageData[] bossBounsStageDatas;
    /// <summary>
    /// Filled only when carnivalCount is above zero, in the order of the config's "bonus" list;
    /// ReadBounsStageData picks from it by weight.
    /// </summary>
    OnceStageData[] bonusStageDatas;

    /// <summary>
    /// One row per mission-config entry. Column 0 holds the entry's type. For type 0, column 1 is
    /// an index into stageDatas; for type 1, it is the first "stage" value read as an int. It stays
    /// null outside the normal, dokodemo-door and pvp modes.
    /// </summary>
    private int[,] normalModeStageInfos = null;
    public OnceStageData currentStage;
    [HideInInspector]
    public int currentStageOrder;
    [HideInInspector]
    public int currentStageStepID;

    /// <summary>
    /// Refreshed by ChangeNextStage only when the following row is type 0; otherwise it keeps its
    /// previous value.
    /// </summary>
    public OnceStageData nextStage;
    int nextStageOrder;
    /// <summary>
    /// Set by ReadBounsStageData together with the bonus speed.
    /// </summary>
    public OnceStageData currectBounsStage;


    #endregion

    /// <summary>
    /// Twice the camera's orthographic size, i.e. the full visible height in world units; for
    /// example, 640 when the size is 320.
    /// </summary>
    [HideInInspector]
    public float gameHeight;//整个游戏内容的高度，不是屏幕高度

    [HideInInspector]
    public Eff_ScreenBlack effBackgroundBlack;
    /// <summary>
    /// A second instance of the black-overlay prefab, faded by BackgroundDark; effBackgroundBlack
    /// is faded by BackgroundBlack, so the two fades never fight over one Value.
    /// </summary>
    Eff_ScreenBlack backgroundDarkForOther;
    /// <summary>
    /// Reference counts for the two overlay fades: only the 0→1 transition starts a fade in and
    /// only the return to 0 starts a fade out, so every BackgroundDark or BackgroundBlack call must
    /// be paired with its cancel.
    /// </summary>
    int bgdarkNum = 0;
    int bgblackNum = 0;
    /// <summary>
    /// Full-screen overlay on sorting layer "EffectFore" at order 100; it starts with alpha 0, so
    /// it is invisible until something sets its colour.
    /// </summary>
    [HideInInspector]
    public Eff_ScreenBlack effScreenWhite;
    /// <summary>
    /// Same overlay on sorting layer "Role" at order -100, so it draws behind sprites on that
    /// layer; it also starts at alpha 0.
    /// </summary>
    [HideInInspector]
    public Eff_ScreenBlack effScreenWhiteBackForRole;
    [HideInInspector]
    public Effect_Widescreen effect_Widescreen;//宽屏
    [HideInInspector]
    public Transform elementContainer;
    [HideInInspector]
    public AirFloor airFloor;
    [HideInInspector]
    public Vector2 pguiHpHeartWorldPosition;
    /// <summary>
    /// Set once OnStartDash has run.
    /// </summary>
    [HideInInspector]
    public bool usedStartDash = false;
    /// <summary>
    /// Set by PlayerRelay.
    /// </summary>
    [HideInInspector]
    public bool usedRealy = false;
    /// <summary>
    /// Set by PlayerDeadDash and not cleared here.
    /// </summary>
    [HideInInspector]
    public bool useDeadDash = false;
    /// <summary>
    /// Incremented once per PlayerRevive call.
    /// </summary>
    [HideInInspector]
    public int reviveNumber = 0;

    public bool isTested = false;
    public bool testUnlimitedHp = false;

    /// <summary>
    /// 当前关卡的速度
    /// </summary>
    float currentStageSpeed;
    /// <summary>
    /// 当前嘉年华速度
    /// </summary>
    float currectBonusAddSpeed;
    /// <summary>
    /// jumpType and the four fields after it are filled from fight_role_global.json by
    /// InitGravityAndJumpSpeed.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public JumpType jumpType;
    [NonSerialized]
    [HideInInspector]
    public float springAddSpeed;
    [NonSerialized]
    [HideInInspector]
    public float mutliJumpDecay;
    [NonSerialized]
    [HideInInspector]
    public float quickFallMutli;
    [NonSerialized]
    [HideInInspector]
    public float quickFallMiniHeigh;


    /// <summary>
    /// Reset to true at the start of every load.
    /// </summary>
    [HideInInspector]
    public bool bonusEnabled = true;
    [HideInInspector]
    public MGameState gameState;
    [HideInInspector]
    public float hpConsumeSpeed = 1;

    [Header("[踩怪爆金币设置]")]
    public int itemRubberBandAngel;
    public Vector2 itemRubberBandDistanceRange;
    public float itemRubberBandForwardTime;
    public float itemRubberBandStopTime;
    public float itemRubberBandBackTime;
    public AnimationCurve itemRubberBandCurve;
    public AnimationCurve itemRubberBandBackCurve;

    [Header("[技能槽]")]
    public PguiSkillProgressBar skillProgressPrefab;
    public Vector2 skillProgressPosition;
    public float petMaxStayDistance;
    public float petMinStayDistance;
    public Vector2 petPositionFromRole;
    public float petMoveSpeed;

    /// <summary>
    /// Of these prefabs, blockEffect, haloBombEffect, roleWindlineEffect and defoliationEffect are
    /// created through ObjectFactory in this class.
    /// </summary>
    [Header("[特效Prefab]")]
    public Effect obstacleBombEffect;
    public Effect blockEffect;
    public Effect bonusBGEffect;
    public Effect roleWindlineEffect;
    public Effect defoliationEffect;
    public Effect coinTrailEffect;
    public Effect fallCoinBombEffect;
    public Effect changeBubbleEffect;
    public Effect bubbleEffect;
    public Effect bubbleBombEffect;
    public Effect jinDouYunEffect;
    public Effect smallFlyWingEffect;
    public Effect bigFlyWingEffect;
    public Effect shieldEffect;
    public Effect shieldOldEffect;
    public Effect warningLineEffect;
    public Effect haloBombEffect;
    public Effect biggestLandDust;
    public Effect reachTheEndpoint;
    public Effect pickupEffect;
    /// <summary>
    /// Loaded and instantiated only when effectOn is set; it is then told to precreate its objects.
    /// </summary>
    public string dustSystemPrefabPath;

    #region PROEPRTY_ROLEGRAVITYANDSPEED
    /// <summary>
    /// Jump physics computed by InitGravityAndJumpSpeed and exposed through the read-only Role*
    /// properties.
    /// </summary>
    float roleGravity;
    float roleJumpSpeed;
    float roleKillUpSpeed;
    float roleQuickFallKillUpSpeed;
    float roleSpringUpSpeed;
    /// <summary>
    /// The spring and dash gravity decays are only read in the fixed-distance jump mode.
    /// </summary>
    float roleSpringGravityDecay;
    float roleDashGravityDecay;
    #endregion


    #region PROEPRTY_CAMERA
    /// <summary>
    /// Found among gameSubject's children; its orthographic size is derived from the screen aspect
    /// during loading.
    /// </summary>
    Camera gameCamera;
    Camera uiCamera;
    /// <summary>
    /// Camera resting position, stored at load time; ShakeScreenOverCallbak puts the camera back
    /// here after each shake.
    /// </summary>
    Vector3 cameraPosition;
    [HideInInspector]
    public float cameraScale = 1.0f;
    Eff_ScreenRed effScreenRed;
    /// <summary>
    /// Exists only when effectOn is set; OpenDefoliationEffect checks the same flag before touching
    /// it.
    /// </summary>
    Effect defoliationEffectObject;
    #endregion

    #region PROEPRTY_MISSIONMODE
    /// <summary>
    /// Cast from the mission's integer "type": 0 is run, 1 is fly, 2 is boss.
    /// </summary>
    [HideInInspector]
    public MissionType missionType;

    /// <summary>
    /// The lobby's name for GameData.gameMode: a mission or tutorial run has its own mode, any other
    /// run is a normal one; setting Null leaves the mode as it is.
    /// </summary>
    public MGameType gameType
    {
        get
        {
            // Dokodemo-door, pvp and any other mode not listed both read back as Normal.
            int mode = GameData.GetInstance().gameMode;
            if (mode == GameData.GAME_MODE_MISSION) return MGameType.MissionMode;
            if (mode == GameData.GAME_MODE_TUTORIALS) return MGameType.Tutorials;
            return MGameType.Normal;
        }
        set
        {
            if (value == MGameType.MissionMode) GameData.GetInstance().gameMode = GameData.GAME_MODE_MISSION;
            else if (value == MGameType.Tutorials) GameData.GetInstance().gameMode = GameData.GAME_MODE_TUTORIALS;
            else if (value != MGameType.Null) GameData.GetInstance().gameMode = GameData.GAME_MODE_NORMAL;
        }
    }
    
    [HideInInspector]
    public bool isTutorialsBegin;
    [HideInInspector]
    public bool doraFireEnabledByBossMode = true;
    #endregion

    #region PROPERTY_ROLE
    [HideInInspector]
    public int enforceUsedRole = -1;
    [HideInInspector]
    public int enforceUsedPet = -1;
    [HideInInspector]
    public MGameStageCreater StageCreater;
    #endregion

    #region PROEPRTY_ROLESTATE
    //冲刺内操纵
    Effect roleWindlineObject;
    //飞翔冲刺
    [HideInInspector]
    public bool showWindlined = false;
    [HideInInspector]
    public Weapon doraCurrentWeapon;
    #endregion

    #region PROEPRTY_BGSOUND
    string currectBgMisic;
    #endregion

    #region PRPERTY_BOSS
    /// <summary>
    /// Created hidden under guiPanel during loading.
    /// </summary>
    PguiBossHpSlider bossHpSliderObject;
    [HideInInspector]
    public PetBase currentPet;
    [HideInInspector]
    public Boss currentBoss;
    /// <summary>
    /// In a boss mission, taken from the mission's "stage" field read as an int.
    /// </summary>
    [HideInInspector]
    public int nextBossID;
    [HideInInspector]
    public string nextBossCostomTimeline;
    /// <summary>
    /// The mission's "boss_hp" value.
    /// </summary>
    [HideInInspector]
    public int nextBossCostomHp;
    /// <summary>
    /// The mission's "max_time", or -1 when that field is empty.
    /// </summary>
    public int nextBossCostomTime;

    /// <summary>
    /// One inactive instance per entry of gameData.roleDatas, all parented to roleLayer; Player is
    /// one of them, chosen by currectUsedRoleSuffix.
    /// </summary>
    GameCharacter[] rolePrefabs;
    [HideInInspector]
    public DoraUniqueSkill currentPetUniqueSkill;
    #endregion

    #region PROPERTY_DISTANCEREWARD
    /// <summary>
    /// Created only when disReward_is_reward is set; dropped in MGameOver.
    /// </summary>
    public DistanceReward distanceReward;
    #endregion

    #region PROPERTY_BACKGROUND_MUSIC
    /// <summary>
    /// Remembers which track is playing, so ChangeBgMusic and ChangeBgMusicPause know which one to
    /// stop or resume.
    /// </summary>
    GameMusicType cureentGameMusicType;
    #endregion

    #region PROPERTY_PAUSE
    /// <summary>
    /// Read from the mission's "show_pause"; it keeps the pause button visible in mission mode.
    /// </summary>
    bool showPauseBottom = false;

    #endregion

    #region PROPERTY_STAGEPASS
    public float stageWinSpeedDownTime = 0.5f;
    #endregion

    #region PROPERTY_STATIC
    /// <summary>
    /// Lazily finds and caches the scene's MGameMain; OnDestroy clears the cache, so a later call
    /// searches again.
    /// </summary>
    public static MGameMain GetInstance()
    {
       
        // Unity's bool conversion treats a destroyed component as false, so a stale reference also
        // triggers a new search.
        if (!instance)
        {
            instance = (MGameMain)FindObjectOfType(typeof(MGameMain));
            if (instance == null)
            {
                Debug.LogError("There needs to be one active MGameMain script on a GameObject in your scene.");
            }
        }
        // Can still return null after logging the error when no MGameMain is active.
        return instance;
    }
    #endregion

    #region ONLY_PROEPRTY
    /// <summary>
    /// Null until loading has chosen a role, and replaced on relay.
    /// </summary>
    public GameCharacter Player { get { return  currentUseRol; } set { currentUseRol = value; } }
    public bool IsGamePause { get { return isGamePause; } set {isGamePause=value; } }

    /// <summary>
    /// Dereferences Player, so it is only usable once loading has set a role.
    /// </summary>
    public bool CurrentRoleDie { get { return Player.IsDead; } }
    public bool CurrentRoleDeadDashing { get { return currentRoleDeadDashing; } }

    /// <summary>
    /// Read-only views of the jump values set by InitGravityAndJumpSpeed.
    /// </summary>
    public float RoleGravity { get { return roleGravity; } }
    public float RoleJumpSpeed { get { return roleJumpSpeed; } }
    public float RoleKillUpSpeed { get { return roleKillUpSpeed; } }
    public float RoleQuickFallKillUpSpeed { get { return roleQuickFallKillUpSpeed; } }
    public float RoleSpringUpSpeed { get { return roleSpringUpSpeed; } }
    public float RoleSpringGravityDecay { get { return roleSpringGravityDecay; } }
    public float RoleDashGravityDecay { get { return roleDashGravityDecay; } }

    public Camera GameCamera { get { return gameCamera; } }
    #endregion

    #region DESTORY
    /// <summary>
    /// Clearing the static cache stops GetInstance from returning this destroyed object; the
    /// StartDash handler subscribed at the end of loading is removed here.
    /// </summary>
    void OnDestroy() {
       instance = null;
    
        GameEventCanter.GetInstance().Event_MGame_StartDash -= OnStartDash;
        
    }
    #endregion
/// <summary>
/// 加载游戏
/// </summary>
    public IEnumerator Coro_MGameLoadAndInit() {
        
        // Compared with loadStepCount once the game has started; a mismatch only logs a warning.
        int loadNum = 0;
        // Stays paused through loading; MGameStart clears it.
        isGamePause = true;
        bonusEnabled = true;
        // A new ResourcesLoader is made from the Resources asset; PrestrainAllResoures is called
        // on it near the end of loading.
        resourcesLoader = Instantiate(Resources.Load<ResourcesLoader>("ResourcesLoader")) as ResourcesLoader;
        resourcesLoader.LoadAllResourcesLoader();
        // Caches this component as the singleton if nothing is cached yet.
        GetInstance();
        AudioManager.Instance().LoadAudio();
        gameFlow = GetComponent<MGameFlow>();
        bgdarkNum = 0;
        cureentGameMusicType = GameMusicType.normal;
        stageIDs = new List<string>();
        //初始化

        gameSubject = Instantiate(gameSubjectPrefab) as GameObject;
        // The root sits at the origin, so the camera and overlay positions below are all relative
        // to it.
        gameSubject.transform.localPosition = Vector2.zero;

        // The child "MGameElement" is required; every layer below becomes its child, and
        // SetElementVerticalShift moves this container.
        elementContainer = gameSubject.transform.Find("MGameElement");
        // Layers are created in the order elements, bonus elements, roles, effects.
        GameObject eleLayerObject = new GameObject("ElementLayer");
        elementLayer = eleLayerObject.transform;
        elementLayer.parent = elementContainer;

        GameObject eleLayerObjectOfBonus = new GameObject("ElementLayer(BonusTime)");
        bonustimeElementLayer = eleLayerObjectOfBonus.transform;
        bonustimeElementLayer.parent = elementContainer;

        GameObject roleLayerObject = new GameObject("RoleLayer");
        roleLayer = roleLayerObject.transform;
        roleLayer.parent = elementContainer;

        GameObject effectLayerObject = new GameObject("EffectLayer");
        effectLayer = effectLayerObject.transform;
        effectLayer.parent = elementContainer;

        // The boss HP slider is parented to guiPanel and hidden until a boss needs it.
        bossHpSliderObject = Instantiate(Resources.Load<PguiBossHpSlider>(bossHpSliderGuiPath)) as PguiBossHpSlider;
        bossHpSliderObject.cacheTransform.parent = guiPanel.cachedTransform;
        bossHpSliderObject.cacheTransform.localPosition=new Vector2(568,40);
        bossHpSliderObject.cacheTransform.localScale=Vector2.one;
        bossHpSliderObject.cacheGameObject.SetActive(false);

        //相机初始化
        gameCamera = gameSubject.GetComponentInChildren<Camera>();

        // The camera size makes the view 1136/gameScale units wide whatever the aspect ratio,
        // floored to an integer. At gameScale 1 on 1920×1080: 5120·1080/(1920·9) = 320; on
        // 1024×768: 3932160/9216 ≈ 426.7, floored to 426.
        float camerasize = Mathf.FloorToInt((5120.0f/gameScale*Screen.height)/(Screen.width*9));
        cameraScale = camerasize/(320.0f / gameScale);
        gameHeight = camerasize * 2;
        // With size 320 and gameDeviate 73, the camera sits at y 247 and sees -73 to 567, so the
        // bottom edge lies at -gameDeviate.
        gameCamera.orthographicSize = camerasize;
        // The same position is kept in cameraPosition so a screen shake can be undone.
        gameCamera.transform.localPosition = cameraPosition = new Vector3(568/gameScale,camerasize-gameDeviate,-500);

        uiCamera = nguiRoot.GetComponentInChildren<Camera>();

        // Shifts the panel by -568 and -gameHeight/2; the GUI placements below (timer at
        // gameHeight·gameScale-118, hero icons near gameHeight) are measured from this shifted
        // origin.
        guiPanel.cachedTransform.localPosition = new Vector3(-568, -gameHeight * 0.5f);

        //初始化暂停界面配置文件
        string configJson = MiddleApi.getFileDataFromConfig("fight/pause_content.json");
        // Needs gameData from StartLoad; it is the first use of that field in loading.
        gameData.LoadPauseContent(configJson);

        ////初始化游戏数值
        configJson = MiddleApi.getFileDataFromConfig("fight/fight_role_global.json");
        // The same fight_role_global.json text feeds both the jump physics and GameData's global
        // role values.
        InitGravityAndJumpSpeed(configJson);
        gameData.InitRoleGlobalData(configJson);

        //数据： 初始化关卡
        //boss需要使用的关卡设置标志
        configJson = MiddleApi.getFileDataFromConfig("map/mission_config.json");
        // One comment-stripped parse of mission_config.json serves the normal, dokodemo-door, pvp,
        // mission, boss-bonus and bonus sections below.
        var jsonNode = LitJson.JSON.Parse(VTools.RemoveComment(configJson));

        // The three stage-sequence modes choose their stage list from "dokodemo_door", "normal" or
        // "pvp".
        if (gameData.gameMode == GameData.GAME_MODE_NORMAL
            || gameData.gameMode == GameData.GAME_MODE_DOKODEMO_DOOR
            || gameData.gameMode == GameData.GAME_MODE_PVP)
        {
            //加载stage数据
            //决定出stage的配置表ids泛型对应（stage_config.json中数据的index属性对应数据）
            var missionKey = gameData.gameMode == GameData.GAME_MODE_DOKODEMO_DOOR ? "dokodemo_door" :
                gameData.gameMode == GameData.GAME_MODE_NORMAL ? "normal" : "pvp";
            // Each entry has a "type" and a "stage" array; the row count of normalModeStageInfos
            // equals the entry count.
            var missionData = jsonNode[missionKey].AsArray;
            normalModeStageInfos = new int[missionData.Count, 2];
            for (var i = 0; i < normalModeStageInfos.GetLength(0); i++)
            {
                normalModeStageInfos[i, 0] = missionData[i]["type"].AsInt;
                var stages = missionData[i]["stage"].AsArray;
                // Type 0 picks one random id from its list and records its position in stageIDs.
                // For example, entries [type 0: A,B], [type 1: 5], [type 0: C] could give stageIDs
                // [B, C] and rows (0,0), (1,5), (0,1). Any other type leaves column 1 at 0.
                switch (normalModeStageInfos[i, 0])
                {
                    case 0:
                        // Random.Range with int arguments excludes its upper bound, so any listed
                        // id can be chosen.
                        stageIDs.Add(stages[UnityEngine.Random.Range(0, stages.Count)]);
                        normalModeStageInfos[i, 1] = (stageIDs.Count - 1);
                        break;
                    case 1:
                        // A type-1 row keeps its first stage value as a plain number, not as a
                        // position in stageDatas.
                        normalModeStageInfos[i, 1] = stages[0].AsInt;
                        break;
                }
            }
            // All chosen ids load in one call, preserving order, which is what lets column 1 index
            // stageDatas.
            var datas = VTools.LoadStageDataString(stageIDs.ToArray());
            stageDatas = new OnceStageData[datas.Length];
            for (int i = 0; i < stageDatas.Length; i++)
            {
                stageDatas[i] = new OnceStageData(datas[i]);
            }
            //初始化地图
            if (normalModeStageInfos[0, 0] == 0)
            {
                // Current and next stages are only set up here when row 0 is type 0; the next row
                // comes from GetNextStageOrder and its column 1.
                currentStageOrder = 0;
                currentStage = GetStageData(normalModeStageInfos[currentStageOrder, 1]);
                nextStageOrder = GetNextStageOrder();
                nextStage = GetStageData(normalModeStageInfos[nextStageOrder, 1]);
                // The starting base speed comes from the first stage; ChangeNextStage later
                // compares against it.
                currentStageSpeed = currentStage.stageSpeed;
            }
        }
        else if (GameData.GetInstance().gameMode == GameData.GAME_MODE_MISSION)
        {
            // missionIndex picks the mission's entry in the "missions" array.
            var missionData = jsonNode["missions"][GameData.GetInstance().missionIndex];

            //任务模式
            missionType = (MissionType)missionData["type"].AsInt;
            //新手教程
            var guideKey = missionData["newbie_guide"].ToString();
            // A tutorial guide loads only when "newbie_guide" is non-empty, from
            // map/tutorial/<key>.json.
            if (!String.IsNullOrEmpty(guideKey))
            {
                var guideKeyFilePath = "map/tutorial/" + guideKey + ".json";
                var guideData = VTools.RemoveComment(MiddleApi.getFileDataFromConfig(guideKeyFilePath));
                gameFlow.CreateNewbieGuide(guideData);
            }

            // A forced role replaces slot 0 of roleDatas with the configured role at the
            // configured skill level.
            if (missionData["compel_role"].ToString().Length > 0)
            {
                int level = missionData["compel_lv"].AsInt;
                int roleOrder = missionData["compel_role"].AsInt;
                string role_id = gameData.GetCustomRoleID(roleOrder);
                string skill_id = string.Empty;
                string configPath = "hero/hero.json";
                configJson = MiddleApi.getFileDataFromConfig(configPath);
                LitJson.JSONArray heroDefines = LitJson.JSON.Parse(configJson)["module_define"].AsArray;
                // There is no break, so if several hero entries match, the last one's skill id is
                // kept.
                for (int j = 0; j < heroDefines.Count;j++ )
                {
                    if (heroDefines[j]["hero_index"].ToString().Equals(role_id))
                    {
                        skill_id = heroDefines[j]["hero_skill_index"].ToString();
                    }
                }
                // With no matching hero, skill_id stays empty and slot 0 is not touched.
                if (!string.IsNullOrEmpty(skill_id))
                {
                    configPath = "skill/hero_skill.json";
                    configJson = MiddleApi.getFileDataFromConfig(configPath);
                    LitJson.JSONArray skillDefines = LitJson.JSON.Parse(configJson)["module_define"].AsArray;
                    for (int j = 0; j < skillDefines.Count; j++)
                    {
                        if (skillDefines[j]["skill_index"].ToString().Equals(skill_id))
                        {
                            // compel_lv indexes skill_level_info directly as an array position.
                            LitJson.JSONClass skillData = skillDefines[j]["skill_level_info"][level].AsObject;
                            // Only slot 0 is overwritten, including the three skill params, speed
                            // bonus, boss-attack multiplier and drop-jump flag.
                            gameData.roleDatas[0].roleOrder = roleOrder;
                            gameData.roleDatas[0].roleID = role_id;
                            gameData.roleDatas[0].roleSkillParams[0] = skillData["skill_value1"].AsFloat;
                            gameData.roleDatas[0].roleSkillParams[1] = skillData["skill_value2"].AsFloat;
                            gameData.roleDatas[0].roleSkillParams[2] = skillData["skill_value3"].AsFloat;
                            gameData.roleDatas[0].addedRoleSpeed = skillData[NamesMgr.SKILL_SPEED_VALUE].AsInt;
                            gameData.roleDatas[0].mutliBossAttack = skillData[NamesMgr.SKILL_BOSS_CHALLENGE_VALUE].AsFloat;
                            gameData.roleDatas[0].mutliJumpAfterFallDrop = skillData[NamesMgr.SKILL_DROP_JUMP_FLAG].AsInt == 1;
                        }
                    }
                }

                // The forced HP is read only inside the compel_role branch, so it has no effect
                // without a forced role.
                if (missionData["compel_hp"].ToString().Length > 0)
                {
                    GameData.GetInstance().SetRoleHp(missionData["compel_hp"].AsInt);
                }
            }
            // Only an exact 1 enables the pause button for this mission.
            showPauseBottom = missionData["show_pause"].AsInt == 1;

            // Fly and run missions load one stage by its string id; boss missions only record the
            // boss settings.
            switch (missionType)
            {
                case MissionType.fly:
                case MissionType.run:
                    string stageID = (string)missionData["stage"];
                    var datas = VTools.LoadStageDataString(new string[] { stageID });
                    currentStage = new OnceStageData(datas[0]);
                    currentStageSpeed = currentStage.stageSpeed;
                    // The stage's end point is handed to GameData so progress toward it can be
                    // shown.
                    GameData.GetInstance().nextEndPointPosition = currentStage.endpointPosition;

                    // Distance progress is shown for both fly and run missions; the id is also
                    // added to stageIDs.
                    needShowDistanceProgress = true;
                    stageIDs.Add(stageID);
                    break;
                case MissionType.boss:
                   nextBossID = missionData["stage"].AsInt;
                   nextBossCostomTimeline = missionData["time_line"].ToString();
                    nextBossCostomHp = missionData["boss_hp"].AsInt;
                    // An empty "max_time" is stored as -1.
                    nextBossCostomTime = string.IsNullOrEmpty(missionData["max_time"].ToString()) ? -1 : missionData["max_time"].AsInt;
                    break;
            }
        }

        //初始化boss奖励关卡
        if (GameData.GetInstance().gameMode == GameData.GAME_MODE_NORMAL)
        {
            // Boss bonus stages are prepared only in normal mode, one slot per "boss_bonus" entry.
            var bossbonusKeys = jsonNode["boss_bonus"].AsArray;
            var bossBonusStages = new string[bossbonusKeys.Count];
            for (int i = 0; i < bossBonusStages.Length; i++)
            {
                for (int j = 0; j < bossBonusStages.Length; j++)
                {
                    // Boss bonus entries are matched by id "boss1", "boss2", …, so slot i takes
                    // the stage of the entry whose id is "boss"+(i+1). A slot with no such entry
                    // stays null.
                    if (bossbonusKeys[j]["id"].ToString() == ("boss" + (i + 1)))
                    {
                        var stageKeys = GameData.GetInstance().gameMode == GameData.GAME_MODE_MISSION ?
                            bossbonusKeys[j]["stage_mission"].AsArray : bossbonusKeys[j]["stage"].AsArray;
                        // One stage id is drawn at random from the matched entry's list.
                        bossBonusStages[i] = stageKeys[UnityEngine.Random.Range(0, stageKeys.Count)];
                        break;
                    }
                }
                
            }
            // The chosen ids load in slot order, so bossBounsStageDatas[i] belongs to boss i+1.
            var bossbonusDatas = VTools.LoadStageDataString(bossBonusStages);
            bossBounsStageDatas = new OnceStageData[bossbonusDatas.Length];
            for (int i = 0; i < bossBounsStageDatas.Length; i++)
            {
                bossBounsStageDatas[i] = new OnceStageData(bossbonusDatas[i]);
            }
        }
        //初始化嘉年华关卡
        if (gameData.carnivalCount > 0)
        {
            //bonus的名字
            var bonusKeys = jsonNode["bonus"].AsArray;

            // Names are copied in config order; that order must match GameData.carnivalWeightList,
            // which ReadBounsStageData draws from.
            var bonusStages = new string[bonusKeys.Count];
            for (int i = 0; i < bonusStages.Length; i++)
            {
                bonusStages[i] = bonusKeys[i].Value;
            }

            var bonusDatas = VTools.LoadStageDataString(bonusStages);
            bonusStageDatas = new OnceStageData[bonusDatas.Length];
            for (int i = 0; i < bonusStageDatas.Length; i++)
            {
                bonusStageDatas[i] = new OnceStageData(bonusDatas[i]);
            }
        }
        
        //##########加载背景数据###########
        StageBackgroundUtility.LoadBackgoundIdConfig("map/backgroud_config.json");
        // Rebuilt on every load, so backgrounds from an earlier run are not reused.
        stageBackgroundObjects = new Dictionary<string, StageBackgroundLayer>();
        //###############加载顺序###########
        if (
            GameData.GetInstance().gameMode == GameData.GAME_MODE_NORMAL
            || GameData.GetInstance().gameMode == GameData.GAME_MODE_TUTORIALS
            || GameData.GetInstance().gameMode == GameData.GAME_MODE_DOKODEMO_DOOR
            || GameData.GetInstance().gameMode == GameData.GAME_MODE_PVP)
        {
            // Normal-like modes build every configured background under elementContainer's parent,
            // not inside it, so element shifts do not move them directly.
            foreach (KeyValuePair<string, string> BGFileData in StageBackgroundUtility.fileNames)
            {
                StageBackgroundLayer bg = new GameObject("BG_" + BGFileData.Key).AddComponent<StageBackgroundLayer>();
                bg.transform.parent = elementContainer.parent;
                bg.transform.localPosition = new Vector3(0, -gameDeviate, 0);
                StageBackgroundUtility.CreateForLoadConfigPath(bg, "res/backgroud/" + BGFileData.Value);
                stageBackgroundObjects.Add(BGFileData.Key, bg);
                bg.Init();
                // Only the background whose id matches the current stage's backgroudOrder stays
                // visible; all others are hidden.
                if (BGFileData.Key == StageBackgroundUtility.orderToID[currentStage.backgroudOrder]) currectBackground = bg;
                else bg.Hide();
            }
        }
        else if (GameData.GetInstance().gameMode == GameData.GAME_MODE_MISSION)
        {
            // Mission mode builds only the backgrounds it can use: the run stage's own background,
            // "嘉年华" and "boss".
            stageBackgroundObjects = new Dictionary<string, StageBackgroundLayer>();
            List<string> bgFileNameList = new List<string>();
            List<string> bookIdList = new List<string>();
            // Only run missions have a stage background; fly and boss missions skip it.
            if (missionType == MissionType.run)
            {
                //探险背景
                bookIdList.Add(StageBackgroundUtility.orderToID[currentStage.backgroudOrder]);
                bgFileNameList.Add(StageBackgroundUtility.GetFileName(bookIdList[bookIdList.Count - 1]));
            }
            //bonus背景
            bookIdList.Add("嘉年华");
            bgFileNameList.Add(StageBackgroundUtility.GetFileName(bookIdList[bookIdList.Count - 1]));
            //boss背景
            bookIdList.Add("boss");
            bgFileNameList.Add(StageBackgroundUtility.GetFileName(bookIdList[bookIdList.Count - 1]));
            // Every mission background starts hidden; one is shown just below.
            for (int i = 0; i < bgFileNameList.Count; i++)
            {
                StageBackgroundLayer bg = new GameObject("BG_" + bookIdList[i]).AddComponent<StageBackgroundLayer>();
                bg.transform.parent = elementContainer.parent;
                bg.transform.localPosition = new Vector3(0, -gameDeviate, 0);
                StageBackgroundUtility.CreateForLoadConfigPath(bg, "res/backgroud/" + bgFileNameList[i]);
                stageBackgroundObjects.Add(bookIdList[i], bg);
                bg.Init();
                bg.Hide();
            }
            // A run mission shows its stage background; fly and boss missions both start on the
            // "boss" background.
            if (missionType == MissionType.run)
            {
                currectBackground = stageBackgroundObjects[StageBackgroundUtility.orderToID[currentStage.backgroudOrder]];
            }
            else
            {
                currectBackground = stageBackgroundObjects["boss"];
            }
            currectBackground.ShowAndInit();
        }


        //##########初始化动画系统############
        ObjectFactory.InitFactory();
        // iTween and HOTween are initialised before any shake or tween is started.
        iTween.Init(gameObject);
        Holoville.HOTween.HOTween.Init(true);

        // A 0.1 s shake; its completion callback resets the camera to cameraPosition.
        ShakeScreen(0.1f);
        // Order matters: listeners receive BeforeInit, then gameFlow is initialised with this
        // object, then Init fires.
        GameEventCanter.GetInstance().TriggerEvent_MGame_BeforeInit();
        gameFlow.Init(this);
        GameEventCanter.GetInstance().TriggerEvent_MGame_Init();
        
      
        // Tutorials start with every control button inactive.
        if (GameData.GetInstance().gameMode == GameData.GAME_MODE_TUTORIALS)
        {
           GameEventCanter.GetInstance().TriggerEvent_Mgame_GUI_ControlButtonActive(false, ControlButton.All);
        }

        //创佛距离奖励
        if (GameData.GetInstance().disReward_is_reward)
        {
            // The reward panel is placed near the top right at (1136, 480), adjusted by
            // PguiTool_TopPosition, and its thresholds come from disReward_dis_list.
            PguiDistanceRewardPanel distanceRewardUi = Instantiate(Resources.Load<PguiDistanceRewardPanel>("GUI/PguiDistanceRewardPanel")) as PguiDistanceRewardPanel;
            distanceRewardUi.transform.parent = guiPanel.cachedTransform;
            distanceRewardUi.transform.localPosition = PguiTool_TopPosition.ChangedPositonForTop(new Vector3(1136, 480));
            distanceRewardUi.transform.localScale = Vector3.one;
            distanceReward = new DistanceReward(GameData.GetInstance().disReward_dis_list, distanceRewardUi);
            distanceRewardUi.SetConditionType((PguiDistanceRewardPanel.ConditionType)gameData.disReward_type);
        }
        //初始化杂货店的计数器
        if (GameData.GetInstance().fightMaxTime > 0)
        {
            // The countdown timer is created only for runs with a time limit.
            var timerObj = Instantiate(Resources.Load<PguiDokoTimer>(dokoModeTimerGuiPath)) as PguiDokoTimer;
            Transform timer = timerObj.transform;
            timer.parent = guiPanel.transform;
            timer.localScale = Vector3.one;
            // At gameHeight 640 and gameScale 1 this gives y 522, i.e. 118 below the top.
            var initScreenY = gameHeight * gameScale - 118;
            timer.localPosition = new Vector2(576, initScreenY);
        }


        // Every role in the team is instantiated now and kept inactive, so a relay only needs to
        // switch to the next one.
        rolePrefabs = new GameCharacter[gameData.roleDatas.Length];
        for (int i = 0; i < rolePrefabs.Length; i++)
        {
            rolePrefabs[i] = Instantiate(Resources.Load<GameCharacter>(rolePaths[gameData.roleDatas[i].roleOrder])) as GameCharacter;
            rolePrefabs[i].CacheTransform.parent = roleLayer;
            rolePrefabs[i].CacheGameObject.SetActive(false);
        }

        //使用的第一个角色
        Player = rolePrefabs[gameData.currectUsedRoleSuffix];
        // The first role is chosen by currectUsedRoleSuffix and scaled by its own scaleFactor.
        Player.CacheTransform.parent = roleLayer;
        Player.CacheTransform.localScale = new Vector3(Player.scaleFactor, Player.scaleFactor, 1);
        // It starts off-screen to the left, 100 above the spawn height; MGameStart moves it to 50
        // above.
        Player.CacheTransform.localPosition = new Vector2(-Player.generalBoxSize.x, roleBebinPosition.y + 100);
        // Input and skill stay banned until one second after MGameStart.
        Player.BanOperate();
        Player.BanSkill();


        //游戏内伙伴
        PetBase petPrefab = Resources.Load<PetBase>(petPath);
        // The pet uses the active role's scaleFactor and sits at its offset from the spawn point.
        currentPet = Instantiate(petPrefab) as PetBase;
        currentPet.CacheTransform.parent = roleLayer;
        currentPet.CacheTransform.localScale = new Vector3(Player.scaleFactor, Player.scaleFactor, 1);
        currentPet.CacheTransform.localPosition = (Vector2)roleBebinPosition + petPositionFromRole;

        // Icons are 90 units apart; the panel is placed at (45, gameHeight-50), half an icon in
        // from the left and top minus 5.
        var heroIconInteval = 90;
        string[] roleIds = new string[gameData.roleDatas.Length];
        for (int i = 0; i < roleIds.Length; i++)
        {
            roleIds[i] = gameData.roleDatas[i].roleID;
        }
        PGuiD_HeroIcon heroIconPanel = new GameObject("HeroIcons").AddComponent<PGuiD_HeroIcon>();
        heroIconPanel.CacheTransform.parent = guiPanel.cachedTransform;
        heroIconPanel.CacheTransform.localScale = Vector3.one;
        heroIconPanel.CacheTransform.localPosition = new Vector3(heroIconInteval * 0.5F,
            gameHeight - heroIconInteval * 0.5F - 5, 0);
        heroIconPanel.Init("fight/fight_hero_icon.json");
        heroIconPanel.CreateHeroIcons(roleIds, heroIconInteval);

        //发布一个游戏数据初始化后事件
        GameEventCanter.GetInstance().TriggerEvent_Mgame_GUI_ControlButtonVisble(GameData.GetInstance().Joy_BottomVisble);

        //粒子系统预加载
        if (GameData.GetInstance().effectOn)
        {
            // The dust system is instantiated under gameSubject and precreates its objects, but
            // only when effects are on.
            DustSystem dustSystemPrefab = Resources.Load<DustSystem>(this.dustSystemPrefabPath);
            dustSystemPrefab = Instantiate(dustSystemPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero)) as DustSystem;
            dustSystemPrefab.transform.parent = gameSubject.transform;
            dustSystemPrefab.PrecreateNeededObject();

        }
        //屏幕闪烁特效
        effScreenRed = Instantiate(effScreenRedPrefab) as Eff_ScreenRed;
        // The red flash covers the screen: at gameScale 1 and size 320, its scale is (35.5, 20).
        effScreenRed.transform.parent = gameSubject.transform;
        effScreenRed.transform.localPosition = new Vector2(0, -gameDeviate);
        effScreenRed.transform.localScale = new Vector3(35.5f / gameScale, (camerasize * 2) / 32, 1);

        // Black overlay used by BackgroundBlack, placed at x -2 and scaled to 570/gameScale by
        // camerasize+5.
        effBackgroundBlack = Instantiate(effBackgroundBlackPrefab) as Eff_ScreenBlack;
        effBackgroundBlack.transform.parent = gameSubject.transform;
        effBackgroundBlack.transform.localPosition = new Vector2(-2, -gameDeviate);
        effBackgroundBlack.transform.localScale = new Vector3(570 / gameScale, camerasize + 5, 1);

        // A separate instance of the same prefab, so dark and black fades can run independently.
        backgroundDarkForOther = Instantiate(effBackgroundBlackPrefab) as Eff_ScreenBlack;
        backgroundDarkForOther.transform.parent = gameSubject.transform;
        backgroundDarkForOther.transform.localPosition = new Vector2(-2, -gameDeviate);
        backgroundDarkForOther.transform.localScale = new Vector3(570 / gameScale, camerasize + 5, 1);

        //屏幕白色边框
        effScreenWhite = Instantiate(effBackgroundBlackPrefab) as Eff_ScreenBlack;
        // The white overlay is 2 units lower and 1 unit shorter than the black ones.
        effScreenWhite.transform.parent = gameSubject.transform;
        effScreenWhite.transform.localPosition = new Vector2(-2, -2 - gameDeviate);
        effScreenWhite.transform.localScale = new Vector3(570 / gameScale, camerasize + 4, 1);
        effScreenWhite.name = "Eff_ScreenWhite";
        // Sorting layer "EffectFore" at order 100 puts it in front of sprites on that layer.
        effScreenWhite.renderer.sortingLayerName = "EffectFore";
        effScreenWhite.renderer.sortingOrder = 100;

        // Transparent white, so it is invisible until its colour is raised.
        effScreenWhite.SetColor(new Color(1, 1, 1, 0));

        //attack角色时候屏幕白色变化
        effScreenWhiteBackForRole = Instantiate(effBackgroundBlackPrefab) as Eff_ScreenBlack;
        // A second white overlay, sorted at -100 on the "Role" layer, so it draws behind sprites
        // on that layer.
        effScreenWhiteBackForRole.transform.parent = gameSubject.transform;
        effScreenWhiteBackForRole.transform.localPosition = new Vector2(-2, -2 - gameDeviate);
        effScreenWhiteBackForRole.transform.localScale = new Vector3(570 / gameScale, camerasize + 4, 1);
        effScreenWhiteBackForRole.name = "Eff_ScreenWhiteBack";
        effScreenWhiteBackForRole.renderer.sortingLayerName = "Role";
        effScreenWhiteBackForRole.renderer.sortingOrder = -100;


        // Also starts fully transparent.
        effScreenWhiteBackForRole.SetColor(new Color(1, 1, 1, 0));


        //宽屏特效
        effect_Widescreen = Instantiate(effectWidescrenPrefab) as Effect_Widescreen;
        // The widescreen effect sits at gameSubject's origin with unit scale.
        effect_Widescreen.transform.parent = gameSubject.transform;
        effect_Widescreen.transform.localPosition = Vector2.zero;
        effect_Widescreen.transform.localScale = Vector3.one;

        //移动远景出来
        if (GameData.GetInstance().effectOn)
        {
            // Created under elementContainer's parent at (800, 650); it starts playing in
            // MGameStart.
            defoliationEffectObject = (Effect)ObjectFactory.CreateObject(defoliationEffect,elementContainer.parent);
            defoliationEffectObject.CacheTranform.localPosition = new Vector2(800, 650);
        }
        if (GameData.GetInstance().effectOn)
        {
            // Creating, starting and handing a halo effect back to ObjectFactory during loading
            // means this prefab has been through the factory once before play.
            Effect haloBomb = ObjectFactory.CreateObject(haloBombEffect, effectLayer) as Effect;
            haloBomb.StartEffect();
            ObjectFactory.DeteleObject(haloBomb);
        }

        // Set by gameFlow's state-load callback; the coroutine polls it before starting the game.
        bool loadStateOver = false;
        // StateLoad runs alongside the preloading below; its callback only flips the flag.
        gameFlow.StateLoad(()=>{
            loadStateOver = true;
        });
        

        //加载配置项
        resourcesLoader.PrestrainAllResoures();
        //预加载所有物体
        for (int i = 0, len = needPrecreateObject.Length; i < len; i++)
        {
            // Each object is created under elementLayer and asked to Prestrain.
            int count = needPrecreateObject[i].count;
            IFactoryObject[] preList = new IFactoryObject[count];
            for (int j = 0; j < count; j++)
            {
                preList[j] = ObjectFactory.CreateObject(needPrecreateObject[i].gameObject, elementLayer);
                // Objects whose Prestrain returns false go back to ObjectFactory.DeteleObject
                // right away; those returning true are left as they are.
                if (preList[j].Prestrain() == false)
                {
                    ObjectFactory.DeteleObject(preList[j]);
                }
            }
        }
        // The block effect gets the same Prestrain treatment under effectLayer.
        IFactoryObject roleBlockEffectPre = ObjectFactory.CreateObject(blockEffect, effectLayer);
        if (roleBlockEffectPre.Prestrain() == false)
        {
            ObjectFactory.DeteleObject(roleBlockEffectPre);
        }

        // Listeners learn the starting role's id before play begins.
        GameEventCanter.GetInstance().TriggerEvent_Player_RoleChanged(gameData.GetCurrentRoleID());
        // A full collection after the heavy loading work.
        System.GC.Collect();
        // Subscribed only after loading; OnDestroy unsubscribes it.
        GameEventCanter.GetInstance().Event_MGame_StartDash += OnStartDash;
        // IsDone reports true from here, while gameFlow's state load may still be running.
        isLoadDone = true;
        // Play starts once the states have loaded too; MGameReady is the delayed alternative path.
        while (!loadStateOver) yield return 0;
        // Play starts directly once the state load is over.
        MGameStart();
        if (loadNum != loadStepCount) {
            Debug.LogWarning("***********************实际加载步骤不等于设定总数,请更新总步骤数(" + loadNum + "/" + loadStepCount + ")****************************");
        }

    }

    /// <summary>
    /// Increments the caller's counter and sets loadProgress to count/loadStepCount, clamped to
    /// 0..1; step 5 of 20 gives 0.25.
    /// </summary>
    void _RefreshLoadProgress(ref int loadNum) {
        loadNum = loadNum + 1;
        loadProgress = Mathf.Clamp01((float)loadNum / (float)loadStepCount);
    }

    /// <summary>
    /// Applies the culling mask, fires the Ready event, then calls MGameStart by name after 1.4 s.
    /// </summary>
    public void MGameReady()
    {
        gameCamera.cullingMask = (int)gameCameraCullMask;
        GameEventCanter.GetInstance().TriggerEvent_MGame_Ready();
        Invoke("MGameStart",1.4f);
        
    }
    public void MGameStart()
    {
        // Re-enables the UI camera and resets the culling mask, so MGameStart works whether or not
        // MGameReady ran first.
        uiCamera.enabled = true;
        gameCamera.cullingMask = (int)gameCameraCullMask;
        // Unpauses and marks GameData as fighting before the role is shown.
        isGamePause = false;
        GameData.GetInstance().gameFighting = true;
        //出生位置
        Player.CacheTransform.localPosition = new Vector2(-Player.generalBoxSize.x, roleBebinPosition.y+50);
        Player.Use();
        Player.PlayAnimtor();
        // Only has an effect when effects are on.
        OpenDefoliationEffect(true);

        // Outside mission mode the pause button always shows; inside it, only when the mission's
        // "show_pause" enabled it.
        if (gameData.gameMode != GameData.GAME_MODE_MISSION || showPauseBottom)
        {
            //暂停按钮在出现场景的时候就已经有了
            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangePauseButtonVisble(true);
        }

        GameEventCanter.GetInstance().TriggerEvent_MGame_GameStart();
        //磁铁道具
        if (gameData.magnetic > 0) Player.Magnet.AddMagnet(this.GetInstanceID(), GameData.GetInstance().magnetic);
        // A landing event is fired at the start as if the role had just touched ground.
        GameEventCanter.GetInstance().TriggerEvent_Player_Land(true);

        if (gameData.gameMode != GameData.GAME_MODE_MISSION && gameData.gameMode != GameData.GAME_MODE_TUTORIALS)
        {
            // Missions and tutorials show no map name.
            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowMapName(currentStageOrder);
        }

        if (gameData.gameMode == GameData.GAME_MODE_NORMAL)
        {
            // The shop-item name is shown lower (395 instead of 480) when the distance-reward
            // panel occupies the top.
            float top = gameData.disReward_is_reward ? 395 : 480;
            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowUseShopItemName(top);
        }
        // One second after start, input is allowed again; skills also unlock, except in boss
        // missions.
        StartCoroutine(VTools.WaitInvoke(1.0f, () =>
        {
            Player.CanclBanOperate();
            if (gameData.gameMode != GameData.GAME_MODE_MISSION || missionType != MissionType.boss)
            {
                //boss模式下一开始就能使用伙伴的gui技能
                Player.CanclBanSkill();
            }
            // Distance progress is switched on only for run missions whose GameData enables it.
            if (gameData.gameMode == GameData.GAME_MODE_MISSION && missionType == MissionType.run && gameData.supShowDisProgress)
            {
                GameEventCanter.GetInstance().TriggerEvent_MGame_ChangeDistanceProgressActivate(true);
            }
        }));

        //关卡背景音乐
        if (GameData.GetInstance().musicOn)
        {
            // The music list is initialised and its second entry loops at full volume.
            SoundManager.Instance.InitMusicSound(SoundManager.Instance.game_music);
            SoundManager.Instance.PlayMusic(SoundManager.Instance.game_music[1], 1f, true);
        }
        // The flow machine starts last, after the role, GUI and music are set.
        gameFlow.FlowStart();
        
        
    }

    /// <summary>
    /// Stops the flow and releases the pet skill and role first, then reads the result before
    /// GameData is cleared.
    /// </summary>
    public void MGameOver()
    {
        gameFlow.FlowOver();
        currentPet.ClearSkill();
        Player.UnUse();
        // Must come before ClearData, which resets the values the result is built from.
        var gameResult = GameData.GetInstance().GetGameResultJson();
        GameData.GetInstance().ClearData();
        WindowsManager.Single.Clear();
    
        // Clears all event subscriptions, so listeners from this run do not receive later events.
        GameEventCanter.GetInstance().Clear();
        
        if (distanceReward != null)
        {
            distanceReward = null;
        }

        // Empties the object pool, then kills every HOTween tween, iterating backwards over the
        // list returned by GetAllTweens.
        ObjectFactory.ClearObjectPool();
        var allTween = Holoville.HOTween.HOTween.GetAllTweens();
        for (int i = allTween.Count - 1; i >=0; i--)
        {
            Holoville.HOTween.HOTween.Kill(allTween[i]);
        }
        // Hands the result JSON to GameManager as the last step.
        GameManager.stopGame(gameResult);
    }

    /// <summary>
    /// 设置重力加速度的倍数
    /// </summary>
    /// <param name='scale'>
    /// 重力加速的倍数
    /// </param>
    public void SetGravityScale(float scale)
    {
        // Scales Unity's 2D gravity from -980; a scale of 0.5 gives (0, -490).
        Physics2D.gravity = new Vector2(0, -980 * scale);
    }

    /// <summary>
    /// 初始化重力和起跳速度
    /// </summary>
    public void InitGravityAndJumpSpeed(string configJson)
    {
        // Reads the jump model from fight_role_global.json. The jump-type text must be one of two
        // values, mapping to fixedDistance or FixedTime. Any other text logs an error and leaves
        // jumpType as it was.
        var node = LitJson.JSON.Parse(configJson);
        var jumpTypeText = node["跳跃类型"].ToString();
        if (jumpTypeText != "锁距离" && jumpTypeText != "锁时间")
        {
            Debug.LogError("Config格式错误：\"跳跃类型\"");
        }
        else {
            jumpType = jumpTypeText == "锁距离" ? JumpType.fixedDistance : JumpType.FixedTime;
        }
        //#####################################################################################
        //锁跳距离
        if (jumpType == JumpType.fixedDistance)
        {
            // Each missing-key check only logs; the values are still read afterwards.
            if (String.IsNullOrEmpty(node["跳跃-锁距离-距离"]))
            {
                Debug.LogError("Cofig格式错误:\"跳跃-锁距离-距离\"");
            }
            if (String.IsNullOrEmpty(node["跳跃-锁距离-高度"]))
            {
                Debug.LogError("Cofig格式错误:\"跳跃-锁距离-高度\"");
            }
            if (String.IsNullOrEmpty(node["跳跃-锁距离-踩怪弹出距离"]))
            {
                Debug.LogError("Cofig格式错误:\"跳跃-锁距离-踩怪弹出距离\"");
            }
            if (String.IsNullOrEmpty(node["跳跃-锁距离-急降踩怪弹出距离"]))
            {
                Debug.LogError("Cofig格式错误:\"跳跃-锁距离-急降踩怪弹出距离\"");
            }
            if (String.IsNullOrEmpty(node["跳跃-锁距离-弹簧弹出距离"]))
            {
                Debug.LogError("Cofig格式错误:\"跳跃-锁距离-弹簧弹出距离\"");
            }
            if (String.IsNullOrEmpty(node["跳跃-锁距离-弹簧重力衰减"]))
            {
                Debug.LogError("Cofig格式错误:\"跳跃-锁距离-弹簧重力衰减\"");
            }
            var distance = node["跳跃-锁距离-距离"].AsFloat;
            var height = node["跳跃-锁距离-高度"].AsFloat;
            var killDis = node["跳跃-锁距离-踩怪弹出距离"].AsFloat;
            var quickkillDis = node["跳跃-锁距离-急降踩怪弹出距离"].AsFloat;
            var springDis = node["跳跃-锁距离-弹簧弹出距离"].AsFloat;


            // Treats half the distance as the time to apex: g = -2h/T² and v = |g|·T reach height
            // h. For example, distance 2 and height 320 give T 1, g -640 and v 640; a kill
            // distance of 1 gives 640·0.5 = 320.
            var halfDistance = distance * 0.5f;
            roleGravity = -2 * height / (halfDistance * halfDistance);
            roleJumpSpeed = Mathf.Abs(roleGravity) * halfDistance;
            roleKillUpSpeed = Mathf.Abs(roleGravity) * killDis * 0.5f;
            roleQuickFallKillUpSpeed = Mathf.Abs(roleGravity) * quickkillDis * 0.5f;
            roleSpringGravityDecay = node["跳跃-锁距离-弹簧重力衰减"].AsFloat;
            // The dash decay key has no presence check, unlike the others.
            roleDashGravityDecay = node["跳跃-锁距离-冲刺重力衰减"].AsFloat;
            // The spring speed uses gravity scaled by the spring decay, so the bounce spans
            // springDis under that reduced gravity.
            roleSpringUpSpeed = Mathf.Abs(roleGravity * roleSpringGravityDecay) * springDis * 0.5f;
        }

        //#####################################################################################
        //锁跳时间
        else if (jumpType == JumpType.FixedTime)
        {
            if (String.IsNullOrEmpty(node["跳跃-锁时间-重力加速度"]))
            {
                Debug.LogError("Cofig格式错误:\"跳跃-锁时间-重力加速度\"");
            }
            if (String.IsNullOrEmpty(node["跳跃-锁时间-起跳速度"]))
            {
                Debug.LogError("Cofig格式错误:\"跳跃-锁时间-起跳速度\"");
            }
            if (String.IsNullOrEmpty(node["跳跃-锁时间-踩怪弹起速度"]))
            {
                Debug.LogError("Cofig格式错误:\"跳跃-锁时间-踩怪弹起速度\"");
            }
            if (String.IsNullOrEmpty(node["跳跃-锁时间-急降踩怪弹起速度"]))
            {
                Debug.LogError("Cofig格式错误:\"跳跃-锁时间-急降踩怪弹起速度\"");
            }
            if (String.IsNullOrEmpty(node["跳跃-锁时间-弹簧弹起速度"]))
            {
                Debug.LogError("Cofig格式错误:\"跳跃-锁时间-弹簧弹起速度\"");
            }
            // In fixed-time mode the gravity and speeds are taken directly from config; the spring
            // and dash decays keep their previous values.
            roleGravity = node["跳跃-锁时间-重力加速度"].AsFloat;
            roleJumpSpeed = node["跳跃-锁时间-起跳速度"].AsFloat;
            roleKillUpSpeed = node["跳跃-锁时间-踩怪弹起速度"].AsFloat;
            roleQuickFallKillUpSpeed = node["跳跃-锁时间-急降踩怪弹起速度"].AsFloat;
            roleSpringUpSpeed = node["跳跃-锁时间-弹簧弹起速度"].AsFloat;
        }
        //####################################################

        springAddSpeed = node["弹簧加速度"].AsFloat;
        // These four values are read in both jump modes.
        mutliJumpDecay = node["二段跳速度衰减"].AsFloat;
        quickFallMutli = node["急降速度倍数"].AsFloat;
        quickFallMiniHeigh = node["急降最小高度"].AsFloat;

    }

    //UI十字里有东西 element需要穿透他
    public void RoleLayerOutElementContainer(bool o)
    {
        // Moving roleLayer up to elementContainer's parent takes roles out of
        // SetElementVerticalShift's movement; passing false puts them back inside.
        if (o)
        {
            roleLayer.parent = elementContainer.parent;
        }
        else
        {
            roleLayer.parent = elementContainer;
        }
    }

    private int GetNextStageOrder()
    {
        // Clamped to the last row of normalModeStageInfos, so at the end nextStageOrder equals
        // currentStageOrder and ChangeNextStage stops advancing. With 3 rows, order 2 yields 2
        // again.
        return Mathf.Clamp(currentStageOrder + 1, 0, normalModeStageInfos.GetLength(0) - 1);
    }

    /// <summary>
    /// Reads the type column of the next row; it needs normalModeStageInfos, which exists only in
    /// the normal, dokodemo-door and pvp modes.
    /// </summary>
    public int GetNextStageType()
    {
        return normalModeStageInfos[nextStageOrder, 0];
    }
    public int GetCurrentStageType()
    {
        return normalModeStageInfos[currentStageOrder, 0];
    }
    //加载当前关卡数据
    private OnceStageData GetStageData(int index)
    {
        // Direct array access; the index must come from a type-0 row.
        return stageDatas[index];
    }

    /// <summary>
    /// The first advance out of a tutorial turns the run into normal mode and lets the pet use its
    /// skill.
    /// </summary>
    public void ChangeNextStage(){
        //<--------教程 改成 训练涩--------

        if (GameData.GetInstance().gameMode == GameData.GAME_MODE_TUTORIALS)
        {
            GameData.GetInstance().gameMode = GameData.GAME_MODE_NORMAL;
            currentPet.CancelBanUseSkill();
        }
        
        // Once GetNextStageOrder has clamped at the last row, both orders are equal and nothing
        // changes.
        if(currentStageOrder!=nextStageOrder){
            currentStage = nextStage;
            currentStageOrder = nextStageOrder;
            currentStageStepID = 0;
            nextStageOrder = GetNextStageOrder();
            // nextStage is refreshed only for a type-0 row; otherwise the previous value stays in
            // place.
            if (GetNextStageType() == 0)
            {
                nextStage = GetStageData(normalModeStageInfos[nextStageOrder, 1]);
            }
                // The speed-up notice appears only when the new stage is faster than the current
                // base speed.
                if (currentStageSpeed < currentStage.stageSpeed)
                {
                    GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowSpeedup();
                }
                currentStageSpeed = currentStage.stageSpeed;
                // Stage speeds above 100 show the role's wind lines and lower speeds hide them.
                if (currentStageSpeed > 100)
                {
                    RoleShowWindline();
                }
                else
                {
                    RoleHideWindline();
                }

        }
        
    }
    /// <summary>
    /// Overrides the base speed until the next stage change replaces it.
    /// </summary>
    public void ChangeCurrentStageSpeed(float newSpeed)
    {
        currentStageSpeed = newSpeed;
    }

    /// <summary>
    /// (stage speed + role's added speed) × (1 + moveSpeedIncrease); for example, (100 + 20) × 1.1
    /// = 132.
    /// </summary>
    public float GetNowBaseSpeed()
    {
        return (currentStageSpeed + gameData.GetCurrectRoleData().addedRoleSpeed) * (gameData.moveSpeedIncrease + 1);
    }

    /// <summary>
    /// for MonoBase.ToPlay
    /// </summary>
    public float GetNowSpeed()
    {
        return Player.GetNowSpeed();
    }

    public void ChangeBackground(ChangeStageDelegate dele)
    {        
        StartCoroutine(Coro_ChangeBackground(dele));
    }

    /// <summary>
    /// Hides the old background, waits 0.2 s, then shows the one for currentStage's backgroudOrder,
    /// so ChangeNextStage must already have updated currentStage.
    /// </summary>
    IEnumerator Coro_ChangeBackground(ChangeStageDelegate dele)
    {
        currectBackground.Hide();
        yield return new WaitForSeconds(0.2f);
        currectBackground = stageBackgroundObjects[StageBackgroundUtility.orderToID[currentStage.backgroudOrder]];
        currectBackground.ShowAndInit();
        // The map-name event receives the background order here, unlike MGameStart, which passes
        // the stage order.
        GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowMapName(currentStage.backgroudOrder);
        if (dele != null)
            dele();
    }
    public void ChangeBackgroundByBossMode(ChangeStageDelegate dele)
    {
        StartCoroutine(Coro_ChangeBackgroundByBossMode(dele));
    }

    /// <summary>
    /// Swaps to the "boss" background one frame after hiding the current one, then runs the
    /// callback.
    /// </summary>
    IEnumerator Coro_ChangeBackgroundByBossMode(ChangeStageDelegate dele)
    {
        currectBackground.Hide();
        yield return 0;
        currectBackground = stageBackgroundObjects["boss"];
        currectBackground.ShowAndInit();
        if (dele != null)
            dele();
    }
    public OnceStageData ReadBounsStageData()
    {
        // Chooses an index by the weights in carnivalWeightList; out-of-range or -1 results are
        // logged, but indexing still follows.
        int order = VTools.RandomForWeight(GameData.GetInstance().carnivalWeightList);
        if (order >= bonusStageDatas.Length)
        {
            Debug.LogError("嘉年华地图权重超出嘉年华地图数组");
        }
        else if (order == -1) Debug.LogError("嘉年华权重都为0");

        currectBounsStage = bonusStageDatas[order];
        // The chosen bonus stage's speed is remembered as the bonus add-speed.
        currectBonusAddSpeed = currectBounsStage.stageSpeed;
        return currectBounsStage;
    }

    /// <summary>
    /// Shakes the camera 10 units vertically in local space for the given time; iTween calls
    /// ShakeScreenOverCallbak by name on this object when done.
    /// </summary>
    public void ShakeScreen(float time)
    {
        iTween.ShakePosition(gameCamera.gameObject, iTween.Hash(
            "y", 10, "islocal", true, "time"
            , time, "oncomplete", "ShakeScreenOverCallbak", "oncompletetarget", gameObject
            ));
    }

    void ShakeScreenOverCallbak()
    {
        // Restores the exact resting position, so a shake leaves no offset behind.
        gameCamera.transform.localPosition = cameraPosition;
    }
    //屏幕变红
    public void RedScreen()
    {
        effScreenRed.StartEffect();
    }
    public void RedScreenContinue()
    {
        effScreenRed.ContinueFlash();
    }
    public void ResScreenContinueCanel()
    {
        effScreenRed.CancelContinueFlash();
    }
    //移动远景
    public void OpenDefoliationEffect(bool open)
    {
        // Every call is a no-op when effects are off, because defoliationEffectObject only exists
        // when they are on.
        if (GameData.GetInstance().effectOn)
        {

            if (open)
            {
                defoliationEffectObject.StartEffect();
            }
            else
            {
                defoliationEffectObject.OverEffect();
            }
        }
    }


    /// <summary>
    /// Only the first caller starts the fade to 1; later callers just add to the count. Two calls
    /// followed by one cancel keep the overlay dark.
    /// </summary>
    public void BackgroundBlack()
    {
        if (bgblackNum == 0)
        {
            // A string-started coroutine can be stopped by name, so any running fade is ended
            // before the new one begins.
            StopCoroutine("Coro_BGBlack");
            StartCoroutine("Coro_BGBlack", 1.0f);
        }
        bgblackNum++;
    }
    public void HideCurrectBackground(bool hide) {
        // Uses the current stage's background id, which can differ from currectBackground while
        // the boss or bonus background is showing.
        stageBackgroundObjects[StageBackgroundUtility.orderToID[currentStage.backgroudOrder]].gameObject.SetActive(!hide);
    }
    public void SetCurrectBackgroundVerticalShift(float shift)
    {
        stageBackgroundObjects[StageBackgroundUtility.orderToID[currentStage.backgroudOrder]].BGHightUpdate(shift);
    }
    public float GetCurrectBackgroundVerticalShift()
    {
        return stageBackgroundObjects[StageBackgroundUtility.orderToID[currentStage.backgroudOrder]].GetBGHightShift();
    }

    public StageBackgroundLayer GetBonusBackgroud()
    {
        return stageBackgroundObjects["嘉年华"];
    }

    public void SetElementVerticalShift(float shift)
    {
        // Moves elements down by the shift and applies the same shift to the stage background; a
        // shift of 50 puts the container at y -50.
        elementContainer.localPosition = new Vector2(0, -shift);
        SetCurrectBackgroundVerticalShift(shift);
    }
    public float GetElementVerticalShift()
    {
        // Negates the container's y, so it returns the value last passed to
        // SetElementVerticalShift.
        return -elementContainer.localPosition.y;
    }

    public void CanelBackgroundBlack()
    {
        // The fade back to 0 starts only when the last outstanding BackgroundBlack has been
        // cancelled.
        bgblackNum--;

        if (bgblackNum == 0)
        {
            StopCoroutine("Coro_BGBlack");
            StartCoroutine("Coro_BGBlack", 0f);
        }
    }

    IEnumerator Coro_BGBlack(float target)
    {
        // Steps 2 per second toward the target, so a full 0→1 fade takes 0.5 s.
        int direction = (target - effBackgroundBlack.Value) > 0 ? 1 : -1;
        while (effBackgroundBlack.Value != target)
        {
            effBackgroundBlack.Value += direction * Time.deltaTime * 2;
            // When a step passes the target, the value is clamped to it and the loop stops, so the
            // fade never overshoots.
            if ((direction == 1 && effBackgroundBlack.Value >= target) ||
                (direction == -1 && effBackgroundBlack.Value <= target))
            {
                effBackgroundBlack.Value = target;
                break;
            }
            yield return 0;
        }
    }

    public void RoleShowWindline()
    {
        // The flag stops a second wind-line effect from being attached while one is already shown.
        if (showWindlined == false)
        {
            roleWindlineObject = ObjectFactory.CreateObject(roleWindlineEffect, Player.CacheTransform) as Effect;
            roleWindlineObject.Transform.localPosition = new Vector2(0, Player.generalBoxSize.y * 0.5f);
            roleWindlineObject.StartEffect();
            showWindlined = true;
        }
    }
    public void RoleHideWindline()
    {
        if (showWindlined)
        {
            // Ends the effect and clears the reference and flag, so RoleShowWindline can create a
            // new one.
            roleWindlineObject.OverEffect();
            roleWindlineObject = null;
            showWindlined = false;
        }
    }

    public void BackgroundDark(float t, float dark)
    {
        // Only the first caller's dark level and duration are used; later calls just add to the
        // count.
        if (bgdarkNum == 0)
        {
            if (CoroDarkObject != null)
            {
                StopCoroutine(CoroDarkObject);
            }
            CoroDarkObject = Coro_BGDark(dark, t);
            StartCoroutine(CoroDarkObject);

        }
        bgdarkNum++;
    }

    /// <summary>
    /// The fade back to 0 happens only when the count returns to zero, and it uses the duration of
    /// this last cancel.
    /// </summary>
    public void CancelBackgroundDrark(float t)
    {
        bgdarkNum--;
        if (bgdarkNum == 0)
        {
            if (CoroDarkObject != null) StopCoroutine(CoroDarkObject);
            CoroDarkObject = Coro_BGDark(0, t);
            StartCoroutine(CoroDarkObject);
        }
    }
    /// <summary>
    /// Holds the running dark-fade enumerator so it can be stopped by reference before a new fade
    /// starts.
    /// </summary>
    IEnumerator CoroDarkObject;
    /// <summary>
    /// Steps by Δt/t each frame, so t is the time for a full 0→1 change; fading to 0.5 with t 1
    /// takes 0.5 s.
    /// </summary>
    IEnumerator Coro_BGDark(float target, float t)
    {
        int direction = (target - backgroundDarkForOther.Value) > 0 ? 1 : -1;
        while (backgroundDarkForOther.Value != target)
        {
            backgroundDarkForOther.Value += direction * Time.deltaTime / t;
            if ((direction == 1 && backgroundDarkForOther.Value >= target) ||
                (direction == -1 && backgroundDarkForOther.Value <= target))
            {
                backgroundDarkForOther.Value = target;
                break;
            }
            yield return 0;
        }
    }

    /// <summary>
    /// Handler for the StartDash event: it tweens the role to (spawn x, 300) over 0.7 s with an
    /// overshooting ease, then applies the start-dash buff for the event's duration.
    /// </summary>
    private void OnStartDash(float time)
    {
        usedStartDash = true;
        Holoville.HOTween.HOTween.To(Player.CacheTransform, 0.7f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(roleBebinPosition.x, 300)).Ease(Holoville.HOTween.EaseType.EaseOutBack));

        Player.ApplyBuff(startDashBuff, time);
        AudioManager.Instance().Play(AudioIDManager.Single.startDashAudio);
    }

    /// <summary>
    /// Swaps to the next team member: the current role is released and the next entry of
    /// rolePrefabs becomes Player. currectUsedRoleSuffix+1 must be a valid index into both
    /// roleDatas and rolePrefabs.
    /// </summary>
    public void PlayerRelay()
    {
        GameData data = GameData.GetInstance();
        usedRealy = true;
        Player.RoleNotUse();
        Player.WaitDelete();
        Player.UnUse();

        // Unused assets are unloaded after the old role has been released.
        Resources.UnloadUnusedAssets();


        data.currectUsedRoleSuffix++;
        // The incoming role starts at its own full HP.
        data.SetRoleHp(data.roleDatas[data.currectUsedRoleSuffix].roleHpMax);

        currentPet.ChangeSkill();

        Player = rolePrefabs[data.currectUsedRoleSuffix];
        Player.transform.parent = roleLayer;
        Player.transform.localScale = new Vector3(Player.scaleFactor, Player.scaleFactor, 1);
        Player.Use();
        Player.CanclBanSkill();
        Player.FullAllJumpNumber();
        // The new role enters at height 320 with full jumps and the revive-dash buff.
        Player.transform.localPosition = new Vector2(roleBebinPosition.x, 320);

        Player.AddReviveDashBuff();

        AudioManager.Instance().Play(AudioIDManager.Single.roleRelayAudio);
        GameEventCanter.GetInstance().TriggerEvent_Player_RoleChanged(data.GetCurrentRoleID());
    }

    /// <summary>
    /// Revives the same role; the flow state and game mode decide the entry position and the buffs.
    /// </summary>
    public void PlayerRevive()
    {

        reviveNumber++;

        Vector3 currectRolePosition = Player.CacheTransform.localPosition;

        Player.UnUse();
        Player.transform.parent = roleLayer;
        Player.transform.localScale = new Vector3(Player.scaleFactor, Player.scaleFactor, 1);
        Player.Use();

        AudioManager.Instance().Play(AudioIDManager.Single.roleReviveAudio);


        // During boss mode or a boss call the skill stays banned and its slide is hidden.
        if (gameFlow.GetFlowState() != GameFlowState.bossMode && gameFlow.GetFlowState() != GameFlowState.callBoss)
        {
            Player.CanclBanSkill();
        }
        else {
            Player.SetSkillSlideVisble(false);
        }
        // In fly mode the role becomes unbeatable, is placed at height 320 and re-enters flight on
        // the next frame.
        if (gameFlow.GetFlowState() == GameFlowState.flyMode)
        {

            Player.AddUnbeatableBuff();
            
            Player.transform.localPosition = new Vector2(roleBebinPosition.x, 320);
            // The fly actions wait one frame after Use.
            StartCoroutine(VTools.WaitInvokeNextFrame(() =>
            {
                Player.FlyEnter();
                Player.ChangFlyAction();
                Player.PlayAnimtor();
            }));
        }
        else if (gameData.gameMode == GameData.GAME_MODE_MISSION &&
            (gameFlow.GetFlowState() == GameFlowState.bossMode || gameData.freeRevive > 0))
        {
            // Used in mission mode during a boss fight or when free revives are available.
            Player.AddUnbeatableBuff();
            // The magnet buff is skipped when freeRevive equals 2.
            if (gameData.freeRevive != 2)
            {
                Player.AddReviveMagnetBuff();
            }
            Player.AddRepairFloorBuff();
            Player.PlayAnimtor();

            // The role revives where it fell if it is still above y 0; otherwise it returns to the
            // spawn point.
            if (currectRolePosition.y > 0)
            {
                Player.transform.localPosition = currectRolePosition;
            }
            else
            {
                Player.transform.localPosition = roleBebinPosition;
            }
            // All obstacles are destroyed so the revived role is not hit again at once.
            DamageSceneAllObstacles();
        }
        else
        {
            // Default revive: full jumps, the revive-dash buff and a position 400 above the spawn
            // x.
            Player.FullAllJumpNumber();
            //无敌状态不需要main主管
            Player.AddReviveDashBuff();
            Player.transform.localPosition = new Vector3(roleBebinPosition.x, 400);
        }
    }

    /// <summary>
    /// Marks the dead dash as used and in progress; the buff is applied only once DeadDashEnter
    /// invokes its callback.
    /// </summary>
    public void PlayerDeadDash()
    {
        useDeadDash = true;
        currentRoleDeadDashing = true;
        Player.DeadDashEnter(new System.Action(() =>
        {
            Player.ApplyBuff(deadDashBuff);
        }));
    }
    /// <summary>
    /// Clears the dash flag and, when effects are on, plays a halo at the role's centre.
    /// </summary>
    public void PlayerDeadDashOver()
    {
        currentRoleDeadDashing = false;
        Player.DeadDashExit();
        if (gameData.effectOn)
        {
            var halo = ObjectFactory.CreateObject(haloBombEffect, effectLayer) as Effect;
            halo.CacheTranform.localPosition = Player.GetCenterForLocal();
            halo.StartEffect();
        }

    }
    /// <summary>
    /// gameFlow destroys the obstacles, then a halo is shown at the role when effects are on.
    /// </summary>
    public void DamageSceneAllObstacles()
    {
        gameFlow.DamageAllObstacle();
        if (gameData.effectOn)
        {
            var halo = ObjectFactory.CreateObject(haloBombEffect, effectLayer) as Effect;
            halo.CacheTranform.localPosition = Player.GetCenterForLocal();
            halo.StartEffect();
        }
    }
    /// <summary>
    /// Stops whatever track cureentGameMusicType names, starts the requested one and records it.
    /// With music off it returns early, leaving the recorded type unchanged.
    /// </summary>
    public void ChangeBgMusic(GameMusicType musicType)
    {
        if (!GameData.GetInstance().musicOn)
        {
            return;
        }
        switch (cureentGameMusicType)
        {
            case GameMusicType.normal:
                SoundManager.Instance.OpenMusic(false);
                break;
            case GameMusicType.boss:
                AudioManager.Instance().StopLoop(AudioIDManager.Single.bossModeBGM);
                break;
            case GameMusicType.bossBonus:
                AudioManager.Instance().StopLoop(AudioIDManager.Single.bossModeBonusBGM);
                break;
            case GameMusicType.Bonus:
                AudioManager.Instance().StopLoop(AudioIDManager.Single.bonusModeBGM);
                break;
        }
        switch (musicType)
        {
            case GameMusicType.normal:
                SoundManager.Instance.OpenMusic(true);
                break;
            case GameMusicType.boss:
                AudioManager.Instance().PlayLoop(AudioIDManager.Single.bossModeBGM, true);
                break;
            case GameMusicType.bossBonus:
                AudioManager.Instance().PlayLoop(AudioIDManager.Single.bossModeBonusBGM, true);
                break;
            case GameMusicType.Bonus:
                AudioManager.Instance().PlayLoop(AudioIDManager.Single.bonusModeBGM, true);
                break;
        }
        cureentGameMusicType = musicType;
    }

    /// <summary>
    /// Pauses or resumes only the track recorded in cureentGameMusicType; the normal track is
    /// toggled through SoundManager, the others through looped AudioManager clips.
    /// </summary>
    public void ChangeBgMusicPause(bool pause)
    {
        if (!GameData.GetInstance().musicOn)
        {
            return;
        }
        switch (cureentGameMusicType)
        {
            case GameMusicType.normal:
                SoundManager.Instance.OpenMusic(!pause);
                break;
            case GameMusicType.boss:
                if (pause)
                {
                    AudioManager.Instance().StopLoop(AudioIDManager.Single.bossModeBGM);
                }
                else
                {
                    AudioManager.Instance().PlayLoop(AudioIDManager.Single.bossModeBGM, true);
                }
                break;
            case GameMusicType.bossBonus:
                if (pause)
                {
                    AudioManager.Instance().StopLoop(AudioIDManager.Single.bossModeBonusBGM);
                }
                else
                {
                    AudioManager.Instance().PlayLoop(AudioIDManager.Single.bossModeBonusBGM, true);
                }
                break;
            case GameMusicType.Bonus:
                if (pause)
                {
                    AudioManager.Instance().StopLoop(AudioIDManager.Single.bonusModeBGM);
                }
                else
                {
                    AudioManager.Instance().PlayLoop(AudioIDManager.Single.bonusModeBGM, true);
                }
                break;
        }
    }

    /// <summary>
    /// FixedTime reads gravity and speeds straight from config; fixedDistance derives them from
    /// distance and height.
    /// </summary>
    public enum JumpType
    {
        FixedTime,
        fixedDistance
    }

    public ItemFallGroup itemFallGroup;
    public int flyGiftID;
    public float flyGiftProb;
    /// <summary>
    /// Instantiates a fresh ItemFallGroup under elementContainer at the given position and starts
    /// its fall.
    /// </summary>
    public void FallCoin(Vector2 pos)
    {
        var fallGroup = Instantiate(itemFallGroup) as ItemFallGroup;
        fallGroup.transform.parent = elementContainer;
        fallGroup.transform.localPosition = pos;
        fallGroup.StartFall();
    }
    /// <summary>
    /// Order matches the mission config's integer "type": 0 run, 1 fly, 2 boss.
    /// </summary>
    public enum MissionType
    {
        run,
        fly,
        boss
    }
    public enum GameMusicType
    {
        normal,
        boss,
        bossBonus,
        Bonus
    }

    /// <summary>
    /// Entry point: stores GameData, initialises it from the given JSON and notifies GameManager
    /// before the load coroutine starts.
    /// </summary>
    public void StartLoad(string dataJson)
    {
        gameData = GameData.GetInstance();
        gameData.InitOnceGameData(dataJson);
        GameManager.gameLoadOver();

        StartCoroutine(Coro_MGameLoadAndInit());
    }


    /// <summary>
    /// Load progress in 0..1, as computed by _RefreshLoadProgress.
    /// </summary>
    public float GetProgress()
    {
        return loadProgress;
    }

    /// <summary>
    /// True once preloading has finished, which can be before MGameStart runs.
    /// </summary>
    public bool IsDone()
    {
        return isLoadDone;
    }



}
