/*
 * Runs a side-scrolling runner character as a state machine. Update branches on characterState,
 * and the GameInput key events change that state and a set of intent flags. GravityUpdate is
 * called from outside each frame; it moves the body vertically and snaps it onto floors. Every
 * animation change goes through ChangXSpriteAction, and the XSprite play-over callback moves
 * multi-part animations on to their next part. Horizontal speed is the base speed plus the entries
 * in speedTable. Use (via RoleInit) must run before the per-frame methods, because RoleInit
 * subscribes to input and sets the jump limit; UnUse unsubscribes again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 角色类
/// </summary>
[RequireComponent ( typeof ( BuffableObject ), typeof ( MagnetObject ) )]
public class GameCharacter : MonoBehaviour
{
    public string emoPath = "GUI/Emo/emo_role_0";
    public float scaleFactor = 1;

    /// <summary>
    /// Each animation descriptor gives an XSprite actionID, a playSpeed that is multiplied by the
    /// sprite's base FPS, and a loop count, all read by ChangXSpriteAction. Several of these, such
    /// as jumpToDropInfo, beginSlideInfo, dieInfo and slowFallFadeInInfo, are short lead-ins that
    /// OnCallBack_xSpritePlayOver replaces with a looping follow-up when they finish.
    /// </summary>
    [Header("[Action Info]")]
    public XSpriteActionInfo runInfo;                   //跑
    public XSpriteActionInfo jumpInfo;                  //跳
    public XSpriteActionInfo slideInfo;                 //滑铲
    public XSpriteActionInfo beginSlideInfo;            //开始滑铲
    public XSpriteActionInfo doubleJumpInfo;            //二段跳
    public XSpriteActionInfo dropInfo;                  //下落
    public XSpriteActionInfo jumpToDropInfo;            //跳转下落
    public XSpriteActionInfo landingInfo;               //落地
    public XSpriteActionInfo hurtInfo;                  //受伤
    public XSpriteActionInfo dashInfo;	                //冲刺
    public XSpriteActionInfo scudInfo;                  //加速, 冲刺
    public XSpriteActionInfo SkyDashInfo;			    //天空冲刺冲刺
    public XSpriteActionInfo startScudInfo;             //开始加速
    public XSpriteActionInfo dieInfo;                   //死亡
    public XSpriteActionInfo deadInfo;                  //死亡idle
    public XSpriteActionInfo flyInfo;                   //飞行 
    public XSpriteActionInfo flyUpInfo;                 //飞行上升
    public XSpriteActionInfo flyDownInfo;               //飞行下降
    public XSpriteActionInfo putonCopterInfo;           //放下竹蜻蜓
    public XSpriteActionInfo pickoffCopterInfo;         //收起竹蜻蜓
    public XSpriteActionInfo enterSkyModeInfo;          //竹蜻蜓飞行模式
    public XSpriteActionInfo enterskyChangeFlyActionInfo;      //进入飞行(待机)冲刺转换动作 
    public XSpriteActionInfo winInfo;                   //胜利
    public XSpriteActionInfo bonusInfo;                 //奖励
    public XSpriteActionInfo waitSaveInfo;              //等待拯救
    public XSpriteActionInfo slowFallInfo;              //慢速下降
    public XSpriteActionInfo slowFallFadeInInfo;        //慢速下降渐入
    public XSpriteActionInfo slowFallFadeOutInfo;       //慢速下降渐出
    public XSpriteActionInfo quickFallInfo;             //快速下降
    public XSpriteActionInfo rollDownInfo;              //缘边降落
    public XSpriteActionInfo jinDouYunInfo;             //筋斗云

    [Header("Role Info")]
    public RoleSex sex;
    public Vector2 petPullPoint;

    /// <summary>
    /// Assigned in Awake and lazily by CacheTransform; the per-frame code reads localPosition from
    /// it, so the role's coordinates are relative to its parent layer.
    /// </summary>
    protected Transform myTransform;                    //角色Transform
	protected GameObject cacheGameObject;               //缓存源对象
    /// <summary>
    /// Ground height taken from gameMain.roleBebinPosition.y in RoleInit. GravityUpdate uses it as
    /// the landing line when the not-drop-die power is active, the die state uses it as the stop
    /// height when reborn is allowed, and the win state plays its animation once the role reaches
    /// it.
    /// </summary>
    private float characterRawY;                        //角色的原始Y上坐标

    [Header("[Effect]")]
    public Effect flySkyEffect;                     //飞行效果
    public Effect loadingEffect;                    //负重地面烟尘效果
    public Effect bonusStarEffect;                  //奖励流星
    private Effect testEff;

    public Effect TestEffect;

    /// <summary>
    /// Backing field for the lazy xSprite property; the property fetches the XSprite component on
    /// first access.
    /// </summary>
    private XSprite _xSprite;
    private MeshRenderer cacheRenderer;

    /// <summary>
    /// Frame rate the sprite had in Awake. ChangXSpriteAction scales it by each action's playSpeed,
    /// so it must be captured before any action change.
    /// </summary>
    protected float xSpriteBaseFPS;                     //xSprite原始FPS
    
    /// <summary>
    /// Component required by the RequireComponent attribute; every buff call on this class forwards
    /// to it.
    /// </summary>
    private BuffableObject buffManager;                 //BUFF管理器

    /// <summary>
    /// Selects which branch of Update and of the key handlers runs. Most transitions are made by
    /// public entry methods such as Jump, ScudEntet, FlyEnter, Die and Reborn, not by the callers
    /// directly.
    /// </summary>
    protected CharacherStates characterState;           //角色当前状态
    /// <summary>
    /// While true, GetNowSpeed returns 0 unless the role is in deadDash. Die and Coro_Injured set
    /// it; Reborn, Soul, CanelInjuredState and the end of Coro_Injured clear it.
    /// </summary>
    private bool isStopRun;                             //是否停止跑步，仅为角色负伤后的停止

    /// <summary>
    /// Hit box sizes are in local units before scale. The rect methods multiply them by lossyScale.
    /// generalBoxSize.y also sets the fly ceiling, the magnet centre and the shield effect height.
    /// </summary>
    [Header("[Hit Box]")]
    public Vector2 generalBoxSize = new Vector2(90, 120);
    public Vector2 generalBoxCenter = new Vector2(0, 0);
    public Vector2 slideBoxSize = new Vector2(90, 70);
    public Vector2 footholdBoxSize = new Vector2(70, 25);
    /// <summary>
    /// Slide intent. It is set while the slide key is held, and the tutorial wrapper can also set
    /// it. The running branch starts a slide when it is set, the sliding branch tries to stand up
    /// once it is cleared, and a landing goes straight into a slide if it is still set.
    /// </summary>
    protected bool isWillSlide;
    /// <summary>
    /// When set, each landing shakes the screen, plays a heavy landing sound and, if effects are
    /// on, spawns dust. RoleInit resets it to false.
    /// </summary>
    public bool isBigest;

    /// <summary>
    /// Additive horizontal speed terms keyed by string and summed in GetNowSpeed. Dictionary.Add
    /// throws on a duplicate key, so SpringSpeedUp guards its entry with springSpeedUping.
    /// </summary>
    private Dictionary<string, float> speedTable;
	private bool usedDashAnimation;					//是否使用冲刺奔跑动作替代原有奔跑动作
    protected bool canUseDashAnimation = true;         //是否能使用冲刺动画

    /// <summary>
    /// Whichever action runActionGroup currently reports as top. Landing, sliding end, bonus and
    /// fly exit, reborn and soul all restore this action rather than runInfo.
    /// </summary>
    protected XSpriteActionInfo currectRunAction;       //当前奔跑动作信息
    /// <summary>
    /// Seeded with runInfo in Awake. DashEnter adds dashInfo with 5 and JinDouYunEnter adds
    /// jinDouYunInfo with 3. After every Add or Remove the code re-reads GetTopAction into
    /// currectRunAction, so the two must be kept in step.
    /// </summary>
    protected XSpriteActionGroup runActionGroup;        //动作组

    /// <summary>
    /// Positive means rising. GravityUpdate adds gravity to it and limits it from below to -2000,
    /// or to SlowFallMaxSpeed during a slow fall. Jump, PassiveJump, Bounce and DashEnter write it
    /// directly.
    /// </summary>
    protected float nowUpSpeedForPixel;                 //当前的竖直速度(像素/秒)
    /// <summary>
    /// jumpNumberMax comes from the current role data in RoleInit. nowJumpNumber is 0 on the
    /// ground, and walking off an edge also counts as one jump.
    /// </summary>
    private int jumpNumberMax;                          //最大跳跃次数
    protected int nowJumpNumber;                        //当前跳跃次数

    /// <summary>
    /// Separate hit box used only when GetRectOnWorld is asked for RoleHitTestType.SkySTG; it is
    /// centred on stgBoxCenter rather than bottom-anchored.
    /// </summary>
    public Vector2 stgBoxSize;
    public Vector2 stgBoxCenter;

    protected MGameMain gameMain;
    protected MGameFlow gameFlow;

    /// <summary>
    /// Set by Die. Jump returns early while it is true. Reborn, Soul and DeadDashEnter clear it.
    /// </summary>
    protected bool isDead;

    /// <summary>
    /// Stored by Die. It decides whether the die branch stops the falling body at characterRawY or
    /// at -400.
    /// </summary>
    private bool canReborn;

    /// <summary>
    /// Copied from Time.deltaTime at the start of each unpaused Update and passed on to _Update.
    /// </summary>
    private float deltaTime;

    public CharacherStates CharacterState { get { return characterState; } }

    /// <summary>
    /// Copied from generalBoxSize in RoleInit; height is used for the centre helpers and for
    /// bonusYMax.
    /// </summary>
    [HideInInspector]
    public float width, height;

    /// <summary>
    /// Set by EnterWin and read by code outside this class.
    /// </summary>
    [HideInInspector]
    public bool isWinMode;

    #region BOOL

    protected int roleLevel;

    /// <summary>
    /// Lazy accessor; Awake also fills the field, so it matters only if it is read before Awake.
    /// </summary>
    public Transform CacheTransform { get {
        if ( myTransform == null ) {
            myTransform = transform;
        }

        return myTransform;
       } }

    public GameObject CacheGameObject { get {
        if ( cacheGameObject == null ) {
            cacheGameObject = gameObject;
        }

        return cacheGameObject;
       } }

	/// <summary>
	/// banOperate blocks every key-down and the jump key-up. Releasing the slide key still clears
	/// isWillSlide first. The per-key bans are set through SetKeyBanState.
	/// </summary>
	private bool banOperate;                    //  禁止操作
	private bool banJumpKey;                    //  禁止跳跃
	private bool banSlideKey;                   //  禁止滑铲
	private bool banSkill;                      //  禁止使用技能
    protected bool banScud;                     //  禁止加速
    /// <summary>
    /// When true, OnCallBack_xSpritePlayOver returns immediately, so lead-in animations stay on
    /// their last frame and copter callbacks do not fire.
    /// </summary>
    protected bool banActionAutoRecovery;

    /// <summary>
    /// When true, ChangXSpriteAction ignores every request, freezing the current animation whatever
    /// the state logic asks for.
    /// </summary>
    [HideInInspector]
    public bool banChangAction;
	/// <summary>
	/// Set by Use and cleared at the end of that frame in LateUpdate. Until then GravityUpdate does
	/// nothing, so the role is not moved before lastPosition holds a real position.
	/// </summary>
	private bool firstFrame;

	public bool IsBanScud{ get { return banScud; } }

    #endregion

    #region Agreement

    /// <summary>
    /// Lazy GetComponent lookup; Awake reads it first to register the play-over callback and
    /// capture the base FPS.
    /// </summary>
    protected XSprite xSprite { get {
        if ( _xSprite == null ) {
            _xSprite = GetComponent<XSprite>();
        }

        return _xSprite;
       } }

    /// <summary>
    /// One-shot completion callbacks for the copter animations. OnCallBack_xSpritePlayOver calls
    /// each one when its action ends and then clears it.
    /// </summary>
    private System.Action onPutonCopterComplte;
    private System.Action onPickoffCopterComplte;

    /// <summary>
    /// Time spent without ground while running or sliding. After more than 0.2 s the role switches
    /// to droping, so short gaps between floor pieces are bridged without a fall.
    /// </summary>
    private float nolandingTime;
    protected bool landed;

    /// <summary>
    /// springSpeedUping and dashAboveBoost weaken gravity in GravityUpdate. needQuickFall is a
    /// pending request, quickFalling means the fast drop is active, and needCancelQuickFall asks
    /// LateUpdate to clear both. quickFallBouncing marks a spring bounce out of a quick fall so
    /// that a following air jump can be counted.
    /// </summary>
    private bool springSpeedUping;
    private bool dashAboveBoost;
    private bool needSlowFall;
    private bool needQuickFall;
    private bool needCancelQuickFall;
    private bool quickFalling;
    private bool quickFallBouncing;

    /// <summary>
    /// While needRollDown is set, GravityUpdate skips floor hits, letting the role drop through the
    /// floor it stands on. rollDownedTimer counts down the 0.12 s window set by RollDown.
    /// </summary>
    private bool needRollDown;
    private float rollDownedTimer;

    /// <summary>
    /// Position at the end of the previous frame, written in LateUpdate. GravityUpdate casts its
    /// floor-hit segment from here, so a fast fall cannot skip past a floor between frames.
    /// </summary>
    private Vector2 lastPosition;
    
    private bool inited;

    /// <summary>
    /// Grows by deltaTime every unpaused frame and resets to 0 when the slide key is pressed.
    /// </summary>
    private float lastDownKeyTimer;
    private bool activatedKeyEvent;

    ///// 飞行专用
    private float upSpeedNow;               //当前的系统Y方向速度
    /// <summary>
    /// In bonus mode without sky movement, each jump or slide key-down adds one and each key-up
    /// removes one (never below 0). Any positive count moves the role up; zero moves it down.
    /// upSpeedNow is the vertical speed for bonus, fly and deadDash, kept apart from the gravity
    /// speed.
    /// </summary>
    private int bonusUpKeyValue;
    /// <summary>
    /// Upper clamp for the non-sky bonus movement, computed in RoleInit as 640 minus height.
    /// </summary>
    private float bonusYMax;
    private bool useGravity = true;                 //是否使用重力
    /// <summary>
    /// Starts as true and picks the held-key, bounded movement rule in the bonus branch and in the
    /// bonus key handlers.
    /// </summary>
    private bool bonusUseSkyMoveMode = true;        //使用飞行模式移动规则

    ///// 死冲刺变量
    private bool readyDashOver;             //死冲刺准备完毕
    /// <summary>
    /// Target height for the dead dash, read from gameMain in RoleInit. readyDashOver becomes true
    /// once the role reaches it, which stops the movement and fires CallBack_DeadDashBenginOver
    /// exactly once.
    /// </summary>
    private float dashHigh;				    //冲刺高度
    private System.Action CallBack_DeadDashBenginOver;

    ///// 抖动变量
    private float shakeA;
    /// <summary>
    /// Read from gameMain in RoleInit and kept alongside the dash height.
    /// </summary>
    private float shakeT;
    private AnimationCurve shakeCureve;
    private float shakeNowTime;

    ///// 翻滚变量
    private bool canSlideOver;              //能够翻滚结束

    /// <summary>
    /// Held-key flags for fly and sky bonus movement. When both keys are held, lastDownKeyIsJump
    /// makes the most recently pressed key win: jump pressed last moves up, slide pressed last
    /// moves down.
    /// </summary>
    private bool jumpKeyDown;
    private bool slideKeyDown;
    private bool lastDownKeyIsJump;

    /// <summary>
    /// Y at the start of the last jump. A requested quick fall only starts once the role is falling
    /// or has risen gameMain.quickFallMiniHeigh above this value.
    /// </summary>
    private float beginJumpHigh;

    /// 天空冲刺专用
    private bool isFlyDash;

    ///  磁铁相关
    private MagnetObject magnet;
    /// <summary>
    /// Fetched in Awake; its centre is placed at half the general box height. isFlyDash, set by
    /// SkyDashEnter, stops the fly branch from replacing SkyDashInfo with the up, down or idle fly
    /// animations.
    /// </summary>
    public MagnetObject Magnet { get { return magnet; } }

    /// 附加技能相关
    protected bool isSouling;//是否飞魂状态
    /// <summary>
    /// soulRemainingTime is counted down in Update and calls SoulOver at zero. soulAllTime keeps
    /// the starting value.
    /// </summary>
    protected float soulRemainingTime;//剩余持续时间
    protected float soulAllTime;//总持续时间

    /// <summary>
    /// While set, the flash coroutine halves its alpha, and StopFlash restores 0.5 instead of 1.
    /// </summary>
    protected bool isStealthing;//是否隐身状态

    /// <summary>
    /// Only ActivateSheild sets it and only RemoveSheild clears it, so each activation is paired
    /// with exactly one shield-broken event.
    /// </summary>
    private bool sheilding;//是否护盾状态
    public bool Sheilding { get { return sheilding; } }

    /// <summary>
    /// Instances created under the role's transform. Their Exit or Remove methods call OverEffect
    /// on them.
    /// </summary>
    private Effect sheildEffectObject;//护盾特效
    protected Effect jinDouYunEffectObject;//金豆云特效

    /// <summary>
    /// Freezes Update only, not GravityUpdate or the key handlers. Visble clears it.
    /// </summary>
    [HideInInspector]
    public bool isRolePause;//暂停

    #endregion

    /// <summary> 角色初始化 </summary>
    private void Awake()
    {
        // gameMain must be fetched first, because gameFlow and the base values below are read from
        // it. powerStateArray gets six slots to match the six-bit loops in AddPowers and
        // RemovePowers. Registering the play-over callback here, and removing it in OnDestroy,
        // keeps one subscription for the component's lifetime.
        gameMain = MGameMain.GetInstance();
        speedTable = new Dictionary<string, float>();

        myTransform = transform;
        cacheGameObject = gameObject;
        buffManager = GetComponent<BuffableObject>();
        powerStateArray = new byte[6];

        xSprite.CallBack_PlayOver += OnCallBack_xSpritePlayOver;

        magnet = GetComponent<MagnetObject>();
        // Places the magnet's centre at half the standing box height.
        magnet.centerPoint = new Vector2(0, generalBoxSize.y * 0.5f);

        cacheRenderer = renderer as MeshRenderer;

        gameFlow = gameMain.gameFlow;
        // Captured before any ChangXSpriteAction call, since every action speed is a multiple of
        // this value.
        xSpriteBaseFPS = xSprite.frameSpeed;

        activatedKeyEvent = false;

        // Starts the run group with the plain run action, so currectRunAction is valid before
        // RoleInit first plays it.
        runActionGroup = new XSpriteActionGroup(runInfo);
        currectRunAction = runActionGroup.GetTopAction();
    }

    /// <summary>
    /// Unsubscribes from input only if RoleInit subscribed and GameInput still has an instance. The
    /// sprite callback is always removed, since Awake always added it.
    /// </summary>
    protected virtual void OnDestroy()
    {
		if (GameInput.GetInstance () != null && activatedKeyEvent)
        {
            activatedKeyEvent = false;

            GameInput.GetInstance().Event_KeyUp -= OnKeyUp;
            GameInput.GetInstance().Event_KeyDown -= OnKeyDown;
        }

        xSprite.CallBack_PlayOver -= OnCallBack_xSpritePlayOver;
    }

    /// <summary> 数值初始化 </summary>
    public void RoleInit()
    {
        // Resets per-run state. bonusYMax is computed from height before width and height are
        // copied from generalBoxSize below.
        inited = true;
        characterRawY = gameMain.roleBebinPosition.y;
        bonusYMax = 640 - height;

        characterState = CharacherStates.running;

        banJumpKey = false;
        banSlideKey = false;

        quickFallBouncing = false;
        needCancelQuickFall = false;
        callFlashNum = 0;

        // The jump limit is per role. For example, with roleJumpMax 2, one jump from the ground
        // leaves one air jump.
        jumpNumberMax = GameData.GetInstance().GetCurrectRoleData().roleJumpMax;
        nowJumpNumber = 0;

        banActionAutoRecovery = false;
        banScud = false;

        isBigest = false;

        width = generalBoxSize.x;
        height = generalBoxSize.y;

        // The subclass hook runs after the base flags are reset and before the run animation is
        // set, so subclasses can change currectRunAction or the flags.
        _Init();

        // Selects the run animation, then jumps to sequence frame 2 and pauses. The role shows a
        // still running pose until PlayAnimtor is called.
        ChangXSpriteAction(currectRunAction);

        xSprite.SequenceFrame = 2;
        PauseAnimtor();

        //*************************************/

        speedTable.Clear();

        // Dash shake values and the dead-dash target height are read from gameMain on every init.
        shakeA = gameMain.roleDashShakeA;
        shakeT = gameMain.roleDashShakeT;
        shakeCureve = gameMain.roleDashShakeCurve;
        dashHigh = gameMain.roleDashHigh;

        springSpeedUping = false;

        //*************************************/

        isStealthing = false;

        //*************************************/

        canSlideOver = true;
        isDead = false;
        isStopRun = false;

        // The activatedKeyEvent guard keeps repeated RoleInit calls from adding the key handlers
        // twice. UnUse and OnDestroy undo the subscription.
        if (!activatedKeyEvent)
        {
            activatedKeyEvent = true;
            GameInput.GetInstance().Event_KeyUp += OnKeyUp;
            GameInput.GetInstance().Event_KeyDown += OnKeyDown;

        }

        // When a TestEffect prefab is set, an instance is parented to the role; Update then moves
        // it to the sprite's first slot point each frame.
        if (TestEffect != null) {
            testEff = ObjectFactory.CreateObject(TestEffect, CacheTransform) as Effect;
        }
    }

    /// <summary> 被游戏获取到 </summary>
    public virtual void Use()
    {
        // The object is activated before RoleInit so coroutines and Update can run. Operation bans
        // are cleared and gravity restored, and firstFrame makes the next GravityUpdate skip once.
        CacheGameObject.SetActive(true);
        RoleInit();
        CanclBanOperate();
        RegainGravity();
        firstFrame = true;
    }

    /// <summary>
    /// Saves the run distance through gameFlow, unsubscribes input if it was subscribed, then
    /// deactivates the object.
    /// </summary>
    public virtual void UnUse() {
        gameFlow.SaveCurrectRoleDistance();

		if (activatedKeyEvent)
        {
            activatedKeyEvent = false;

            GameInput.GetInstance().Event_KeyUp -= OnKeyUp;
            GameInput.GetInstance().Event_KeyDown -= OnKeyDown;
        }
        CacheGameObject.SetActive(false);
    }

    /// <summary>
    /// Only forwards to the subclass hook _NotUse; no base state is reset.
    /// </summary>
    public void RoleNotUse()
    {
        _NotUse();
    }

    /// <summary>Update</summary>
    private void Update()
    {
        // A paused game or role skips all state logic, the _Update hook and the soul countdown for
        // this frame.
        if ( gameMain.IsGamePause || isRolePause ) {
            return;
        }

        deltaTime = Time.deltaTime;
        Vector3 nowPosition = myTransform.localPosition;
        lastDownKeyTimer += deltaTime;

        switch (characterState)
        {
            ///—————————————————— 跑 ———————————————————///
            case CharacherStates.running:
                if ( gameMain.IsGamePause || isRolePause ) {
                    return;
                }
                // A held slide key turns running into sliding at once, so the ground check below
                // already sees the sliding state on the next frame.
                if (isWillSlide) {
                    Slide();
                }

                if (landed)
                {
                    nolandingTime = 0;
                }
                else {
                    nolandingTime += deltaTime;
                }

                // Walking off an edge for more than 0.2 s counts as a used jump. With
                // jumpNumberMax 2, nowJumpNumber becomes 1, so Jump then takes its air-jump branch
                // and only one air jump remains.
                if (nolandingTime > 0.2f)
                {
                    characterState = CharacherStates.droping;

                    nowJumpNumber++;
                    ChangXSpriteAction(jumpInfo);

                    GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangeEmo(RoleEmo.Jump);
                    GameEventCanter.GetInstance().TriggerEvent_Player_Land(false);
                }
                break;
            ///—————————————————— 滑铲 ———————————————————///
            case CharacherStates.sliding:
                if ( gameMain.IsGamePause || isRolePause ) {
                    return;
                }
                // When the slide key is released, the standing box is tested against every scene
                // obstacle. The role stays sliding, and Jump stays blocked through canSlideOver,
                // until nothing overlaps the box.
                if (!isWillSlide)
                {
                    Rect generalRect = GetGeneralRectOnWorld();
                    List<ObstacleBase> allObstacles = gameFlow.GetOnSceneObstacleList();

                    canSlideOver = true;
                    
                    for (int i = 0; i < allObstacles.Count; i++)
                    {
                        if (VTools.CheckRectIntersect(generalRect, allObstacles[i].GetRectOnWorld()))
                        {
                            canSlideOver = false;
                            break;
                        }
                    }

                    if (canSlideOver)
                    {
                        SlideOverToRun();
                    }
                }

                if (landed)
                {
                    nolandingTime = 0;
                }
                else {
                    nolandingTime += deltaTime;
                }

                // Same edge fall-off as in running, but the slide must first be ended so listeners
                // receive the slide-end event.
                if (nolandingTime > 0.2f)
                {
                    if (characterState == CharacherStates.sliding) {
                        SlideOver();
                    }

                    characterState = CharacherStates.droping;

                    nowJumpNumber++;
                    ChangXSpriteAction(jumpInfo);

                    GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangeEmo(RoleEmo.Jump);
                    GameEventCanter.GetInstance().TriggerEvent_Player_Land(false);
                }
                break;
            ///—————————————————— 跳跃 ———————————————————///
            case CharacherStates.jumping:
                if ( gameMain.IsGamePause || isRolePause ) {
                    return;
                }
                // The apex is reached once upward speed is used up. A first jump plays
                // jumpToDropInfo, which the play-over callback turns into dropInfo. An air jump
                // goes straight to dropInfo, and a slow fall starts its fade-in.
                if (nowUpSpeedForPixel <= 0)
                {
                    characterState = CharacherStates.droping;
                    if (needSlowFall)
                    {
                        ChangXSpriteAction(slowFallFadeInInfo);
                    }
                    else
                    {
                        if (nowJumpNumber > 1)
                        {
                            ChangXSpriteAction(dropInfo);
                        }
                        else
                        {
                            ChangXSpriteAction(jumpToDropInfo);
                        }
                    }
                }
                break;
            ///—————————————————— 下落 ———————————————————///
            case CharacherStates.droping:
                if ( gameMain.IsGamePause || isRolePause ) {
                    return;
                }
                // Enters slow-fall visuals when slow fall is switched on mid-drop, unless the
                // fade-in or the loop is already playing.
                if (needSlowFall && xSprite.Action != slowFallInfo.actionID && xSprite.Action != slowFallFadeInInfo.actionID)
                {
                    ChangXSpriteAction(slowFallFadeInInfo);
                }

                // On touchdown the quick-fall flags are reset and the spring speed term is
                // dropped. The int overload of RemoveSpeedItem turns the instance ID into the same
                // string key that SpringSpeedUp added.
                if (landed)
                {
                    needQuickFall = false;
                    quickFalling = false;
                    quickFallBouncing = false;

                    if (springSpeedUping) {
                        RemoveSpeedItem(GetInstanceID());
                        springSpeedUping = false;
                    }

                    if (isBigest) {
                        gameMain.ShakeScreen(0.25f);
                        AudioManager.Instance().Play(AudioIDManager.Single.roleBigestLandAudio);

                        if (GameData.GetInstance().effectOn && GameData.GetInstance().supBigestLandDustEffect) {
                            Effect eff = ObjectFactory.CreateObject(gameMain.biggestLandDust, gameMain.effectLayer) as Effect;
                            eff.CacheTranform.localPosition = CacheTransform.localPosition;
                            eff.StartEffect();
                        }
                    }

                    // Whether more than one jump was used is read before the counter resets. It
                    // chooses the landing animation, which is used only when the run action is the
                    // plain runInfo.
                    bool isMutilJump = nowJumpNumber > 1;
                    nowJumpNumber = 0;

                    GameEventCanter.GetInstance().TriggerEvent_Player_Land(true);

                    if (isWillSlide)
                    {
                        Slide();
                    }
                    else
                    {
                        if (usedDashAnimation)
                        {
                            RegainRunAnimation();
                            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangeEmo(RoleEmo.Dash);
                        }
                        else
                        {
                            if (needSlowFall)
                            {
                                ChangXSpriteAction(slowFallFadeOutInfo);
                            }
                            else
                            {
                                if (isMutilJump && currectRunAction.actionID == runInfo.actionID)
                                {
                                    ChangXSpriteAction(landingInfo);
                                }
                                else
                                {
                                    ChangXSpriteAction(currectRunAction);
                                }
                            }

                            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangeEmo(RoleEmo.Normal);
                        }

                        characterState = CharacherStates.running;
                    }

                    // Slot 4 of powerStateArray is the load power. The dust effect appears only
                    // with effects on, a prefab assigned, and the role not in big form.
                    if (powerStateArray[4] != 0)//只有拥有负重被动技才有
                    {
                        if (GameData.GetInstance().effectOn && loadingEffect && !isBigest) {
                            Effect eff = ObjectFactory.CreateObject(loadingEffect, gameMain.effectLayer) as Effect;
                            Transform effTransform = eff.transform;
                            effTransform.localPosition = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y);
                            eff.StartEffect();
                        }
                    }
                }

                // Falling below y = -400 hands the role to gameFlow as out of the screen.
                if (myTransform.localPosition.y < -400)
                {
                    gameFlow.RoleDropOutScreen(this);
                }
                break;
            ///—————————————————— 传送 ———————————————————///
            case CharacherStates.scud:
                if ( gameMain.IsGamePause || isRolePause ) {
                    return;
                }
                break;
            ///—————————————————— 死冲刺 ———————————————————///
            case CharacherStates.deadDash:
                // Moves y toward dashHigh at 1.5 times upSpeedNow. For example, upSpeedNow 300
                // with deltaTime 0.02 moves 9 units per frame. On reaching the target it clamps
                // and fires the callback once. Only the upward approach switches to scudInfo;
                // coming down keeps the jump animation set in DeadDashEnter.
                if (!readyDashOver)
                {
                    float newSpeed = nowPosition.y + upSpeedNow * 1.5f * deltaTime;

                    if (upSpeedNow > 0)
                    {
                        if (newSpeed >= dashHigh)
                        {
                            newSpeed = dashHigh;
                            readyDashOver = true;

                            ChangXSpriteAction(scudInfo);

                            if (CallBack_DeadDashBenginOver != null)
                            {
                                CallBack_DeadDashBenginOver();
                            }
                        }
                    }
                    else
                    {
                        if (newSpeed <= dashHigh)
                        {
                            newSpeed = dashHigh;
                            readyDashOver = true;

                            if (CallBack_DeadDashBenginOver != null)
                            {
                                CallBack_DeadDashBenginOver();
                            }
                        }
                    }

                    myTransform.localPosition = new Vector3(nowPosition.x, newSpeed, nowPosition.z);
                }
                break;
            ///—————————————————— 加速奖励 ———————————————————///
            case CharacherStates.bonus:
                // Sky bonus movement: holding a key sets the full fly speed up or down, and
                // releasing it stops at once. The role is clamped between 0 and gameHeight minus
                // the standing box height, and speed is zeroed at either edge.
                if (bonusUseSkyMoveMode)
                {
                    bool moveFlag = false;

                    bool moveUp = false;
                    bool moveDown = false;

                    if (jumpKeyDown &&  slideKeyDown)
                    {
                        if (lastDownKeyIsJump)
                        {
                            moveUp = true;
                        }
                        else {
                            moveDown = true;
                        }
                    } else if (jumpKeyDown) {
                        moveUp = true;
                    } else if (slideKeyDown) {
                        moveDown = true;
                    }

                    if (moveUp) {
                        if (myTransform.localPosition.y < gameMain.gameHeight - generalBoxSize.y)
                        {
                            upSpeedNow = MovementSetting.Single.roleFlySpeedMax;
                            moveFlag = true;
                        }
                    }
                    else if (moveDown) {
                        if (myTransform.localPosition.y > 0)
                        {
                            upSpeedNow = -MovementSetting.Single.roleFlySpeedMax;
                            moveFlag = true;
                        }
                    }
                    if (!moveFlag && upSpeedNow != 0) {
                        upSpeedNow = 0;
                    }
                    if (upSpeedNow != 0) {
                        float tempY = myTransform.localPosition.y + upSpeedNow * Time.deltaTime;
                        if (tempY <= 0)
                        {
                            tempY = 0.0f;
                            upSpeedNow = 0;
                        }
                        else if (tempY >= gameMain.gameHeight - generalBoxSize.y)
                        {
                            tempY = gameMain.gameHeight - generalBoxSize.y;
                            upSpeedNow = 0;
                        }
                        myTransform.localPosition = new Vector2(myTransform.localPosition.x, tempY);
                    }
                }
                else
                {
                    // Non-sky bonus movement: any held key climbs at roleUpSpeed, otherwise the
                    // role sinks at roleDownSpeed. The result is clamped between -gameDeviate and
                    // bonusYMax.
                    if (bonusUpKeyValue > 0)
                    {
                        upSpeedNow = gameMain.roleUpSpeed;
                    }
                    else
                    {
                        upSpeedNow = -gameMain.roleDownSpeed;
                    }

                    float newY = Mathf.Clamp(nowPosition.y + upSpeedNow * deltaTime, -gameMain.gameDeviate, bonusYMax);
                    myTransform.localPosition = new Vector3(nowPosition.x, newY, nowPosition.z);
                }
                break;
            ///—————————————————— 飞行 ———————————————————///
            case CharacherStates.fly:
                // Fly movement uses the same key priority as bonus. With inertia on, speed changes
                // by roleFlyAcceleration times deltaTime toward plus or minus roleFlySpeedMax;
                // with it off, speed jumps straight to the maximum. Animation swaps are skipped
                // while the copter pick-off animation plays or a sky dash is active.
                bool flag = false;
                
                bool flyUp = false;
                bool flyDown = false;

                if (jumpKeyDown &&  slideKeyDown)
                {
                    if (lastDownKeyIsJump)
                    {
                        flyUp = true;
                    }
                    else {
                        flyDown = true;
                    }
                } else if (jumpKeyDown) {
                    flyUp = true;
                } else if (slideKeyDown) {
                    flyDown = true;
                }

                
                if (flyUp)
                {
                    if (myTransform.localPosition.y < gameMain.gameHeight - generalBoxSize.y)
                    {
                        if (MovementSetting.Single.skyFlyUsedInertia)
                        {
                            upSpeedNow = Mathf.Min(
                                upSpeedNow + MovementSetting.Single.roleFlyAcceleration * Time.deltaTime,
                                MovementSetting.Single.roleFlySpeedMax);
                        }
                        else
                        {
                            upSpeedNow = MovementSetting.Single.roleFlySpeedMax;
                        }
                        flag = true;

                        if (xSprite.Action != flyUpInfo.actionID && 
                            xSprite.Action != pickoffCopterInfo.actionID && 
                            !isFlyDash)
                        {
                            ChangXSpriteAction(flyUpInfo);
                        }
                    }
                }
                else if (flyDown)
                {
                    if (myTransform.localPosition.y > 0)
                    {
                        if (MovementSetting.Single.skyFlyUsedInertia)
                        {
                            upSpeedNow = Mathf.Max(
                                upSpeedNow - MovementSetting.Single.roleFlyAcceleration * Time.deltaTime,
                                -MovementSetting.Single.roleFlySpeedMax);
                        }
                        else
                        {
                            upSpeedNow = -MovementSetting.Single.roleFlySpeedMax;
                        }
                        flag = true;

                        if (xSprite.Action != flyDownInfo.actionID && 
                            xSprite.Action != pickoffCopterInfo.actionID && 
                            !isFlyDash)
                        {
                            ChangXSpriteAction(flyDownInfo);
                        }
                    }
                }

                if (!flag)
                {
                    if (xSprite.Action != flyInfo.actionID && 
                        xSprite.Action != pickoffCopterInfo.actionID && 
                        !isFlyDash)
                    {
                        ChangXSpriteAction(flyInfo);
                    }

                    // With no key held and inertia on, speed decays toward zero. For example,
                    // acceleration 1000 at deltaTime 0.02 gives a 20 step: speed 100 becomes 80,
                    // and speed 15 becomes 0 instead of changing sign.
                    if (upSpeedNow != 0)
                    {
                        if (MovementSetting.Single.skyFlyUsedInertia)
                        {
                            int dir = upSpeedNow > 0 ? 1 : -1;

                            float subSpeed = MovementSetting.Single.roleFlyAcceleration * Time.deltaTime;
                            if (Mathf.Abs(upSpeedNow) <= subSpeed)
                            {
                                upSpeedNow = 0;
                            }
                            else
                            {
                                upSpeedNow = (Mathf.Abs(upSpeedNow) - subSpeed) * dir;
                            }
                        }
                        else
                        {
                            upSpeedNow = 0;
                        }
                    }
                }

                // The bounds are applied after integration, and hitting either bound kills the
                // speed, so inertia does not carry the role against the edge.
                if (upSpeedNow != 0)
                {
                    float tempY = myTransform.localPosition.y + upSpeedNow * Time.deltaTime;
                    if (tempY <= 0)
                    {
                        tempY = 0.0f;
                        upSpeedNow = 0;
                    }
                    else if (tempY >= gameMain.gameHeight - generalBoxSize.y)
                    {
                        tempY = gameMain.gameHeight - generalBoxSize.y;
                        upSpeedNow = 0;
                    }
                    myTransform.localPosition = new Vector2(myTransform.localPosition.x, tempY);
                }
                break;
            ///—————————————————— 死亡状态 ———————————————————///
            case CharacherStates.die:
                // Die turns gravity back on so the body falls. Here the fall is stopped at ground
                // height when rebirth is allowed, otherwise at -400, and gravity is switched off
                // again there.
                if (canReborn)
                {
                    if (nowPosition.y <= characterRawY)
                    {
                        ClearGravity();

                        myTransform.localPosition = new Vector3(
                            nowPosition.x, 
                            characterRawY, 
                            0);
                    }
                }
                else
                {
                    if (nowPosition.y < -400) {
                        ClearGravity();

                        myTransform.localPosition = new Vector3(nowPosition.x, -400, 0);
                    }
                }
                break;
            ///—————————————————— 胜利状态 ———————————————————///
            case CharacherStates.win:
                // The win animation starts only once the role stands on a floor or sits exactly at
                // ground height, and it is set only once.
                if (landed || myTransform.localPosition.y == characterRawY)
                {
                    if (xSprite.Action != winInfo.actionID)
                    {
                        ChangXSpriteAction(winInfo);
                    }
                }
                break;
            ///——————————————————————————————————————————————///
            case CharacherStates.waitDelete:
                // A role waiting for deletion is moved left by the scroll distance of this frame,
                // so it leaves the screen with the scenery.
                myTransform.Translate(Vector3.left * gameFlow.GetFrameDistance());
                break;
        }
        // Subclass per-frame logic runs after the base state logic for this frame.
        _Update(deltaTime);

        // Moves the test effect to the first slot rect's x, y and points it along the vector from
        // the rect's size to its position.
        if (xSprite.GetSlotPoint().Length > 0 && testEff != null) {
            Rect point = xSprite.GetSlotPoint()[0];
            testEff.CacheTranform.localPosition = new Vector2(point.x, point.y);
            testEff.CacheTranform.up = (new Vector2(point.x, point.y) - new Vector2(point.width, point.height)).normalized;
        }

        // The soul countdown runs in every state, but only while Update is not paused.
        if (isSouling) {
            soulRemainingTime -= Time.deltaTime;
            if (soulRemainingTime <= 0) {
                SoulOver();
            }
        }
    }

    /// <summary>
    /// Records the final position of the frame for the next GravityUpdate segment cast. A cancel
    /// requested by PassiveJump takes effect here, so quickFalling stays readable for the rest of
    /// the frame in which the bounce happened.
    /// </summary>
    private void LateUpdate() {
        lastPosition = myTransform.localPosition;

        if (needCancelQuickFall)
        {
            needCancelQuickFall = false;

            needQuickFall = false;
            quickFalling = false;
        }

		if (firstFrame) {
			firstFrame = false;
		}
		
    }

    /// <summary>
    ///  处理角色的每帧下降位移和重力施加,需要被外部调用
    /// </summary>
    public void GravityUpdate( float distance )
    {
		// Does nothing while gravity is off or during the first frame after Use.
		if (!useGravity || 
			firstFrame) {
			return;
		}

        // A pending quick fall fires once the role is falling or has risen at least
        // quickFallMiniHeigh above its jump start, so a tap just after takeoff waits until the
        // jump has some height.
        if (needQuickFall && !quickFalling)
        {
            quickFalling = nowUpSpeedForPixel < 0 || myTransform.localPosition.y - beginJumpHigh >= gameMain.quickFallMiniHeigh;
            if (quickFalling)
            {
                QuickFallExecute();
            }
        }

        MGameMain.JumpType jumpType = gameMain.jumpType;

        float quickFallMutli = gameMain.quickFallMutli;
        float quickDecay = MovementSetting.Single.SlowFallDecay;
        // Gravity multiplier: quickFallMutli while quick falling, SlowFallDecay only while falling
        // with slow fall on, otherwise 1. A spring boost then takes priority over the dash boost
        // for a further decay factor.
        float gravitySpeed = gameMain.RoleGravity * (quickFalling ? quickFallMutli : 
            (nowUpSpeedForPixel < 0 && needSlowFall ? quickDecay : 1));

        if (springSpeedUping)
        {
            gravitySpeed *= gameMain.RoleSpringGravityDecay;
        }
        else if (dashAboveBoost)
        {
            gravitySpeed *= gameMain.RoleDashGravityDecay;
        }

        // In fixedDistance mode the step is the distance argument, so the jump arc depends on
        // ground covered rather than time; otherwise it is the frame time.
        float tempDistance = jumpType == MGameMain.JumpType.fixedDistance ? 
            distance : Time.deltaTime;

        // Standard constant-acceleration step, v·t + ½·g·t². For example, v 500, g -2000 and t
        // 0.02 give 10 - 0.4 = 9.6 units up.
        float distanceFromGravity = nowUpSpeedForPixel * tempDistance + (0.5f * gravitySpeed * tempDistance * tempDistance);

        List<Floor> allFloors = gameFlow.GetOnSceneFloorList();
        int allCount = allFloors.Count;

        int collisionFlag = -1; 
        float newY = 0;

        if (!needRollDown)
        {
            // Floors are only checked when the role is not rising. The segment starts 20 right of
            // and 20 above last frame's position and ends at the predicted height. The loop does
            // not break, so the last floor in the list that reports a hit sets the landing height.
            if (nowUpSpeedForPixel <= 0) {
                Vector2 endPoint = lastPosition + new Vector2(20, 0) + new Vector2(0, distanceFromGravity);
                for (int i = 0; i < allCount; i++)
                {
                    Vector2 hitY;
                    if (allFloors [i].CheckHorizontalPointHit (
                            lastPosition + new Vector2 (20, 0) + Vector2.up * 20, endPoint, out hitY))
                    {
                        collisionFlag = i;
                        newY = hitY.y;
                    }
                }
            }
        }
        else
        {
            // During a roll down, floor hits are ignored until the 0.12 s timer runs out, so the
            // role can drop through the floor it stood on.
            rollDownedTimer -= Time.deltaTime;
            if (rollDownedTimer <= 0) {
                needRollDown = false;
            }
        }

        if (collisionFlag == -1)
        {
            // With no floor hit, the role falls freely unless it has the not-drop-die power, is
            // not rising, and the next step would go below characterRawY. In that case it is
            // snapped to the start height and counts as landed.
            if (!IsNotDropDie() || nowUpSpeedForPixel > 0 || myTransform.localPosition.y + distanceFromGravity > characterRawY)
            {
                myTransform.localPosition = new Vector2(myTransform.localPosition.x, myTransform.localPosition.y + distanceFromGravity);
                // Speed gains gravity, but cannot fall below -2000, or below SlowFallMaxSpeed
                // during a slow fall.
                nowUpSpeedForPixel = Mathf.Max(nowUpSpeedForPixel + gravitySpeed * tempDistance, needSlowFall ? 
                    MovementSetting.Single.SlowFallMaxSpeed : -2000);
                landed = false;
            }
            else {
                myTransform.localPosition = new Vector2(myTransform.localPosition.x, gameMain.roleBebinPosition.y);
                nowUpSpeedForPixel = 0;
                landed = true;
            }
        }
        else
        {
            myTransform.localPosition = new Vector2(
                myTransform.localPosition.x,
                newY);
            nowUpSpeedForPixel = 0;
            landed = true;
        }
    }

    /// <summary>
    /// Called when the sprite finishes an action. The copter callbacks run first, and then the
    /// state decides the follow-up animation.
    /// </summary>
    protected virtual void OnCallBack_xSpritePlayOver()
    {
        if (banActionAutoRecovery ) {
            return;
        }

        if (xSprite.Action == putonCopterInfo.actionID && onPutonCopterComplte != null)
        {
            onPutonCopterComplte();
            onPutonCopterComplte = null;
        }
        else if (xSprite.Action == pickoffCopterInfo.actionID && onPickoffCopterComplte != null)
        {
            onPickoffCopterComplte();
            onPickoffCopterComplte = null;
        }

        // Follow-ups: running restores the run or dash animation, beginSlide becomes slide,
        // fade-in becomes slow fall, jumpToDrop becomes drop, die becomes dead, and the sky change
        // action becomes fly in both fly and wait states.
        switch (characterState)
        {
            case CharacherStates.running:
                if ( gameMain.IsGamePause || isRolePause ) {
                    return;
                }
                RegainRunAnimation();
                break;
            case CharacherStates.sliding:
                if ( xSprite.Action == beginSlideInfo.actionID ) {
                    ChangXSpriteAction(slideInfo);
                }
                break;
            case CharacherStates.droping:
                if ( xSprite.Action == slowFallFadeInInfo.actionID )
                {
                    ChangXSpriteAction(slowFallInfo);
                }

                if ( xSprite.Action == jumpToDropInfo.actionID )
                {
                    ChangXSpriteAction(dropInfo);
                }
                break;
            case CharacherStates.die:
                if ( xSprite.Action == dieInfo.actionID )
                {
                    ChangXSpriteAction(deadInfo);
                }
                break;
            case CharacherStates.fly:
                if ( xSprite.Action == enterskyChangeFlyActionInfo.actionID )
                {
                    ChangXSpriteAction(flyInfo);
                }
                break;
            case CharacherStates.wait:
                if ( xSprite.Action == enterskyChangeFlyActionInfo.actionID )
                {
                    ChangXSpriteAction(flyInfo);
                }
                break;
        }
    }

    /// <summary> 核心私有方法简短指令。按键按下 </summary>
    private void OnKeyDown(int key)
    {
        // Key 0 is jump and key 1 is slide. Pausing or banOperate drops the press entirely,
        // including the _KeyDown hook.
        if (gameMain.IsGamePause || banOperate)
        {
            return;
        }

        switch (key)
        {
            case 0:
                if (banJumpKey) {
                    return;
                }
                switch (characterState) {
                    case CharacherStates.running:
                    case CharacherStates.jumping:
                    case CharacherStates.sliding:
                    case CharacherStates.droping:
                        // A jump cancels a requested or active quick fall before jumping, so the
                        // new upward speed is not overridden by QuickFallExecute.
                        if (needQuickFall) {
                            needQuickFall = false;
                        }
                        if (quickFalling) {
                            quickFalling = false;
                        }
                        Jump();
                        break;
                    case CharacherStates.special:
                        Special_OnKeyDown(key);
                        break;
                    case CharacherStates.bonus:
                        if (bonusUseSkyMoveMode)
                        {
                            jumpKeyDown = true;
                            lastDownKeyIsJump = true;
                        }
                        else
                        {
                            bonusUpKeyValue++;
                        }
                        break;
                    case CharacherStates.fly:
                        jumpKeyDown = true;
                        lastDownKeyIsJump = true;
                        break;
                }
                break;
            case 1:
                if (banSlideKey)
                {
                    return;
                }

                switch (characterState) {
                    case CharacherStates.running:
                    case CharacherStates.sliding:
                        // In the air the slide key requests a quick fall and also arms the slide,
                        // so the landing branch goes straight into sliding.
                        isWillSlide = true;
                        break;
                        case CharacherStates.jumping:
                    case CharacherStates.droping:
                        QuickFall();
                        isWillSlide = true;
                        break;
                        
                    case CharacherStates.special:
                        Special_OnKeyDown(key);
                        break;
                    case CharacherStates.bonus:
                        if (bonusUseSkyMoveMode)
                        {
                            slideKeyDown = true;
                            lastDownKeyIsJump = false;
                        }
                        else
                        {
                            bonusUpKeyValue++;
                        }
                        break;
                    case CharacherStates.fly:
                        slideKeyDown = true;
                        lastDownKeyIsJump = false;
                        break;
                }
                
				// Reached for every slide press that is not banned, whatever the state.
				lastDownKeyTimer = 0;
                break;
        }

        // The subclass hook sees every accepted key press after the base handling.
        _KeyDown(key);
    }

    /// <summary> 核心私有方法简短指令。按键弹起 </summary>
    private void OnKeyUp(int key)
    {
        // Releases are not blocked while the game is paused for the slide key's isWillSlide reset;
        // all other release handling respects pause and bans.
        switch (key)
        {
            case 0:
                if (gameMain.IsGamePause || banOperate || banJumpKey) {
                    return;
                }

                switch (characterState) {
                    case CharacherStates.special:
                        Special_OnKeyUp(key);
                        break;
                    case CharacherStates.bonus:
                        if (bonusUseSkyMoveMode)
                        {
                            jumpKeyDown = false;
                        }
                        else
                        {
                            bonusUpKeyValue = Mathf.Max(0, bonusUpKeyValue - 1);
                        }
                        break;
                    case CharacherStates.fly:
                        jumpKeyDown = false;
                        break;
                    // Releasing jump during a slow fall switches to the ordinary drop animation;
                    // needSlowFall itself stays set.
                    case CharacherStates.droping:
                        if (needSlowFall) {
                            ChangXSpriteAction(dropInfo);
                        }
                        break;
                }
                break;
            case 1:
                // The slide intent is cleared before any ban or pause check, so a release always
                // ends a held slide.
                isWillSlide = false;
                if (banSlideKey) {
                    return;
                }

                if (gameMain.IsGamePause || banOperate) {
                    return;
                }

                switch (characterState) {
                        
                    case CharacherStates.special:
                        Special_OnKeyUp(key);
                        break;
                    case CharacherStates.bonus:
                        if (bonusUseSkyMoveMode)
                        {
                            slideKeyDown = false;
                            
                        }
                        else
                        {
                            bonusUpKeyValue = Mathf.Max(0, bonusUpKeyValue - 1);
                        }
                        break;
                    case CharacherStates.fly:
                        slideKeyDown = false;
                        break;
                }
                break;
        }
    }
    
    #region 一般行为

    /// <summary> 清空重力 </summary> 
    public void ClearGravity() {
        // Also zeroes vertical speed; RegainGravity does not restore it, so motion resumes from
        // rest.
        useGravity = false;
        nowUpSpeedForPixel = 0f;
    }

    /// <summary> 恢复重力 </summary> 
    public void RegainGravity() {
        // Only turns gravity back on; the speed stays whatever other code last set.
        useGravity = true;
    }

    /// <summary> 初始化重力 </summary> 
    public void InitGravity()
    {
        // Zeroes vertical speed without changing whether gravity is on.
        nowUpSpeedForPixel = 0f;
    }

    /// <summary> 是否开启了重力 </summary> 
    public bool GravityOpening() {
        return useGravity;
    }

    /// <summary> 跳 </summary> 
    public void Jump() {
        // Blocked while dead, and while sliding under an obstacle (canSlideOver is false), so the
        // role cannot jump into a ceiling.
        if (isDead) {
            return;
        }

        if (characterState == CharacherStates.sliding && !canSlideOver) {
            return;
        }

        int jumpNumberBefore = nowJumpNumber;
        // A ground jump uses the full RoleJumpSpeed and records its start height for the
        // quick-fall threshold. An air jump needs spare jumps and the multi-jump switch, and uses
        // RoleJumpSpeed times mutliJumpDecay.
        if (nowJumpNumber == 0)
        {
			AudioManager.Instance().Play(AudioIDManager.Single.roleJumpAudio);

			ChangXSpriteAction(jumpInfo);
            if (characterState == CharacherStates.sliding)
            {
                SlideOver();
            }

            characterState = CharacherStates.jumping;
            nowUpSpeedForPixel = gameMain.RoleJumpSpeed;
            nowJumpNumber++;

            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangeEmo(RoleEmo.Jump);
            GameEventCanter.GetInstance().TriggerEvent_Player_Land(false);
            GameEventCanter.GetInstance().TriggerEvent_Player_Jump(nowJumpNumber);

            GameData.GetInstance().saveInfo_JumpCount++;
            beginJumpHigh = myTransform.localPosition.y;

        }
        else if (nowJumpNumber < jumpNumberMax && GameData.GetInstance().mutilJumpSwitch)
        {
			AudioManager.Instance().Play(AudioIDManager.Single.roleJumpAudio);

			ChangXSpriteAction(doubleJumpInfo);
            characterState = CharacherStates.jumping;
            nowUpSpeedForPixel = gameMain.RoleJumpSpeed * gameMain.mutliJumpDecay;
            nowJumpNumber++;

            // An air jump right after a quick-fall bounce is counted in the save data once, then
            // the bounce mark is cleared.
            if (quickFallBouncing) {
                GameData.GetInstance().saveInfo_QUICK_FALL_MUTLI_JUMP_COUNT++;
                quickFallBouncing = false;
            }

            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangeEmo(RoleEmo.DoubleJump);
            GameEventCanter.GetInstance().TriggerEvent_Player_Jump(nowJumpNumber);
            GameData.GetInstance().saveInfo_JumpCount++;
            GameData.GetInstance().saveInfo_DoubleJumpCount++;
        }

        // With gravity scaled by RoleDashGravityDecay d during a dash, scaling the start speed by
        // √d keeps the apex height v²/2g unchanged. For example, d = 0.25 halves both the speed
        // and the apex time.
        if (nowJumpNumber != jumpNumberBefore && gameMain.jumpType == MGameMain.JumpType.fixedDistance && dashAboveBoost)
        {
            nowUpSpeedForPixel *= Mathf.Sqrt(gameMain.RoleDashGravityDecay);
        }

        // The subclass hook runs even when no jump happened.
        _Jump();
    }

    /// <summary> 角色  跳 </summary> 
    public virtual void _Jump()
    {

    }

    /// <summary> 被动跳跃 </summary> 
    public void PassiveJump(float upSpeed, bool spring = false) {
        // An upward push from outside, such as a spring. It ends any spring speed term first and
        // keeps the larger of the push and the current upward speed.
        if (springSpeedUping)
        {
            RemoveSpeedItem(GetInstanceID().ToString());
            springSpeedUping = false;
        }

		AudioManager.Instance().Play(AudioIDManager.Single.roleJumpAudio);

		// The jump animation is forced only from ground, drop, landing, hurt or quick-fall
		// actions, so special animations such as flying or dashing are left alone.
		if (xSprite.Action == runInfo.actionID ||
            xSprite.Action == beginSlideInfo.actionID ||
            xSprite.Action == slideInfo.actionID ||
            xSprite.Action == dropInfo.actionID ||
            xSprite.Action == jumpToDropInfo.actionID ||
            xSprite.Action == landingInfo.actionID ||
            xSprite.Action == hurtInfo.actionID ||
            xSprite.Action == quickFallInfo.actionID) {
            ChangXSpriteAction(jumpInfo);
        }

        if (characterState == CharacherStates.sliding)
        {
            SlideOver();
        }

        characterState = CharacherStates.jumping;
        nowUpSpeedForPixel = Mathf.Max(upSpeed, nowUpSpeedForPixel);
        
        // A non-spring push gets the same √decay scaling as Jump during a dash, so its apex
        // matches the undashed apex.
        if (!spring && gameMain.jumpType == MGameMain.JumpType.fixedDistance && dashAboveBoost)
        {
            nowUpSpeedForPixel *= Mathf.Sqrt(gameMain.RoleDashGravityDecay);
        }

        GameData gameData = GameData.GetInstance();

        // A bounce out of a quick fall uses up all jumps unless the current role allows multi
        // jumps after a fall drop and the quick-fall-jump switch is on. Any other push leaves one
        // jump counted.
        if (quickFalling && 
            (!gameData.roleDatas[gameData.currectUsedRoleSuffix].mutliJumpAfterFallDrop || 
             !gameData.quickFallJumpSwitch))
        {
            FullAllJumpNumber();
        }
        else
        {
            nowJumpNumber = 1;
        }

        if (needQuickFall)
        {
            needQuickFall = false;
        }

        // Ending the quick fall is deferred to LateUpdate, and the bounce is marked so that a
        // following air jump can be counted.
        if (quickFalling)
        {
            needCancelQuickFall = true;
            quickFallBouncing = true;
        }
        else
        {
            quickFallBouncing = false;
        }

        GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangeEmo(RoleEmo.Jump);
        GameEventCanter.GetInstance().TriggerEvent_Player_Land(false);
        beginJumpHigh = myTransform.localPosition.y;
    }

    /// <summary> 弹簧加速 </summary> 
    public void SpringSpeedUp() {
        // Adds springAddSpeed under the instance ID string only once. The flag prevents a
        // duplicate Dictionary key, and landing or the next PassiveJump removes the entry.
        if (!springSpeedUping)
        {
            AddSpeedItem(GetInstanceID().ToString(), gameMain.springAddSpeed);
            springSpeedUping = true;
        }
    }

    /// <summary> 弹跳 </summary> 
    public void Bounce()
    {
        // A small downward speed of 5% of the jump speed.
        nowUpSpeedForPixel = -0.05f*gameMain.RoleJumpSpeed;
    }

    /// <summary> 恢复二段跳五屏使用权 </summary> 
    public void FullAllJumpNumber()
    {
        // Leaves no air jumps until the next landing resets the counter.
        nowJumpNumber = jumpNumberMax;
    }

    /// <summary> 改变角色是否停止跑步状态 </summary> 
    public void ChangeRoleStopRun(bool stop)
    {
        // Sets the flag that makes GetNowSpeed return 0.
        isStopRun = stop;
    }

    /// <summary> 滑铲 </summary> 
    private void Slide()
    {
		// Plays the slide sound, enters sliding with the begin-slide lead-in, and notifies
		// listeners that sliding started.
		AudioManager.Instance().Play(AudioIDManager.Single.roleSlideAudio);
        characterState = CharacherStates.sliding;
        ChangXSpriteAction(beginSlideInfo);

        GameEventCanter.GetInstance().TriggerEvent_Player_Slide(true);
    }

    /// <summary>
    /// The run animation is restored only if a slide animation is still showing, so an animation
    /// set meanwhile is not overwritten.
    /// </summary>
    protected void SlideOverToRun()
    {
        if (xSprite.Action == slideInfo.actionID || xSprite.Action == beginSlideInfo.actionID)
        {
            RegainRunAnimation();
        }

        characterState = CharacherStates.running;
        SlideOver();
    }

    /// <summary>
    /// Only fires the slide-end event; each caller sets the next state itself.
    /// </summary>
    protected void SlideOver() {
        GameEventCanter.GetInstance().TriggerEvent_Player_Slide(false);
    }

    /// <summary> QuickFall </summary> 
    protected void QuickFall()
    {
        // Only arms the request, and only when the game's quick-fall switch is on. GravityUpdate
        // decides when it actually starts.
        if (!needQuickFall && GameData.GetInstance().quickFallSwitch) {
            needQuickFall = true;
            needCancelQuickFall = false;
        }
    }

    /// <summary>
    /// Cuts off any upward speed, forces the droping state, plays the quick-fall animation, counts
    /// it in save data and plays its sound.
    /// </summary>
    protected void QuickFallExecute() {
        if (nowUpSpeedForPixel > 0) {
            nowUpSpeedForPixel = 0;
        }

        if (characterState != CharacherStates.droping) {
            characterState = CharacherStates.droping;
        }

        ChangXSpriteAction(quickFallInfo);
        
        GameData.GetInstance().saveInfo_QUICK_FALL_COUNT++;
		AudioManager.Instance().Play(AudioIDManager.Single.roleQuickFallAudio);
	}
		

    /// <summary>
    /// True only while the fast drop is active, not while it is merely requested.
    /// </summary>
    public bool IsQuickFall()
    {
        return quickFalling;
    }

	/// <summary>
	/// Tutorial entry point that requests a quick fall the same way the slide key does in the air.
	/// </summary>
	public void Tutorials_QuickFall(){
		QuickFall ();
	}

	/// <summary>
	/// Turns the slow-fall mode on or off; the droping branch and GravityUpdate react to it.
	/// </summary>
	public void Tutorials_SlowFall(bool slow){
		needSlowFall = slow;
	}

	/// <summary>
	/// Tutorial entry point for dropping through the floor below.
	/// </summary>
	public void Tutorials_RollDown(){
		RollDown ();
	}

	/// <summary>
	/// Sets the slide intent as a held or released slide key would.
	/// </summary>
	public void Tutorials_Slide(bool isSlide){
		isWillSlide = isSlide;
	}

    /// <summary> RollDown </summary> 
    protected void RollDown()
    {
        // Looks for a floor between 10 units below the feet and y = 0, going through the floor
        // list from the end. If one exists, the role drops through it: collision is off for 0.12
        // s, the state becomes droping, and a jump is counted.
        Vector3 nowPosition = myTransform.localPosition;
        
        List<Floor> allFloors = gameFlow.GetOnSceneFloorList();
        for (int i = allFloors.Count - 1; i >= 0; i--)
        {
            Vector2 hitY;
            if (allFloors[i].CheckHorizontalPointHit(new Vector2(nowPosition.x, nowPosition.y - 10), new Vector2(nowPosition.x, 0), out hitY))
            {
                needRollDown = true;
                rollDownedTimer = 0.12f;
                characterState = CharacherStates.droping;
                nowJumpNumber++;

                ChangXSpriteAction(rollDownInfo);

                GameEventCanter.GetInstance().TriggerEvent_Player_Land(false);
                break;
            }
        }
    }
	#region 传送

	/// <summary> 传送进入 </summary>
	public virtual void ScudEntet(int type = 0)
	{
		// Ignored in wait or bonus states and while banScud is set. Any hurt pause is cancelled
		// and gravity turned off. Type 0 plays scudInfo, 1 plays startScudInfo, 2 plays flyInfo,
		// and any other value keeps the current animation.
		if (characterState == CharacherStates.wait ||
        	characterState == CharacherStates.bonus || banScud)
        {
            return;
        }

        CanelInjuredState();

        if (characterState == CharacherStates.sliding)
        {
            SlideOver();
        }
        characterState = CharacherStates.scud;
        ClearGravity();

        // A landed role tells listeners it has left the ground; the flags are then reset so the
        // scud starts airborne.
        if (landed) {
            GameEventCanter.GetInstance().TriggerEvent_Player_Land(false);
        }

        bonusUpKeyValue = 0;

        readyDashOver = false;
        landed = false;

        isWillSlide = false;

        if (type == 0)
        {
            ChangXSpriteAction(scudInfo);
        }
        else if (type == 1)
        {
            ChangXSpriteAction(startScudInfo);
        }
        else if (type == 2)
        {
            ChangXSpriteAction(flyInfo);
        }
    }

	/// <summary> 传送退出 </summary>
	public virtual void ScudExit()
	{
		// Leaves scud as a falling role with gravity back on, unless the role is waiting or in
		// bonus.
		if (characterState == CharacherStates.wait ||
			characterState == CharacherStates.bonus)
		{
			return;
		}

        characterState = CharacherStates.droping;

        ChangXSpriteAction(dropInfo);
        RegainGravity();
    }

    #endregion
    
    #region 天空模式 飞行跳另外拓展

	/// <summary> 天空冲刺 </summary>
	public virtual void SkyDashEnter()
	{
        // The flag keeps the fly branch from replacing the dash animation until SkyDashExit.
        isFlyDash = true;
        ChangXSpriteAction(SkyDashInfo);
    }

	/// <summary> 天空冲刺结束 </summary>
	public virtual void SkyDashExit()
	{
        // Clears the flag and goes back to the idle fly animation.
        isFlyDash = false;
        ChangXSpriteAction(flyInfo);
    }

    #endregion
    #region 管券模式

	/// <summary> 进入管券 </summary>
	public virtual void BonusWait()
	{
		// Leaves scud through ScudExit first; its drop state is then overwritten by wait. The role
		// hangs with no gravity while the up-fly animation plays.
		if (characterState == CharacherStates.scud)
		{
			ScudExit();
		}
		
		if (characterState == CharacherStates.sliding)
		{
			SlideOver();
		}

		characterState = CharacherStates.wait;

		ChangXSpriteAction(flyUpInfo);

        ClearGravity();
        isWillSlide = false;
    }

	/// <summary> 进入管券阶段 </summary>
	public virtual void BonusEnter()
	{
		// Zeroes the bonus key count and the held-key flags, so keys held before entry do not move
		// the role.
		if (characterState == CharacherStates.scud)
		{
			ScudExit();
		}

		characterState = CharacherStates.bonus;
		bonusUpKeyValue = 0;

		if (bonusUseSkyMoveMode)
		{
			jumpKeyDown = false;
			slideKeyDown = false;
		}
	}

	/// <summary> 退出加速阶段 </summary>
	public virtual void BonusExit()
	{
        // Returns to the run animation in a falling state with gravity on; the droping branch
        // handles the landing.
        characterState = CharacherStates.droping;

        ChangXSpriteAction(currectRunAction);
        RegainGravity();
    }

    /// <summary>
    /// Uses the cached field directly, so it needs Awake to have run.
    /// </summary>
    public virtual void HideOnStageClear()
    {
        cacheGameObject.SetActive(false);
    }

    #endregion
    #region 飞行模式

	/// <summary> 飞行模式等待阶段 </summary>
	public virtual void FlyWait()
    {
        // Like BonusWait but without changing the animation.
        if (characterState == CharacherStates.scud)
        {
            ScudExit();
        }

        if (characterState == CharacherStates.sliding)
        {
            SlideOver();
        }

        characterState = CharacherStates.wait;

        ClearGravity();
        isWillSlide = false;
    }

	/// <summary> 进入飞行模式 </summary>
	public virtual void FlyEnter()
	{
		// Clears held keys so flight starts still, and turns gravity off only if it was on.
		if (characterState == CharacherStates.scud)
		{
			ScudExit();
		}

		characterState = CharacherStates.fly;
		jumpKeyDown = false;
		slideKeyDown = false;

		if (useGravity)
		{
			ClearGravity();
		}
    }

	/// <summary> 退出加速阶段 </summary>
	public virtual void FlyExit()
    {
        // Same exit as BonusExit: falling with the run animation and gravity restored.
        characterState = CharacherStates.droping;

        ChangXSpriteAction(currectRunAction);
        RegainGravity();
    }

    /// <summary>
    /// Shows the bonus animation without changing state.
    /// </summary>
    public void ChangeBonusAction()
    {
        ChangXSpriteAction(bonusInfo);
    }

    /// <summary>
    /// Plays the sky change action; the play-over callback then switches to flyInfo in fly or wait
    /// state.
    /// </summary>
    public void ChangFlyAction()
    {
        ChangXSpriteAction(enterskyChangeFlyActionInfo);
    }

    #endregion
    #region 胜利

	/// <summary> 胜利 </summary>
	public virtual void EnterWin() {

        // Turns gravity on and clears all buffs so the role lands normally. The win branch in
        // Update then plays winInfo once the role is grounded.
        RegainGravity();

        isWinMode = true;

        ClearAllBuff();

        if (characterState == CharacherStates.sliding) {
            SlideOver();
        }

        characterState = CharacherStates.win;

        if (characterState == CharacherStates.running || 
			characterState == CharacherStates.sliding) {
            ChangXSpriteAction(winInfo);
        }
    }

    #endregion
    #region 冲刺

	/// <summary> 进入冲刺状态 </summary>
	public void DashEnter()
    {
        // Swaps to the dash animation only if the run animation is showing. The dash is pushed
        // into the run group, and in fixedDistance mode current upward speed is scaled by √decay
        // to keep the apex height under weaker gravity.
        if (xSprite.Action == currectRunAction.actionID) {
            ChangXSpriteAction(dashInfo);
        }

        runActionGroup.Add(dashInfo, 5);
        currectRunAction = runActionGroup.GetTopAction();

        if (gameMain.jumpType == MGameMain.JumpType.fixedDistance)
        {
            dashAboveBoost = true;
            nowUpSpeedForPixel *= Mathf.Sqrt(gameMain.RoleDashGravityDecay);
        }
    }

	/// <summary> 退出冲刺状态 </summary>
	public void DashExit()
    {
        // The run action is re-read after removal, and the animation is changed only if the dash
        // animation is still showing.
        runActionGroup.Remove(dashInfo);
        currectRunAction = runActionGroup.GetTopAction();

        if (xSprite.Action == dashInfo.actionID)
        {
            ChangXSpriteAction(currectRunAction);
        }

        if (gameMain.jumpType == MGameMain.JumpType.fixedDistance)
        {
            dashAboveBoost = false;
        }
    }

    #endregion
    #region 死冲刺

	/// <summary> 进入死冲刺状态 </summary>
	public void DeadDashEnter(System.Action beginOver)
    {
        // Above roleDashHigh the role moves down at roleUpSpeed with the jump animation. At or
        // below it, the role rises at three times roleDownSpeed with the scud animation. isDead is
        // cleared and gravity turned off; Update drives the movement.
        CallBack_DeadDashBenginOver = beginOver;
        characterState = CharacherStates.deadDash;
        isDead = false;
        ClearGravity();

        if (landed) {
            GameEventCanter.GetInstance().TriggerEvent_Player_Land(false);
        }

        readyDashOver = false;
        landed = false;

        if (myTransform.localPosition.y > gameMain.roleDashHigh)
        {
            ChangXSpriteAction(jumpInfo);
            upSpeedNow = -gameMain.roleUpSpeed;
        }
        else
        {
            ChangXSpriteAction(scudInfo);
            upSpeedNow = gameMain.roleDownSpeed * 3;
        }
    }

	/// <summary> 退出死冲刺状态 </summary>
	public void DeadDashExit()
    {
        // Restores the run animation if needed, turns gravity on and resumes running.
        if (xSprite.Action != currectRunAction.actionID)
        {
            ChangXSpriteAction(currectRunAction);
        }
		
		RegainGravity();
        characterState = CharacherStates.running;
    }
    #endregion

    #region 地图管理器专用

	/// <summary> 设置角色可见性 </summary>
	public void Visble( bool visble ) {
		((Behaviour) xSprite).enabled = visble;
        // The sprite component and renderer are toggled together, and the role pause is cleared
        // either way.
        cacheRenderer.enabled = visble;
        isRolePause = false;
    }

	/// <summary>
	/// Makes Update move the role left with the scenery each frame.
	/// </summary>
	public void WaitDelete() {
        characterState = CharacherStates.waitDelete;
    }

    #endregion

    /// <summary>
    /// Runs once per life because of the isDead guard. Gravity is turned back on so the body falls
    /// under the die branch's rules. Buffs, the hurt pause, powers and the shield are all removed,
    /// and a landed role reports leaving the ground.
    /// </summary>
    public virtual void Die(bool canReborn, bool haveDieAnima = true)
    {
        if (!isDead)
        {
            AudioManager.Instance().Play(AudioIDManager.Single.roleDieAudio);
            this.canReborn = canReborn;
            isDead = true;
            isStopRun = true;

            

            if (haveDieAnima) {
                gameMain.ShakeScreen(0.1f);
                PlayDieAnimaion();
            }

            if (characterState == CharacherStates.sliding) {
                SlideOver();
            }
            characterState = CharacherStates.die;

            RegainGravity();

            ClearAllBuff();
            CanelInjuredState();
            ClearAllPower();

            RemoveSheild();

            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangeEmo(RoleEmo.Die);

            if (landed) {
                GameEventCanter.GetInstance().TriggerEvent_Player_Land(false);
            }
        }
    }

    /// <summary>
    /// Read by GetNowSpeed along with isStopRun.
    /// </summary>
    public bool IsDead
    {
        get
        {
            return isDead;
        }
    }

    #region 特殊技能

    /// <summary>
    /// Revives the role at half transparency for GameData.soulTime seconds. It clears death and
    /// slide intent and resumes running with gravity and a fresh jump count; Update counts the time
    /// down.
    /// </summary>
    public virtual void Soul()
    {
        if (!isSouling) {
            isSouling = true;

            soulAllTime = soulRemainingTime = GameData.GetInstance().soulTime;
            xSprite.color = new Color(xSprite.color.r, xSprite.color.g, xSprite.color.b, 0.5f);

            isDead = false;
            isStopRun = false;
            isWillSlide = false;
            characterState = CharacherStates.running;

            ChangXSpriteAction(currectRunAction);
            RegainGravity();

            bonusUpKeyValue = 0;
            nowJumpNumber = 0;
        }
    }

    /// <summary>
    /// Zeroes the stored soul time in GameData so the effect is used up.
    /// </summary>
    public virtual void SoulOver()
    {
        if (isSouling)
        {
            GameData.GetInstance().soulTime = 0;
            isSouling = false;
        }
    }

    public bool IsSouling
    {
        get
        {
            return isSouling;
        }
    }

    /// <summary>
    /// Halves the sprite alpha; StartFlash and StopFlash keep this half alpha while stealthing.
    /// </summary>
    public virtual void StealthEnter()
    {
        isStealthing = true;
        xSprite.color = new Color(xSprite.color.r, xSprite.color.g, xSprite.color.b, 0.5f);
    }

    /// <summary>
    /// Restores full alpha and clears the flag.
    /// </summary>
    public virtual void StealthOver()
    {
        isStealthing = false;
        xSprite.color = new Color(xSprite.color.r, xSprite.color.g, xSprite.color.b, 1.0f);
    }

    public virtual bool IsStealthing
    {
        get
        {
            return isStealthing;
        }
    }

    /// <summary>
    /// Shows the cloud animation only when the run or landing animation is showing. It pushes the
    /// action into the run group with 3 and spawns the cloud effect 10 units up, parented to the
    /// role.
    /// </summary>
    public virtual void JinDouYunEnter()
    {
        if (xSprite.Action == currectRunAction.actionID || xSprite.Action == landingInfo.actionID)
        {
            ChangXSpriteAction(jinDouYunInfo);
        }

        runActionGroup.Add(jinDouYunInfo, 3);
        currectRunAction = runActionGroup.GetTopAction();

        jinDouYunEffectObject = ObjectFactory.CreateObject(gameMain.jinDouYunEffect, CacheTransform) as Effect;
        jinDouYunEffectObject.CacheTranform.localPosition = new Vector2(0, 10);
		jinDouYunEffectObject.CacheTranform.localScale = Vector3.one;
        jinDouYunEffectObject.StartEffect();
    }

    /// <summary>
    /// Ends the cloud effect stored by JinDouYunEnter, so it should follow an Enter.
    /// </summary>
    public virtual void JinDouYunExit()
    {
        runActionGroup.Remove(jinDouYunInfo);
        currectRunAction = runActionGroup.GetTopAction();

        if (xSprite.Action == jinDouYunInfo.actionID)
        {
            ChangXSpriteAction(currectRunAction);
        }

        jinDouYunEffectObject.OverEffect();
    }

    /// <summary>
    /// Only affects an effect of type Effect_JinDouYun.
    /// </summary>
    public void JinDouYunFlashChange(bool flash) {
        if (jinDouYunEffectObject && jinDouYunEffectObject is Effect_JinDouYun)
        {
            if (flash)
            {
                ((Effect_JinDouYun)jinDouYunEffectObject).StartFlash();
            }
            else {
                ((Effect_JinDouYun)jinDouYunEffectObject).StopFlash();
            }
        }
    }

    #endregion

    /// <summary>
    /// Resumes running with gravity, a normal face and a reset jump count. Position is left to the
    /// die branch, which held the body at ground height.
    /// </summary>
    public virtual void Reborn()
    {
        isDead = false;
        isStopRun = false;
        isWillSlide = false;
        characterState = CharacherStates.running;

        ChangXSpriteAction(currectRunAction);
        RegainGravity();

        bonusUpKeyValue = 0;
        GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangeEmo(RoleEmo.Normal);

        nowJumpNumber = 0;
    }

    #region BUFFS/POWERS/HURT

    /// <summary>
    /// Both overloads forward to the BuffableObject, the second with an explicit duration.
    /// </summary>
    public virtual void ApplyBuff(Buff buff)
    {
        buffManager.ApplyBuff(buff);
    }

    public virtual void ApplyBuff(Buff buff, float duration)
    {
        buffManager.ApplyBuff(buff, duration);
    }

    /// <summary>
    /// Removes the buff by its name at once.
    /// </summary>
    public void RemoveBuff(Buff buff)
    {
        buffManager.RemoveBuffImmediately(buff.BuffName);
    }

    /// <summary>
    /// Started by name so that CanelInjuredState can stop it by the same name.
    /// </summary>
    public void Injured()
    {
        StartCoroutine("Coro_Injured");
    }

    /// <summary>
    /// Stops the run and suspends gravity (only if it was on) for injuredHitRecoverTime. It shakes
    /// and reddens the screen, adds the invincibility buff and plays a hurt sound by sex, then
    /// restores what it changed.
    /// </summary>
    IEnumerator Coro_Injured()
    {
        bool needResetGravity = useGravity;
        isStopRun = true;
        if(needResetGravity) {
            useGravity = false;
        }

		if (gameMain.currentPet != null) {
			gameMain.currentPet.PlayRoleHurtAction ();
		}
			
        gameMain.ShakeScreen(0.1f);
        gameMain.RedScreen();

        AddUnbeatableBuff();
        if (sex == RoleSex.Man) {
            AudioManager.Instance().Play(AudioIDManager.Single.roleHurtManAudio);
        }
        else {
            AudioManager.Instance().Play(AudioIDManager.Single.roleHurtWomanAudio);
        }

        GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangeEmo(RoleEmo.Hurt);

        yield return new WaitForSeconds(gameMain.injuredHitRecoverTime);

        isStopRun = false;
        if(needResetGravity) {
            useGravity = true;
        }

        GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangeEmo(RoleEmo.Normal);
    }

    /// <summary>
    /// Stopping the coroutine early skips its restore step, so the gravity flag keeps whatever the
    /// coroutine last set.
    /// </summary>
    protected void CanelInjuredState()
    {
        isStopRun = false;
        StopCoroutine("Coro_Injured");
    }

	/// <summary> 添加 无敌buff </summary>
	public void AddUnbeatableBuff()
    {
        // These helpers apply buffs defined on gameMain; the dash one uses a duration from
        // GameData.
        ApplyBuff(gameMain.unbeatableBuff);
    }

	/// <summary> 添加 复活磁铁buff </summary>
	public void AddReviveMagnetBuff()
    {
        ApplyBuff(gameMain.bossReviveMagnetBuff);
    }

	/// <summary> 添加 修复平台 </summary>
	public void AddRepairFloorBuff()
    {
        ApplyBuff(gameMain.repairFloorBuff);
    }

	/// <summary> 添加 动力助推 </summary>
	public void AddReviveDashBuff()
    {
        ApplyBuff(gameMain.reviveDashBuff, GameData.GetInstance().reviveDashTime);
    }

    /// <summary>
    /// Plays the waiting animation and sets a state that Update and the key handlers have no branch
    /// for, so the role stays put.
    /// </summary>
    public void WaitSave()
    {
        ChangXSpriteAction(waitSaveInfo);

        characterState = CharacherStates.waitSave;
    }

    /// <summary>
    /// Resumes running with no air jumps left until the next landing.
    /// </summary>
    public void ExitSave()
    {
        characterState = CharacherStates.running;

        FullAllJumpNumber();
    }

    /// <summary>
    /// Only one shield exists at a time. The prefab is chosen by the new-shield flag, parented to
    /// the role at half box height, and started.
    /// </summary>
    public void ActivateSheild()
    {
        if (!sheilding)
        {
            sheilding = true;

            Effect effectPf = GameData.GetInstance().supUseNewShieldEffect ? gameMain.shieldEffect : gameMain.shieldOldEffect;

            sheildEffectObject = ObjectFactory.CreateObject(effectPf, CacheTransform) as Effect;

            sheildEffectObject.CacheTranform.localPosition = new Vector2(0, generalBoxSize.y * 0.5f);
			sheildEffectObject.CacheTranform.localScale = Vector3.one;
            sheildEffectObject.StartEffect();
        }
    }


    /// <summary>
    /// Ends the effect if it still exists and fires the shield-broken GUI event once per
    /// activation.
    /// </summary>
    public void RemoveSheild()
    {
        if (sheilding)
        {
            sheilding = false;
            if(sheildEffectObject) {
                sheildEffectObject.OverEffect();
            }
            sheildEffectObject = null;
            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShopShieldBroken();
        }
    }

    /// <summary>
    /// Reference count for nested flash requests. The coroutine starts when the count goes from 0
    /// to 1 and stops when it returns to 0.
    /// </summary>
    int callFlashNum;

    public void StartFlash()
    {
        if (callFlashNum == 0) {
            flashICoro = Coro_Flash();
            StartCoroutine(flashICoro);
        }
        callFlashNum++;
    }

    /// <summary>
    /// On the last stop it halts the coroutine and restores alpha to 0.5 if stealth or soul is
    /// active, otherwise to 1.
    /// </summary>
    public void StopFlash()
    {
        callFlashNum--;
        if (callFlashNum == 0) {
            StopCoroutine(flashICoro);
            Color color = xSprite.color;
            color.a = isStealthing || isSouling ? 0.5f : 1.0f;
            xSprite.color = color;
            flashICoro = null;
        }
    }

    /// <summary>
    /// Handle for the running flash coroutine, needed to stop it.
    /// </summary>
    IEnumerator flashICoro;

    /// <summary>
    /// Steps nowTime by 0.1 across a 0.1 span, so each tick flips between the end and the start.
    /// Alpha alternates between curve(1) and curve(0) every 0.1 s, halved while stealthing.
    /// </summary>
    IEnumerator Coro_Flash()
    {
        bool forward = true;
        float nowTime = 0;

        float updateTime = 100 * 0.001f;
        AnimationCurve curve = gameMain.roleFlashAnimationCurve;
        Color color = xSprite.color;

        while (true)
        {
            if (forward)
            {
                nowTime += updateTime;
                if (nowTime >= 100 * 0.001f)
                {
                    nowTime = 100 * 0.001f;
                    forward = false;
                }
            }
            else
            {
                nowTime -= updateTime;
                if (nowTime <= 0)
                {
                    nowTime = 0;
                    forward = true;
                }
            }

            float vaule = curve.Evaluate(nowTime / (100 * 0.001f));
            color.a = isStealthing ? 0.5f * vaule : vaule;
            xSprite.color = color;

            yield return new WaitForSeconds(updateTime);
        }
    }

    /// <summary> 能力 角色异常状态 </summary>
    [HideInInspector]
    public byte[] powerStateArray;

	/// <summary> 添加多个能力 </summary>
	public void AddPowers(int powers)
    {
        // powerStateArray holds six counters indexed by power. Bit i of the mask adds one to slot
        // i. For example, mask 9 (bits 0 and 3) raises slots 0 and 3; slot 3 is the not-drop-die
        // power.
        for (int i = 0, length = 6; i < length; i++)
        {
            if ((powers & (1 << i)) != 0) {
                powerStateArray[i]++;
            }
        }
    }

	/// <summary> 删除多个能力 </summary>
	public void RemovePowers(int powers)
    {
        // Same bit layout as AddPowers; a slot already at zero stays at zero.
        for (int i = 0, length = 6; i < length; i++)
        {
            if ((powers & (1 << i)) != 0 && powerStateArray[i] > 0) {
                powerStateArray[i]--;
            }
		}
    }

	/// <summary> 增加一个能力 </summary>
	public void AddPowerState(PowerState power)
    {
        // Indexes the counters by the enum's integer value.
        powerStateArray[(int)power]++;
    }

	/// <summary> 删除一个能力 </summary>
	public void RemovePowerState(PowerState power)
    {
        // Decrements only above zero.
        if (powerStateArray[(int)power] > 0) {
		    powerStateArray[(int)power]--;
        }
    }

	/// <summary> 清空所有能力 </summary>
	public void ClearAllPower()
    {

        // Sets every counter to zero.
        for(int i = powerStateArray.Length - 1; i >= 0; i--) {
            powerStateArray[i] = 0;
        }
    }

	/// <summary> 清空所有Buff </summary>
	public void ClearAllBuff()
    {
        // Removes all buffs immediately through the buff manager.
        buffManager.DeleteAllBuffsImmediately();
    }

	/// <summary> 是否使角色无法操作 </summary>
	public void BanOperate()
    {
        // Blocks key presses until CanclBanOperate.
        banOperate = true;
    }

	/// <summary> 阻止操作并且取消翻滚 </summary>
	public void BanOperateAndCanelSlise()
    {
        // Also drops a held slide intent so the role does not stay sliding while locked.
        if (isWillSlide)
        {
            isWillSlide = false;
        }
        BanOperate();
    }

	/// <summary> 取消  阻止操作 </summary>
	public void CanclBanOperate()
    {
        banOperate = false;
    }

	/// <summary> 获取是否被阻止操作了 </summary>
	public bool IsBanOperating()
    {
        return banOperate;
    }

	/// <summary> 设置按键禁止状态 </summary>
	public void SetKeyBanState(ControlButton key, bool isBan)
    {
        // Jump and Slide set their own ban; any other value sets both.
        if (key == ControlButton.Jump)
        {
            banJumpKey = isBan;
        }
        else if (key == ControlButton.Slide)
        {
            banSlideKey = isBan;
        }
        else
        {
            banJumpKey = isBan;
            banSlideKey = isBan;
        }
    }

	/// <summary> 获取按键禁止状态 </summary>
	public bool GetKeyBanState(ControlButton key)
    {
        // Any key other than Jump reports the slide ban.
        if (key == ControlButton.Jump)
        {
            return banJumpKey;
        }
        else
        {
            return banSlideKey;
        }
    }

    /// <summary> 禁止可以使用技能 </summary>
    public virtual void BanSkill()
    {
        // Only sets the flag that IsBanSkilling reports.
        banSkill = true;
    }

    /// <summary> 取消 禁止可以使用技能 </summary>
    public virtual void CanclBanSkill()
    {
        banSkill = false;
    }

	/// <summary> 获取是否可以使用技能 </summary>
	public bool IsBanSkilling()
    {
        return banSkill;
    }

	/// <summary> 检测是否有 “不会掉落死亡” 能力 </summary>
	public bool IsNotDropDie()
    {
		// GravityUpdate uses this to land the role at ground height instead of letting it fall
		// out.
		return powerStateArray[3] > 0;
	}

	/// <summary> 添加移动项 </summary>
	public void AddSpeedItem(string key, float speed)
    {
        // Dictionary.Add throws if the key is already present, so each source must add its key
        // once and remove it before adding again.
        speedTable.Add(key, speed);
    }

    /// <summary>
    /// Keys are stored as strings; this overload converts the int first.
    /// </summary>
    public void AddSpeedItem(int key, float speed)
    {
        AddSpeedItem(key.ToString(), speed);
    }

	/// <summary> 删除移动项 </summary>
	public void RemoveSpeedItem(string key)
    {
        // Removing a missing key does nothing.
        speedTable.Remove(key);
    }

    public void RemoveSpeedItem(int key)
    {
        RemoveSpeedItem(key.ToString());
    }
    #endregion

	#region 动画

	/// <summary> 停止动画 </summary>
	public void PauseAnimtor()
    {
        xSprite.Pause();
    }

	/// <summary> 开始播放动画 </summary>
	public void PlayAnimtor()
	{
        xSprite.Play(false);
    }

	/// <summary> 改变动画类型 </summary>
	protected void ChangXSpriteAction(XSpriteActionInfo info) {
        // Ignored while the sprite is disabled or banChangAction is set. Frame speed is the
        // action's playSpeed times the base FPS (for example, 1.5 × 20 = 30) and playback restarts
        // from frame 0.
        if (((Behaviour) xSprite).enabled && !banChangAction) {
            xSprite.frameSpeed = info.playSpeed * xSpriteBaseFPS;
            xSprite.Action = info.actionID;
            xSprite.LoopTimes = info.loop;
            xSprite.SequenceFrame = 0;
            xSprite.Play(false);
        }
    }

    /// <summary>
    /// Uses the dash animation when usedDashAnimation is set, otherwise the current run action.
    /// </summary>
    public void RegainRunAnimation()
    {
        if (usedDashAnimation)
        {
            ChangXSpriteAction(dashInfo);
        }
        else
        {
            ChangXSpriteAction(currectRunAction);
        }
    }

	/// <summary> 播放角色死亡动画 </summary>
	private void PlayDieAnimaion()
	{
        // Plays dieInfo; the play-over callback switches to deadInfo while in the die state.
        ChangXSpriteAction(dieInfo);
    }

	/// <summary> 播放进入加速动画 </summary>
	public void PlayEnterSkyAnimaion()
    {
        ChangXSpriteAction(enterSkyModeInfo);
    }

    /// <summary>
    /// Returns the sprite's current action ID.
    /// </summary>
    public int GetNowXspriteActionIndex()
    {
        return xSprite.Action;
    }
	#endregion

	#region 竹蜻蜓

	/// <summary> 放下竹蜻蜓 </summary>
	public void PlayPutonCopterAnima(System.Action onComplte)
    {
        // The callback fires when the copter action finishes, unless banActionAutoRecovery is set.
        onPutonCopterComplte = onComplte;
        ChangXSpriteAction(putonCopterInfo);
    }

	/// <summary> 收起竹蜻蜓 </summary>
	public float PlayPickoffAnimation(System.Action onComplte)
    {
        onPickoffCopterComplte = onComplte;
        ChangXSpriteAction(pickoffCopterInfo);

        // Duration in seconds is total frames over frame speed. For example, 12 frames at 24 fps
        // returns 0.5.
        return xSprite.TotalFrameInCurrentAction / xSprite.frameSpeed;
    }
	#endregion

    /// <summary>
    /// Computes an action's duration without playing it, using the same speed formula as
    /// ChangXSpriteAction.
    /// </summary>
    public float GetActionTotleTime(XSpriteActionInfo info)
    {
        return xSprite.GetSpriteTotalFrames(info.actionID) / (info.playSpeed * xSpriteBaseFPS);
    }

    /// <summary> 角色是否降落状态 </summary>
    public bool IsLanding { get { return landed; } }

    /// <summary> 上一帧位置 </summary>
    public Vector2 LastFramePosition { get { return lastPosition; } }
		
	/// <summary> 实时获取当前模式下速度 </summary>
	public float GetNowSpeed()
    {
        // A stopped or dead role reports 0 except in deadDash. Otherwise the speed is the base
        // speed plus every speedTable entry; for example, base 600 plus a spring term of 200 gives
        // 800.
        if (isStopRun || IsDead) {

            if ( characterState != CharacherStates.deadDash ) {
                return 0;
            }
        }

		float nowSpeed = MGameMain.GetInstance().GetNowBaseSpeed();

        Dictionary<string, float>.Enumerator enumerator = speedTable.GetEnumerator();
        while (enumerator.MoveNext()) {
            nowSpeed += enumerator.Current.Value;
        }

        return nowSpeed;
    }

	/// <summary> 实时获取当前角色 纵向速度 </summary>
	public float GetNowUpSpeed()
    {
        return nowUpSpeedForPixel;
    }

    /// <summary>
    /// Adds half the role height to the local position.
    /// </summary>
    public Vector3 GetCenterForLocal()
    {
        return myTransform.localPosition + Vector3.up * height  * 0.5f;
    }

    public Vector2 GetCenterForRole()
    {
        return Vector2.up * height * 0.5f;
    }

	public Vector3 GetPosition ()
	{
        return myTransform.localPosition;
    }

	public Vector3 GetScale()
	{
		return myTransform.localScale;
	}
	
	/// <summary> 获取当前碰撞框，如果自己是SKY模式则获取SKY模式的碰撞框 </summary>
	public Rect GetRectOnWorld(RoleHitTestType type = RoleHitTestType.Ground) {
        // Uses the local position with the world-space lossyScale.
        Vector2 pos = myTransform.localPosition;
        Vector2 lScale = myTransform.lossyScale;

        // The SkySTG box is centred on stgBoxCenter.
        if (type == RoleHitTestType.SkySTG) {
            Vector2 boundSize = stgBoxSize;
            float finalWidth = boundSize.x * lScale.x;
            float finalHeight = boundSize.y * lScale.y;
            return new Rect(
                pos.x + stgBoxCenter.x * lScale.x - finalWidth * 0.5f,
                pos.y + stgBoxCenter.y * lScale.y - finalHeight * 0.5f,
                finalWidth, finalHeight);
        }

        // The ground box is horizontally centred and bottom-anchored at the feet plus the centre
        // offset, and it shrinks to slideBoxSize while sliding. For example, 90×120 at scale 1 and
        // position (100, 50) gives Rect(55, 50, 90, 120).
        Vector2 size = characterState == CharacherStates.sliding ? slideBoxSize : generalBoxSize;

		float width = size.x * lScale.x;
		float height = size.y * lScale.y;

		float centerX = generalBoxCenter.x * lScale.x;
		float centerY = generalBoxCenter.y * lScale.y;
		return new Rect(
			pos.x + centerX - width * 0.5f,
			pos.y + centerY,
			width, height);
	}

    /// <summary>
    /// Always the standing box, in world position. The sliding branch uses it to test whether
    /// standing up would hit an obstacle.
    /// </summary>
    private Rect GetGeneralRectOnWorld() {
        Vector2 pos = myTransform.position;
        Vector2 lScale = myTransform.lossyScale;

        Vector2 size = generalBoxSize;
        float width = size.x * lScale.x;
        float height = size.y * lScale.y;

        float centerX = generalBoxCenter.x * lScale.x;
        float centerY = generalBoxCenter.y * lScale.y;
        return new Rect(
            pos.x + centerX - width * 0.5f,
            pos.y + centerY,
            width, height);
    }

    /// <summary>
    /// Foot box centred under the transform; s shifts its bottom edge and adds |s| to its height.
    /// </summary>
    private Rect GetFootholdRectOnWorld( float s = 0 ) {
        Vector2 pos = CacheTransform.position;
        Vector2 lScale = CacheTransform.lossyScale;

        float width = footholdBoxSize.x * lScale.x;
        float height = footholdBoxSize.y * lScale.y;

        return new Rect(
                pos.x - width * 0.5f,
                pos.y + s,
                width, height + Mathf.Abs(s)
               );
    }

	#endregion

    #region 角色特性方法虚化
    /// <summary>
    /// Subclass hooks; the key handlers call Special_OnKeyDown and Special_OnKeyUp in the special
    /// state.
    /// </summary>
    protected virtual void Special_EnterSpecial()
    {
    }

    protected virtual void Special_ExitSpecial()
    {
    }

    protected virtual void Special_Update()
    {
    }

    protected virtual void Special_OnKeyDown(int key)
    {
    }

    protected virtual void Special_OnKeyUp(int key)
    {
    }

    public virtual void SetSkillSlideVisble(bool visble)
    {
    }

    #endregion

    /// <summary> 角色初始化 </summary>
    protected virtual void _Init()
    {

    }

    /// <summary> 角色不使用 </summary>
    protected virtual void _NotUse()
    {
    }

    /// <summary>
    /// Called from Update each unpaused frame with the cached deltaTime, after the state branches.
    /// </summary>
    protected virtual void _Update(float delta)
    {

    }

    /// <summary>
    /// Called from OnKeyDown after the base handling for each accepted key press.
    /// </summary>
    protected virtual void _KeyDown(int key)
    {

    }
}
