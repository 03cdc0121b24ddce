/// <summary>
/// Holds the state of one game run and the tuning tables it uses, as a shared instance created on
/// first request and dropped by ClearData. Setup parses JSON: InitGlobalData creates the counter
/// and obstacle maps, InitOnceGameData reads the fight data (roles, pets, feature bits, milestone
/// rewards, carnival) and sets HP, and InitItemData, InitRoleGlobalData and LoadPauseContent fill
/// the other tables. During play, the setters for HP, score, coin, diamonds, distances, gifts and
/// destroyed obstacles store the value and raise a matching event. At the end, GetGameResultJson
/// writes the run's results and saveInfo counters into one JSON string by hand.
/// </summary>
public class GameData
{
    /// <summary>
    /// Shared instance created by the first GetInstance call; ClearData sets it back to null so the
    /// next call builds a fresh object with every field at its initial value.
    /// </summary>
    private static GameData instance;

    public static int GAME_MODE_NORMAL = 1;
    public static int GAME_MODE_DOKODEMO_DOOR = 2;
    public static int GAME_MODE_PVP = 3;
    public static int GAME_MODE_TUTORIALS = 4;
    /// <summary>
    /// Has no initializer, so it holds 0 like any unset static int; in this class only
    /// GAME_MODE_NORMAL is compared against gameMode, to read the extra start-of-run fields in
    /// InitOnceGameData.
    /// </summary>
    public static int GAME_MODE_MISSION;

    public bool gameFighting = false;

    public int gameMode = GAME_MODE_NORMAL;
    public string gateIndex;
    public string instanceIndex;
    public int missionIndex;

    /// <summary>
    /// Reset to 0 at the start of each InitOnceGameData call.
    /// </summary>
    public int nextEndPointPosition = 0;

    //local
    private float once_hp = 0;
    /// <summary>
    /// Backing fields for the per-run properties below; the properties raise events, while
    /// SetRoleHp and SetBoostHP write once_hp directly and so raise none.
    /// </summary>
    private float once_score = 0;
    private float once_coin = 0;
    private int once_Diamond = 0;

    /// <summary>
    /// runedDistance is the distance for the current stretch and is added to the role's start x in
    /// RoleGamePosition; runedDistanceAll is the total that GetGameResultJson divides by
    /// oneMetrePixel.
    /// </summary>
    private float runedDistance = 0;
    private float runedDistanceAll = 0;

    private int gettedFlyGift = 0;

    /// <summary>
    /// Bit set of collected bonus-time pieces: AddBonustimeVaule(n) sets bit n, and the value 31
    /// (bits 0 to 4) starts bonus time.
    /// </summary>
    private int bonustimeValue;

    private int _bonusEnergyValue;

    public bool allowBonus = true;



    /// <summary>
    /// Each setter below raises its event on every assignment, even when the value is unchanged,
    /// and passes the stored value; the null check before each call skips it when no handler is
    /// attached.
    /// </summary>
    public delegate void FloatValueChange(float f);
    public event FloatValueChange Event_Coin_Change;
    public event FloatValueChange Event_Score_Change;
    public delegate void IntValueChange(int a);
    public event IntValueChange Event_Diamond_Change;
    public event FloatValueChange Event_Hp_Change;
    public delegate void NoParameterEvent();
    public event NoParameterEvent Event_Hp_Zero;
    public event FloatValueChange Event_RunedDistance_Change;
    public event System.Action<int> Event_KillObstacle_Change;
    public event FloatValueChange Event_AllRunedDistance_Change;
    public event IntValueChange Event_Bonustime_Change;
    public event NoParameterEvent Event_Bonustime_Clear;
    public event IntValueChange Event_BonusEnergy_Change;
    public event IntValueChange Event_GiftNum_Change;

    /// <summary>
    /// Lazy creation without locking; every caller gets the same object until ClearData drops it.
    /// </summary>
    public static GameData GetInstance()
    {
        if (instance == null)
        {
            instance = new GameData();
        }
        return instance;
    }

    /// <summary>
    /// Current HP of the run, kept between 0 and the max; while boost HP remains, each loss is also
    /// taken off the boost.
    /// </summary>
    public float Once_hp
    {

        get { return once_hp; }

        set

        {
            //检测扣血强化道具
            bool was = once_hp > 0;
            // Both flags are taken before the change so the checks at the end fire only on a
            // crossing: the low-HP helper when HP crosses 25, and the zero event only when HP was
            // above 0 and is now 0.
            bool wasLittle = once_hp < 25;




            // With boost HP active only decreases are applied, and a raise is dropped with no
            // event. Example: max 100, boost 20, HP 120; setting 110 cuts boost to 10 and HP
            // clamps to 110; setting 90 next cuts boost by 20 to -10, floored at 0, so HP clamps
            // to 90 within max 100.
            if (_boostHP > 0f)
            {
                if (value < once_hp)
                {
                    float del = once_hp - value;
                    _boostHP = _boostHP - del;
                    if (_boostHP < 0)
                    {
                        _boostHP = 0;
                    }
                    once_hp = UnityEngine.Mathf.Clamp(value, 0, _maxHP + _boostHP);

                    if (Event_Hp_Change != null)
                    {
                        Event_Hp_Change(Once_hp);
                    }
                }
            }
            else
            {
                // Without boost any value, higher or lower, is clamped to 0..max: 150 with max 100
                // stores 100, -5 stores 0, and the change event fires either way.
                once_hp = UnityEngine.Mathf.Clamp(value, 0, _maxHP);

                if (Event_Hp_Change != null)
                {
                    Event_Hp_Change(Once_hp);
                }
            }

            // Uses the same threshold as wasLittle, so ShowHpHelo and HideHpHelo are triggered
            // once per crossing of 25, not on each hit below it.
            if (wasLittle != once_hp < 25)
            {
                if (once_hp < 25)
                {
                    EnterLittleHp();
                }
                else
                {
                    ExitLittleHp();
                }
            }

            // HP must have been above 0, so setting 0 again while already at 0 does not repeat the
            // event; CheckHPZero raises it without that condition.
            if (once_hp == 0 && was && Event_Hp_Zero != null) { Event_Hp_Zero(); }
        }

    }

    /// <summary>
    /// Raises Event_Hp_Zero whenever HP is exactly 0, whatever it was before, so each call made
    /// while at 0 fires it again.
    /// </summary>
    public void CheckHPZero()
    {
        if (once_hp == 0 && Event_Hp_Zero != null)
        {
            Event_Hp_Zero();
        }
    }

    public float Once_score
    {
        get { return once_score; }
        set { once_score = value; if (Event_Score_Change != null) { Event_Score_Change(once_score); } }
    }

    public float Once_coin
    {
        get { return once_coin; }
        set { once_coin = value; if (Event_Coin_Change != null) { Event_Coin_Change(once_coin); } }
    }


    public int Once_Diamond
    {
        get { return once_Diamond; }
        set { once_Diamond = value; if (Event_Diamond_Change != null) { Event_Diamond_Change(once_Diamond); } }
    }

    public float RunedDistance
    {
        get { return runedDistance; }
        set { runedDistance = value; if (Event_RunedDistance_Change != null) { Event_RunedDistance_Change(runedDistance); } }
    }

    public float RunedDistanceAll
    {
        get { return runedDistanceAll; }
        set { runedDistanceAll = value; if (Event_AllRunedDistance_Change != null) { Event_AllRunedDistance_Change(runedDistanceAll); } }
    }

    public int GettedFlyGift
    {
        get { return gettedFlyGift; }
        set { gettedFlyGift = value; if (Event_GiftNum_Change != null) { Event_GiftNum_Change(gettedFlyGift); } }
    }

    /// <summary>
    /// Absolute x of the role: the start position kept by MGameMain plus the distance run in the
    /// current stretch; e.g. start x 200 and runedDistance 1500 give 1700.
    /// </summary>
    public float RoleGamePosition
    {
        get
        {
            return MGameMain.GetInstance().roleBebinPosition.x + runedDistance;
        }
    }


    public int BonusEnergyValue
    {
        get { return _bonusEnergyValue; }
        set { }
    }

    public int ScoreLevel
    {
        get { return _scoreLevel; }
    }

    public float UniScore
    {
        get { return _uniScore; }
    }

    /// <summary>
    /// _maxHP changes through SetRoleHp; _boostHP through SetBoostHP and through losses in the
    /// Once_hp setter.
    /// </summary>
    public int MaxHP
    {
        get { return _maxHP; }
    }

    public float BoostHP
    {
        get { return _boostHP; }
    }

    public int MaxGameHP
    {
        get { return _maxGameHP; }
    }


    private int _scoreLevel;
    private float _uniScore;
    private int _maxHP;
    private float _boostHP;
    private int _maxGameHP;

    #region *GAME_PARAMETERS*

    /// <summary>
    /// ☆游戏玩法参数☆
    /// </summary>
    public int bonusEnergyMax = 10000;

    public int fightMaxTime;         //剩余时间
    public float fightStartedTime;     //开始时间
    public int appearStageItemNum;    //出现的金币
    public int apperStageItemScore;   //出现的分数
    public int pickStageItemNum;      //拾取了的金币
    public int hurtNumber;            //受伤次数
    public bool overMission;            //是否通关
    public bool Joy_JumpRight;         //跳转摇杆左右手
    public bool Joy_BottomVisble;      //跳转摇杆显示
    public bool effectOn;              //特效
    public bool soundOn;               //音效
    public bool musicOn;               //音乐

    /// <summary>
    /// Filled by InitOnceGameData with one entry per hero in the fight data, in that order;
    /// currectUsedRoleSuffix indexes it and roleRunDistances runs parallel to it.
    /// </summary>
    public RoleData[] roleDatas;       //角色数据

    //杀怪combo计时器
    public float killComboMaxTime;
    /// <summary>
    /// Combo thresholds and score bonuses are read by InitRoleGlobalData from the role global
    /// config, keyed by the Chinese field names there.
    /// </summary>
    public int comboLevel2;
    public int comboLevel3;
    public float obstacleDamageAddedLv2;
    public float obstacleDamageAddedLv3;
    public float obstacleQuickFallDamageAddedLv2;
    public float obstacleQuickFallDamageAddedLv3;
    public float reviveDashTime;   //复活冲刺时间
    public float reviveWaitTime;   //复活框等待时间
    public float stageClearMaskTime;//过关无敌时间
    /// <summary>
    /// One entry per role in roleDatas, in the same units as runedDistance; GetGameResultJson
    /// divides each by oneMetrePixel and rounds.
    /// </summary>
    public float[] roleRunDistances;   //所有角色的实际奔跑距离

    //角色宠物数据
    public System.Collections.Generic.Dictionary<string, PetData> petDatas;

    //用户数据
    private string[] roleIDs = { "50", "51", "52", "53" };
    /// <summary>
    /// Fixed id tables: a role's or pet's order is its position here, found by FindIndexInArray,
    /// and -1 when the id is absent.
    /// </summary>
    private string[] petIDs = { "20000", "20001", "20002", "20003", "20004", "20005", "20006", "20007", "20008", "20009", "20010", "20011", "20012" };

    /// <summary>
    /// Index into roleDatas of the role in use; InitOnceGameData sets it to 0 at the end, and the
    /// role accessors index with it without a range check.
    /// </summary>
    public int currectUsedRoleSuffix;

    /// <summary>
    /// One entry per element of the fight data's item list, each taken from the node's string form.
    /// </summary>
    public string[] needShowTipShopItemIds;

    public int rebornNumberTimes = 0;
    public float soulTime = 0;
    public int rebornHp = 0;
    public int pet = -1;

    /// <summary>
    /// 是否购买了复活工坊里面的死亡大礼包
    /// </summary>
    public bool isBuyedReviveGift = false;

    /// <summary>
    /// 开局白光冲刺时间
    /// </summary>
    public float startDashTimer;

    /// <summary>
    /// 开局暖棒可以加成道具时间
    /// </summary>
    public float acceptBoostAddItemTime;

    /// <summary>
    /// 开局护盾
    /// </summary>
    public bool haveShield;

    /// <summary>
    /// 开局金币加成
    /// </summary>
    public bool haveCoinAdd;

    /// <summary>
    /// 关卡总共拥有的坚毅手套数
    /// </summary>
    public int reviveGloveCount;

    /// <summary>
    /// 一关内能用的手套数
    /// </summary>
    public int canUseGloveMax;

    /// <summary>
    /// 被动技能（中继）
    /// </summary>
    public bool haveRelay;

    /// <summary>
    /// 被动技能 （失败冲刺）
    /// </summary>
    public bool haveDeadDash;

    /// <summary>
    /// 被动技能 （耗血降低）
    /// </summary>
    public float hpConsumeDecrease;

    /// <summary>
    /// 被动技能 （伤害减免）
    /// </summary>
    public float injuredDecrease;

    /// <summary>
    /// 被动技能（防挡板碰撞）
    /// </summary>
    public float blockingChance;

    /// <summary>
    /// 被动技能（移动速度提升）
    /// </summary>
    public float moveSpeedIncrease;

    /// <summary>
    /// 被动技能（回复加强）
    /// </summary>
    public float hpRestorationIncrease;

    /// <summary>
    /// 被动技能（自动吸取）
    /// </summary>
    public float magnetic;

    public int dropSave;
    public int dropSaveForPet;
    public float probDropSaveOnceProb;
    /// <summary>
    /// 被动技能（体力强化）
    /// </summary>
    public int hpMaxIncrease;

    /// <summary>
    /// 被动技能（大金鼠）
    /// </summary>
    public bool changGlodCoin;

    /// <summary>
    /// 被动技能（红猫头鹰）
    /// </summary>
    public bool changRedStar;

    /// <summary>
    /// 被动技能 （超高速冲刺）
    /// </summary>
    public bool startDash;

    /// <summary>
    /// 可以用于升级道具寿命的道具时间
    /// </summary>
    public float[] canLvUpItemTime;

    /// <summary>
    /// 是否免费复活
    /// </summary>
    public int freeRevive;

    //功能开关--------------------
    public bool mutilJumpSwitch;
    /// <summary>
    /// Set from the feature bit mask in InitOnceGameData; each keeps its previous value when
    /// fight_power.json has no macro with its name.
    /// </summary>
    public bool quickFallSwitch;
    public bool quickFallJumpSwitch;

    //保存数据
    public int saveInfo_ITEM_RESURRECT;
    /// <summary>
    /// Per-run counters written into the result JSON by GetGameResultJson; InitSaveInfo zeroes most
    /// of them.
    /// </summary>
    public int saveInfo_DIAMOND_RESURRECT;
    public int saveInfo_RECHARGE_RESURRECT;
    public int saveInfo_IN_TO_DEEP;
    public int saveInfo_HIT_COUNT;
    /// <summary>
    /// Backing field for saveInfo_ObstacleDetroyCount, whose setter raises
    /// Event_KillObstacle_Change.
    /// </summary>
    private int _obstalceDestroyCount;
    public int saveInfo_HURT_COUNT;
    public int saveInfo_JumpCount;
    public int saveInfo_DoubleJumpCount;
    public int saveInfo_QUICK_FALL_COUNT;
    public int saveInfo_QuickFallKillCount;
    public int saveInfo_QUICK_FALL_MUTLI_JUMP_COUNT;
    public int saveInfo_GOLD_COUNT;
    public int saveInfo_COLOR_COIN_COUNT;
    public int saveInfo_PET_SKILL_COUNT;
    public int saveInfo_CARNIVAL_COUNT;
    public int saveInfo_BOSS_CARNIVAL_COUNT;
    public int saveInfo_USED_REVIVE_GLOVE_COUNT;
    /// <summary>
    /// One flag per boss encounter, written as 1 or 0 in order; recreated empty at the end of
    /// InitOnceGameData together with saveInfo_RoleLoseInfo.
    /// </summary>
    public System.Collections.Generic.List<bool> saveInfo_KILL_BOSS_List;
    public bool saveInfo_BUY_REVIVE_GIFT;
    public int saveInfo_COMBO;
    public System.Collections.Generic.List<RoleLosePosition> saveInfo_RoleLoseInfo;
    /// <summary>
    /// Keyed by item or obstacle id, holding a use or destroy count; created by InitGlobalData,
    /// which must run before GetGameResultJson enumerates them.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, int> saveInfo_ItemUsedTimers;
    public System.Collections.Generic.Dictionary<string, int> saveInfo_ObstacleDetroyTimers;

    //里程碑奖励
    public bool disReward_is_reward;
    /// <summary>
    /// disReward_is_reward is true when disReward_type is above 0; the dictionaries are keyed by
    /// milestone distance, and disReward_dis_list holds those distances sorted ascending.
    /// </summary>
    public int disReward_type;
    public int[] disReward_dis_list;
    public System.Collections.Generic.Dictionary<int, string> disReward_reward_names;
    public System.Collections.Generic.Dictionary<int, int> disReward_reward_count;
    public System.Collections.Generic.Dictionary<int, string> disReward_icon_path;
    public System.Collections.Generic.Dictionary<int, string> disReward_icon_id;

    //狂欢
    public int carnivalCount;
    /// <summary>
    /// Carnival settings from the fight data's carnival group; all 0, with an empty weight list,
    /// when the group has no entries.
    /// </summary>
    public float carnivalPercent;
    public float carnivalPercentCumulation;
    public float carnivalBossPercent;
    public float carnivalTime;
    public float[] carnivalWeightList;

    //道具数据
    public System.Collections.Generic.Dictionary<string, int> itemData_score;
    public System.Collections.Generic.Dictionary<string, int> itemData_coin;
    public System.Collections.Generic.Dictionary<string, int> itemData_diamond;
    public System.Collections.Generic.Dictionary<string, int> itemData_effectAction;

    //障碍物数据
    public System.Collections.Generic.Dictionary<string, int> obstacleData_normalScore;
    public System.Collections.Generic.Dictionary<string, int> obstacleData_quickFallScore;
    public System.Collections.Generic.Dictionary<string, string[]> obstacleData_quickFallPrize_lv1;
    public System.Collections.Generic.Dictionary<string, string[]> obstacleData_quickFallPrize_lv2;
    public System.Collections.Generic.Dictionary<string, string[]> obstacleData_quickFallPrize_lv3;

    //暂停菜单文本库
    public string[] pauseContents;

    //游戏监督者总开关
    public bool supShowDisProgress = false;
    /// <summary>
    /// Supervisor switches, each true only when its entry in fight_supervisor_switch.json is 1;
    /// LoadSupervisorSwitch sets them.
    /// </summary>
    public bool supUseNewShieldEffect = false;
    public bool supBigestLandDustEffect = false;
    public bool supChangCoinEffect = false;
    public bool supStageClearAnima = false;

    /// <summary>
    /// Setting it raises Event_KillObstacle_Change with the new count, including the reset to 0 in
    /// InitSaveInfo.
    /// </summary>
    public int saveInfo_ObstacleDetroyCount
    {
        get { return _obstalceDestroyCount; }
        set
        {
            _obstalceDestroyCount = value;
            if (Event_KillObstacle_Change != null)
            {
                Event_KillObstacle_Change(value);
            }
        }
    }

    #endregion

    #region *GAME_CONFIG*

    /// <summary>
    /// Clears GameIdManager and drops the shared instance; anyone still holding this object can
    /// keep using it, but GetInstance will return a new one with fresh defaults.
    /// </summary>
    public void ClearData()
    {
        GameIdManager.Clear();
        GameData.instance = null;
    }

    /// <summary>
    /// Creates the save-info and obstacle containers, replacing any earlier ones and their
    /// contents.
    /// </summary>
    public void InitGlobalData()
    {
        //新建数据存储容器
        saveInfo_ItemUsedTimers = new System.Collections.Generic.Dictionary<string, int>();
        saveInfo_ObstacleDetroyTimers = new System.Collections.Generic.Dictionary<string, int>();
        obstacleData_normalScore = new System.Collections.Generic.Dictionary<string, int>();
        obstacleData_quickFallScore = new System.Collections.Generic.Dictionary<string, int>();
        obstacleData_quickFallPrize_lv1 = new System.Collections.Generic.Dictionary<string, string[]>();
        obstacleData_quickFallPrize_lv2 = new System.Collections.Generic.Dictionary<string, string[]>();
        obstacleData_quickFallPrize_lv3 = new System.Collections.Generic.Dictionary<string, string[]>();
    }

    /// <summary>
    /// Parses one run's fight data and resets run state; afterwards roleDatas, petDatas, the
    /// carnival fields and HP match this run. Fields read only inside a branch (start-of-run items
    /// in normal mode, milestone tables) keep their earlier values when that branch is skipped.
    /// </summary>
    public void InitOnceGameData(string dataJson)
    {
        //初始化计数
        nextEndPointPosition = 0;

        //解析数据
        LitJson.JSONNode node = LitJson.JSON.Parse(dataJson);
        // Every field below is read from the object under FIGHT_DATA.
        LitJson.JSONNode fightData = node[NamesMgr.FIGHT_DATA];

        gameMode = fightData[NamesMgr.FIGHT_MODE].AsInt;
        gateIndex = fightData[NamesMgr.FIGHT_GATE_INDEX];
        instanceIndex = fightData[NamesMgr.FIGHT_INSTANCE_INDEX];
        missionIndex = fightData[NamesMgr.FIGHT_MAP_INDEX].AsInt;

        // The flags use opposite encodings: effects and right-hand jump are on when their value is
        // 0, while sound, music and the bottom buttons are on when it is 1.
        effectOn = fightData[NamesMgr.FIGHT_FLUENCY_STATE].AsInt == 0;
        soundOn = fightData[NamesMgr.FIGHT_MUSIC_EFFECT_STATE].AsInt == 1;
        musicOn = fightData[NamesMgr.FIGHT_MUSIC_STATE].AsInt == 1;
        Joy_JumpRight = fightData[NamesMgr.FIGHT_RIGHT_JUMP_STATE].AsInt == 0;
        Joy_BottomVisble = fightData[NamesMgr.FIGHT_SHOW_BUTTON].AsInt == 1;

        fightMaxTime = fightData[NamesMgr.FIGHT_TIME].AsInt;        //剩余时间

        freeRevive = fightData[NamesMgr.FIGHT_FREE_RELIVE_FLAG].AsInt;
        reviveGloveCount = fightData[NamesMgr.FIGHT_GLOVES_COUNT].AsInt;
        canUseGloveMax = fightData[NamesMgr.FIGHT_GLOVES_USE_UPPER].AsInt;
        isBuyedReviveGift = fightData[NamesMgr.FIGHT_BUY_RELIVE_GIFT_FLAG].AsInt == 1;

        // Shield, start dash, boost item time and coin bonus are read only in normal mode; other
        // modes keep whatever these fields held before.
        if (gameMode == GAME_MODE_NORMAL)   //正常关卡数据
        {
            haveShield = fightData[NamesMgr.FIGHT_SHIELD_COUNT].AsInt > 0;  //开局护盾

            startDashTimer = fightData[NamesMgr.FIGHT_SPURT_TIME].AsFloat;
            acceptBoostAddItemTime = fightData[NamesMgr.FIGHT_TOOLS_FOLD_TIME].AsInt;
            haveCoinAdd = fightData[NamesMgr.FIGHT_GOLD_FOLD_PERCENT].AsInt > 0; //开局金币加成

        }

        LitJson.JSONArray needShowTipShopItem = fightData[NamesMgr.ITEM_DATA_LIST].AsArray;
        needShowTipShopItemIds = new string[needShowTipShopItem.Count];
        for (int i = 0; i < needShowTipShopItemIds.Length; i++)
        {
            needShowTipShopItemIds[i] = needShowTipShopItem[i].ToString();
        }

        // powers is a bit mask; each macro in fight_power.json pairs a name with a bit, and a
        // switch turns on when that bit is set. For example, with powers 5 a macro value of 4
        // gives true and a value of 2 gives false.
        int powers = fightData[NamesMgr.FIGHT_POWER_FLAG].AsInt;
        string fightPowerFile = MiddleApi.getFileDataFromConfig("macros/fight_power.json");
        LitJson.JSONArray powerMacroArray = LitJson.JSON.Parse(fightPowerFile)["marcos_define"].AsArray;
        for (int i = 0; i < powerMacroArray.Count; i++)
        {
            LitJson.JSONClass val = powerMacroArray[i].AsObject;
            switch (val["marcos_name"].ToString())
            {
                case "fight_power_drop":
                    quickFallSwitch = ((powers & val["marcos_value"].AsInt) != 0);
                    break;

                case "fight_power_drop_jump":
                    quickFallJumpSwitch = ((powers & val["marcos_value"].AsInt) != 0);
                    break;

                case "fight_power_double_jump":
                    mutilJumpSwitch = ((powers & val["marcos_value"].AsInt) != 0);
                    break;
            }
        }

        //初始化角色数据
        LitJson.JSONArray heroDefine = fightData[NamesMgr.HERO_DEFINE].AsArray;
        // roleRunDistances is sized to match roleDatas, so both are replaced on every call and the
        // previous run's distances are lost.
        roleDatas = new RoleData[heroDefine.Count];
        roleRunDistances = new float[roleDatas.Length];
        for (int i = 0; i < roleDatas.Length; i++)
        {
            //角色类型
            roleDatas[i].roleID = heroDefine[i][NamesMgr.HERO_INDEX];
            // Order is the position of the hero id in roleIDs, or -1 when the id is not one of
            // those four.
            roleDatas[i].roleOrder = FindIndexInArray<string>(roleDatas[i].roleID, roleIDs);

            //技能参数
            roleDatas[i].roleSkillParams = new float[]{
					heroDefine[i][NamesMgr.SKILL_VALUE1].AsFloat,
					heroDefine[i][NamesMgr.SKILL_VALUE2].AsFloat,
					heroDefine[i][NamesMgr.SKILL_VALUE3].AsFloat
			};

            //角色最大血量
            roleDatas[i].roleHpMax = heroDefine[i][NamesMgr.SKILL_HP].AsInt;

            //多个BOSS冲刺加血量
            roleDatas[i].mutliBossAttack = heroDefine[i][NamesMgr.SKILL_BOSS_CHALLENGE_VALUE].AsFloat;

            //角色跑动加速度
            roleDatas[i].addedRoleSpeed = heroDefine[i][NamesMgr.SKILL_SPEED_VALUE].AsInt;

            //是否能在急降后多次跳跃
            roleDatas[i].mutliJumpAfterFallDrop = (heroDefine[i][NamesMgr.SKILL_DROP_JUMP_FLAG].AsInt == 1);

            //角色所用宠物
            roleDatas[i].usedPetID = heroDefine[i][NamesMgr.PET_INDEX];

            //角色可跳跃次数
            roleDatas[i].roleJumpMax = heroDefine[i][NamesMgr.SKILL_JUMP_NUM].AsInt;

            //角色DAMAGE类中几率免疫
            roleDatas[i].roleBlockingtProb = heroDefine[i][NamesMgr.SKILL_OUT_HURT].AsFloat;

            // Revive costs are copied one by one into an int array, keeping the data's order; an
            // empty list gives an empty array.
            LitJson.JSONArray reviveNeededArr = heroDefine[i][NamesMgr.SKILL_RELIVE_STRENGTH].AsArray;
            int[] reviveNeeded = new int[reviveNeededArr.Count];
            for (int j = 0; j < reviveNeededArr.Count; j++)
            {
                reviveNeeded[j] = reviveNeededArr[j].AsInt;
            }
            roleDatas[i].reviveNeeded = reviveNeeded;
        }

        petDatas = new System.Collections.Generic.Dictionary<string, PetData>();
        LitJson.JSONArray petDefine = fightData[NamesMgr.PET_DEFINE].AsArray;
        for (int i = 0; i < petDefine.Count; i++)
        {
            //宠物
            PetData pet;
            string petIndex = petDefine[i][(NamesMgr.PET_INDEX)];
            // A pet id seen twice keeps its first definition; later duplicates are skipped instead
            // of making Add throw.
            if (!petDatas.ContainsKey(petIndex))
            {
                // petOrder is the position in petIDs, -1 for an unlisted id.
                pet.petOrder = FindIndexInArray<string>(petIndex, petIDs);
                pet.petSkillId = petDefine[i][(NamesMgr.SKILL_INDEX)];
                pet.petSkillParams = new float[]{
						petDefine[i][(NamesMgr.SKILL_VALUE1)].AsFloat,
						petDefine[i][(NamesMgr.SKILL_VALUE2)].AsFloat,
						petDefine[i][(NamesMgr.SKILL_VALUE3)].AsFloat
						};
                pet.addedBossAttack = petDefine[i][(NamesMgr.SKILL_BOSS_CHALLENGE_VALUE)].AsInt;
                pet.addedRoleSpeed = petDefine[i][(NamesMgr.SKILL_SPEED_VALUE)].AsInt;
                petDatas.Add(petIndex, pet);
            }
        }

        //里程碑
        disReward_type = fightData[NamesMgr.FIGHT_IS_DISTANCE_REWARD].AsInt;
        // disReward_is_reward can still be turned off below when no milestone distances are found.
        disReward_is_reward = disReward_type > 0;
        if (disReward_is_reward)
        {
            //获取道具名称
            string itemFile = MiddleApi.getFileDataFromConfig("item/item.json");
            var itemNames = new System.Collections.Generic.Dictionary<int, string>();
            var itemIconPath = new System.Collections.Generic.Dictionary<int, string>();
            var itemIconId = new System.Collections.Generic.Dictionary<int, string>();
            LitJson.JSONArray itemDefine = LitJson.JSON.Parse(itemFile)["module_define"].AsArray;
            for (int i = 0; i < itemDefine.Count; i++)
            {
                string icon = itemDefine[i]["item_small_icon"];
                if (!string.IsNullOrEmpty(icon))
                {
                    int id = itemDefine[i]["item_index"].AsInt;
                    string name = itemDefine[i]["item_name"];
                    string[] oriStr = itemDefine[i]["item_small_icon"].ToString().Split(new char[] { ':' });
                    string iconPath = oriStr[0];
                    string iconAnima = oriStr[1];

                    itemNames.Add(id, name);
                    itemIconPath.Add(id, iconPath);
                    itemIconId.Add(id, iconAnima);
                }
            }

            //解析配置
            LitJson.JSONClass rewards = fightData[NamesMgr.FIGHT_DISTANCE_REWARD_DATA].AsObject;
            var temp_list_distance = new System.Collections.Generic.List<int>();
            disReward_reward_names = new System.Collections.Generic.Dictionary<int, string>();
            disReward_reward_count = new System.Collections.Generic.Dictionary<int, int>();
            disReward_icon_path = new System.Collections.Generic.Dictionary<int, string>();
            disReward_icon_id = new System.Collections.Generic.Dictionary<int, string>();

            // Each key of the rewards object is a distance in text, parsed with int.Parse, which
            // throws on a non-numeric key. The value is reparsed from its string form and only its
            // first element is used.
            foreach (System.Collections.Generic.KeyValuePair<string, LitJson.JSONNode> kvp in rewards)
            {
                int i_dis = int.Parse(kvp.Key);
                string data = kvp.Value.ToString();
                temp_list_distance.Add(i_dis);

                LitJson.JSONClass reward = LitJson.JSON.Parse(data)[0].AsObject;
                // Reward kinds are tried in a fixed order: diamond, gold, strength, then items.
                // The first present wins; an entry with none of them still adds its distance to
                // the list but nothing to the dictionaries.
                if (!string.IsNullOrEmpty(reward["account_diamond"].ToString()))
                {
                    int count = reward["account_diamond"].AsInt;
                    disReward_reward_count.Add(i_dis, count);
                    disReward_reward_names.Add(i_dis, "钻石");
                    string path;
                    string anima;
                    // Picks the icon for this amount from the level table in the given file.
                    LoadGameResourceIconAnimaId("level/account_diamond.json", count, out path, out anima);
                    disReward_icon_path.Add(i_dis, path);
                    disReward_icon_id.Add(i_dis, anima);
                }
                else if (!string.IsNullOrEmpty(reward["account_gold"].ToString()))
                {
                    int count = reward["account_gold"].AsInt;
                    disReward_reward_count.Add(i_dis, count);
                    disReward_reward_names.Add(i_dis, "金币");
                    string path;
                    string anima;
                    LoadGameResourceIconAnimaId("level/account_gold.json", count, out path, out anima);
                    disReward_icon_path.Add(i_dis, path);
                    disReward_icon_id.Add(i_dis, anima);
                }
                else if (!string.IsNullOrEmpty(reward["account_strength"].ToString()))
                {
                    int count = reward["account_strength"].AsInt;
                    disReward_reward_count.Add(i_dis, count);
                    disReward_reward_names.Add(i_dis, "铜锣烧");
                    string path;
                    string anima;
                    LoadGameResourceIconAnimaId("level/account_strength.json", count, out path, out anima);
                    disReward_icon_path.Add(i_dis, path);
                    disReward_icon_id.Add(i_dis, anima);
                }
                else if (!string.IsNullOrEmpty(reward["item_data_list"].ToString()))
                {
                    // Only the first item in the list is used; its name and icon come from the
                    // maps built above, and an id without a small icon is not in them, so the
                    // lookup throws KeyNotFoundException.
                    LitJson.JSONClass itemRewardData = reward["item_data_list"][0].AsObject;
                    int id = itemRewardData["item_index"].AsInt;
                    int count = itemRewardData["item_count"].AsInt;
                    string name = itemNames[id];
                    string path = itemIconPath[id];
                    string anim = itemIconId[id];
                    disReward_reward_count.Add(i_dis, count);
                    disReward_reward_names.Add(i_dis, name);
                    disReward_icon_path.Add(i_dis, path);
                    disReward_icon_id.Add(i_dis, anim);
                }
            }
            // Sorting makes the list ascending whatever the key order in the data, since
            // GetGameResultJson takes a prefix of it; e.g. keys 500, 100, 1000 give [100, 500,
            // 1000].
            temp_list_distance.Sort();

            disReward_dis_list = temp_list_distance.ToArray();
            if (disReward_dis_list.Length == 0)
            {
                disReward_is_reward = false;
            }
        }

        //狂欢
        if (fightData[NamesMgr.CARNIVAL_GROUP].Count > 0)   //是否狂欢
        {
            // Carnival is on when the group has at least one entry; the weight list is copied in
            // order.
            LitJson.JSONClass carnivalData = fightData[NamesMgr.CARNIVAL_GROUP].AsObject;
            carnivalCount = carnivalData[NamesMgr.CARNIVAL_TIMES].AsInt;
            carnivalPercent = carnivalData[NamesMgr.CARNIVAL_PERCENT].AsFloat;
            carnivalPercentCumulation = carnivalData[NamesMgr.CARNIVAL_PERCENT_CUMULATION].AsFloat;
            carnivalBossPercent = carnivalData[NamesMgr.CARNIVAL_BOSS_PERCENT].AsFloat;
            carnivalTime = carnivalData[NamesMgr.CARNIVAL_TIME].AsFloat;
            LitJson.JSONArray weightListArr = carnivalData[NamesMgr.CARNIVAL_WEIGHT_LIST].AsArray;
            carnivalWeightList = new float[weightListArr.Count];
            for (int i = 0; i < carnivalWeightList.Length; i++)
            {
                carnivalWeightList[i] = weightListArr[i].AsFloat;
            }
        }
        else
        {
            // Without a carnival group every value is zeroed, so nothing from an earlier run
            // remains.
            carnivalCount = 0;
            carnivalPercent = 0;
            carnivalPercentCumulation = 0;
            carnivalBossPercent = 0;
            carnivalTime = 0;
            carnivalWeightList = new float[0];
        }

        //初始化游戏数据
        SetRoleHp(roleDatas[currectUsedRoleSuffix].roleHpMax);

        // HP was just set through SetRoleHp, which writes the fields directly, so no HP event
        // fired. runedDistance is also written to the field with no event, while RunedDistanceAll
        // goes through its property and raises Event_AllRunedDistance_Change with 0.
        runedDistance = 0;
        RunedDistanceAll = 0;

        currectUsedRoleSuffix = 0;
        // Both lists start empty for the new run.
        saveInfo_KILL_BOSS_List = new System.Collections.Generic.List<bool>();
        saveInfo_RoleLoseInfo = new System.Collections.Generic.List<RoleLosePosition>();
    }

    /// <summary>
    /// Replaces the four item maps with new ones and fills them from the item definitions; a
    /// duplicate item id makes Add throw partway, leaving the maps partly filled.
    /// </summary>
    public void InitItemData(string dataJson)
    {
        itemData_score = new System.Collections.Generic.Dictionary<string, int>();
        itemData_coin = new System.Collections.Generic.Dictionary<string, int>();
        itemData_diamond = new System.Collections.Generic.Dictionary<string, int>();
        itemData_effectAction = new System.Collections.Generic.Dictionary<string, int>();

        LitJson.JSONArray itemData = LitJson.JSON.Parse(dataJson)[NamesMgr.MODULE_DEFINE].AsArray;
        for (int i = 0; i < itemData.Count; i++)
        {
            string id = itemData[i][NamesMgr.ITEM_INDEX];
            int score = itemData[i][NamesMgr.ITEM_FIGHT_SCORE].AsInt;
            int coin = itemData[i][NamesMgr.ITEM_FIGHT_GOLD].AsInt;
            int diamond = itemData[i][NamesMgr.ITEM_FIGHT_DIAMOND].AsInt;
            int effect = itemData[i]["item_effect"].AsInt;
            itemData_score.Add(id, score);
            itemData_coin.Add(id, coin);
            itemData_diamond.Add(id, diamond);
            itemData_effectAction.Add(id, effect);

        }
    }

    public void InitRoleGlobalData(string dataJson)
    {
        // Comments in the config text are stripped by VTools.RemoveComment before parsing.
        string dt = VTools.RemoveComment(dataJson);

        LitJson.JSONNode node = LitJson.JSON.Parse(dt);
        killComboMaxTime = node["踩怪Combo最大时间"].AsFloat;
        comboLevel2 = node["Combo第二级"].AsInt;
        comboLevel3 = node["Combo第三级"].AsInt;
        obstacleDamageAddedLv2 = node["障碍破坏分数加成LV2"].AsFloat;
        obstacleDamageAddedLv3 = node["障碍破坏分数加成LV3"].AsFloat;
        obstacleQuickFallDamageAddedLv2 = node["障碍急降破坏分数加成LV2"].AsFloat;
        obstacleQuickFallDamageAddedLv3 = node["障碍急降破坏分数加成LV3"].AsFloat;
        reviveDashTime = node["复活冲刺时间"].AsFloat;
        reviveWaitTime = node["复活框等待时间"].AsFloat;
        stageClearMaskTime = node["关卡胜利遮罩动画时间"].AsFloat;

        // The supervisor switches are reloaded each time role global data is loaded.
        LoadSupervisorSwitch();
    }

    /// <summary>
    /// Maps an amount to an icon: level_info holds [threshold, identity] pairs, the highest
    /// threshold reached picks the identity, and macros/icon.json maps that identity to a
    /// path:animation string.
    /// </summary>
    private void LoadGameResourceIconAnimaId(string path, int count, out string filePath, out string animaID)
    {
        string diamondFile = MiddleApi.getFileDataFromConfig(path);
        LitJson.JSONArray levelsArr = LitJson.JSON.Parse(diamondFile)["level_define"]["level_info"].AsArray;
        var level = new System.Collections.Generic.List<int>();
        var identity = new System.Collections.Generic.Dictionary<int, string>();
        for (int i = 0; i < levelsArr.Count; i++)
        {
            int tehLvl = levelsArr[i][0].AsInt;
            string ide = levelsArr[i][1].Value;
            level.Add(tehLvl);
            // A repeated threshold makes Add throw.
            identity.Add(tehLvl, ide);
        }
        // Thresholds are sorted ascending before the scan. The scan stops at the first threshold
        // that count does not reach, leaving the highest one reached (the first when none is).
        level.Sort();
        int currectIdx = 0;
        for (int i = 0; i < level.Count; i++)
        {
            if (count >= level[i])
            {
                currectIdx = ((int)i);
            }
            else
            {
                break;
            }
        }
        // Example: thresholds 100, 500, 1000 with count 600 give index 1, so the identity of 500
        // is used; count 50 falls back to the 100 entry. An empty level_info has no level[0] and
        // throws here.
        string iconIdentity = identity[level[currectIdx]];
        string macroFile = MiddleApi.getFileDataFromConfig("macros/icon.json");
        LitJson.JSONArray iconMacros = LitJson.JSON.Parse(macroFile)["marcos_define"].AsArray;
        string originStr = null;
        for (int i = 0; i < iconMacros.Count; i++)
        {
            // The first macro whose name equals the identity wins.
            if (iconIdentity.Equals(iconMacros[i]["marcos_name"].Value))
            {
                originStr = iconMacros[i]["marcos_value"].Value;
                break;
            }
        }

        // With no matching macro, or an empty value, both outputs are null, and the callers in
        // InitOnceGameData store those nulls as they are.
        if (string.IsNullOrEmpty(originStr))
        {
            filePath = null;
            animaID = null;
        }
        else
        {
            // Text before the first colon is the file path and the next part is the animation id;
            // a value without a colon throws on oriArr[1].
            string[] oriArr = originStr.Split(new char[] { ':' });
            filePath = oriArr[0];
            animaID = oriArr[1];
        }
    }

    /// <summary>
    /// 初始化保存数据
    /// </summary>
    private void InitSaveInfo()
    {
        // Zeroes the run counters; saveInfo_HURT_COUNT, saveInfo_USED_REVIVE_GLOVE_COUNT,
        // saveInfo_BUY_REVIVE_GIFT and the lists keep their values. The destroy count goes through
        // its property and so raises its event.
        saveInfo_ITEM_RESURRECT = 0;
        saveInfo_DIAMOND_RESURRECT = 0;
        saveInfo_RECHARGE_RESURRECT = 0;
        saveInfo_IN_TO_DEEP = 0;
        saveInfo_HIT_COUNT = 0;
        saveInfo_ObstacleDetroyCount = 0;
        saveInfo_JumpCount = 0;
        saveInfo_DoubleJumpCount = 0;
        saveInfo_QUICK_FALL_COUNT = 0;
        saveInfo_QuickFallKillCount = 0;
        saveInfo_QUICK_FALL_MUTLI_JUMP_COUNT = 0;
        saveInfo_GOLD_COUNT = 0;
        saveInfo_COLOR_COIN_COUNT = 0;
        saveInfo_PET_SKILL_COUNT = 0;
        saveInfo_CARNIVAL_COUNT = 0;
        saveInfo_BOSS_CARNIVAL_COUNT = 0;
        saveInfo_COMBO = 0;
    }

    /// <summary>
    /// Builds the end-of-run JSON by hand: each section is built in its own StringBuilder first,
    /// then all are written under one fight_data object. It needs InitGlobalData and
    /// InitOnceGameData to have run, since it enumerates their dictionaries and lists.
    /// </summary>
    public string GetGameResultJson()
    {
        System.Text.StringBuilder strBld = new System.Text.StringBuilder();
        //道具
        strBld.Append('{');

        int index = 0;
        // A comma follows every entry but the last, tracked by index; an empty map gives {}, and
        // two entries give {"a":1,"b":2}.
        foreach (System.Collections.Generic.KeyValuePair<string, int> kvp in saveInfo_ItemUsedTimers)
        {
            strBld.Append('"').Append(kvp.Key).Append("\":").Append(kvp.Value);
            if (index < saveInfo_ItemUsedTimers.Count - 1)
            {
                strBld.Append(',');
            }
            ++index;
        }

        strBld.Append('}');
        string itemUsed = strBld.ToString();

        //障碍物
        strBld = new System.Text.StringBuilder();
        strBld.Append('{');
        bool allZero = true;
        // Only counts above 0 are written, each followed by a comma, and the final comma is
        // removed when any was written; all-zero or empty input gives {}.
        foreach (System.Collections.Generic.KeyValuePair<string, int> kvp in saveInfo_ObstacleDetroyTimers)
        {
            if (kvp.Value > 0)
            {
                strBld.Append('"').Append(kvp.Key).Append("\":").Append(kvp.Value).Append(',');
                allZero = false;
            }
        }
        if (!allZero)
        {
            strBld.Remove(strBld.Length - 1, 1);
        }
        strBld.Append('}');
        string obstacleDestoryed = strBld.ToString();

        //里程碑
        strBld = new System.Text.StringBuilder();

        strBld.Append('[');
        // Lists the milestone distances already passed: GetNextRewardIndex gives how many, and
        // that many leading entries of the sorted disReward_dis_list are written as strings. E.g.
        // index 2 with distances 100, 500, 1000 gives ["100","500"]. Without a distanceReward
        // object the list is [].
        if (MGameMain.GetInstance().distanceReward != null)
        {
            int count = MGameMain.GetInstance().distanceReward.GetNextRewardIndex();
            for (int i = 0; i < count; i++)
            {
                strBld.Append('"').Append(disReward_dis_list[i].ToString()).Append('"');
                if (i < count - 1) { strBld.Append(','); }
            }
        }
        strBld.Append(']');

        string distanceList = strBld.ToString();

        //角色跑动
        strBld = new System.Text.StringBuilder();
        strBld.Append("[\n");
        for (int i = 0; i < roleDatas.Length; i++)
        {
            strBld.Append('{');

            strBld.Append('"').Append(NamesMgr.HERO_INDEX).Append("\":").Append(roleDatas[i].roleID).Append(',');
            // Run distance is converted to metres by dividing by oneMetrePixel and rounding; e.g.
            // 1530 with 100 per metre writes 15.
            strBld.Append('"').Append(NamesMgr.HERO_DISTANCE).Append("\":").Append(UnityEngine.Mathf.Round(roleRunDistances[i] / MGameMain.GetInstance().oneMetrePixel));

            strBld.Append('}');
            if (i < roleDatas.Length - 1) { strBld.Append(','); }
        }
        strBld.Append("]");

        string runDistanceList = strBld.ToString();

        //击杀BOSS记录
        strBld = new System.Text.StringBuilder();

        strBld.Append("[\n");
        for (int i = 0; i < saveInfo_KILL_BOSS_List.Count; i++)
        {
            // Each boss entry becomes 1 or 0, one per line.
            strBld.Append((saveInfo_KILL_BOSS_List[i] ? "1" : "0"));
            if (i < saveInfo_KILL_BOSS_List.Count - 1) { strBld.Append(','); }
            strBld.Append('\n');
        }
        strBld.Append("]");

        string killBossList = strBld.ToString();

        //失败地点信息
        strBld = new System.Text.StringBuilder();

        strBld.Append('[');
        for (int i = 0; i < saveInfo_RoleLoseInfo.Count; i++)
        {
            // Each loss is written as a two-item array: the quoted map id and the distance.
            strBld.Append("[\"");
            strBld.Append(saveInfo_RoleLoseInfo[i].mapId);
            strBld.Append("\",");
            strBld.Append(saveInfo_RoleLoseInfo[i].distance);
            strBld.Append(']');
            if (i < saveInfo_RoleLoseInfo.Count - 1) { strBld.Append(','); }
        }
        strBld.Append(']');

        string loseInfo = strBld.ToString();

        strBld = new System.Text.StringBuilder();

        //写入记获取结果字符串
        strBld.Append("{");
        strBld.Append("\"fight_data\":{");
        strBld.Append('"').Append(NamesMgr.FIGHT_MODE).Append("\":").Append(gameMode).Append(",\n");
        strBld.Append('"').Append(NamesMgr.IS_WINNER).Append("\":").Append(overMission ? 1 : 0).Append(",\n");
        // Score is rounded to an int, and coin is written with the invariant culture so its
        // decimal separator is always a dot.
        strBld.Append('"').Append(NamesMgr.FIGHT_SCORE).Append("\":").Append(UnityEngine.Mathf.RoundToInt(Once_score)).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_REWARD_GOLD).Append("\":").Append(Once_coin.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_REWARD_DIAMOND).Append("\":").Append(Once_Diamond).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_STRENGTH_RELIVE_TIMES).Append("\":").Append(saveInfo_DIAMOND_RESURRECT).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_REWARD_TOOLS).Append("\":").Append(itemUsed).Append(",\n");
        // Total distance uses the same divide-and-round conversion to metres as the per-role list.
        strBld.Append('"').Append(NamesMgr.FIGHT_DISTANCE).Append("\":").Append(UnityEngine.Mathf.Round(RunedDistanceAll / MGameMain.GetInstance().oneMetrePixel)).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_GATE_INDEX).Append("\":\"").Append(gateIndex).Append("\",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_INSTANCE_INDEX).Append("\":\"").Append(instanceIndex).Append("\",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_DROP_TIMES).Append("\":").Append(saveInfo_IN_TO_DEEP).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_COLLISION_TIMES).Append("\":").Append(saveInfo_HIT_COUNT).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_DESTROY_TIMES).Append("\":").Append(saveInfo_ObstacleDetroyCount).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_KILL_MONSTER_LIST).Append("\":").Append(obstacleDestoryed).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_JUMP_TIMES).Append("\":").Append(saveInfo_JumpCount).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_DOUBLE_JUMP_TIMES).Append("\":").Append(saveInfo_DoubleJumpCount).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_HURT_TIMES).Append("\":").Append(saveInfo_HURT_COUNT).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_PLUNGE_TIMES).Append("\":").Append(saveInfo_QUICK_FALL_COUNT).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_DROP_DESTORY_TIMES).Append("\":").Append(saveInfo_QuickFallKillCount).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_DROP_JUMP_TIMES).Append("\":").Append(saveInfo_QUICK_FALL_MUTLI_JUMP_COUNT).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_USE_SKILL_TIMES).Append("\":").Append(saveInfo_PET_SKILL_COUNT).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_BOSS_CARNIVAL_TIMES).Append("\":").Append(saveInfo_BOSS_CARNIVAL_COUNT).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_CARNIVAL_TIMES).Append("\":").Append(saveInfo_CARNIVAL_COUNT).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_KILL_BOSS_LIST).Append("\":").Append(killBossList).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_GLOVES_USE_COUNT).Append("\":").Append(saveInfo_USED_REVIVE_GLOVE_COUNT).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_USE_RELIVE_GIFT_FLAG).Append("\":").Append(saveInfo_BUY_REVIVE_GIFT ? 1 : 0).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_DISTANCE_LIST).Append("\":").Append(distanceList).Append(",\n");
        strBld.Append('"').Append(NamesMgr.HERO_DEFINE).Append("\":").Append(runDistanceList).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_LOSS_INFO).Append("\":").Append(loseInfo).Append(",\n");
        strBld.Append('"').Append(NamesMgr.FIGHT_COMBO_TIMES).Append("\":").Append(saveInfo_COMBO);

        // Closes both fight_data and the outer object; the last field has no trailing comma.
        strBld.Append("}}");

        return strBld.ToString();
    }

    /// <summary>
    /// Sets bit id in the bonus-time mask. Example: mask 15 (ids 0 to 3) plus id 4 gives 31, which
    /// raises the change event and then starts bonus time through the game flow. Repeating an id
    /// leaves the mask unchanged, so nothing fires; an id of 5 or more sets a bit that keeps the
    /// mask from equalling 31 until it is cleared. C# uses only the low five bits of the shift
    /// count, so id 32 sets bit 0.
    /// </summary>
    public void AddBonustimeVaule(int id)
    {
        int value = bonustimeValue | (1 << id);

        if (value != bonustimeValue)
        {
            bonustimeValue = value;

            if (Event_Bonustime_Change != null)
            {
                Event_Bonustime_Change(id);
            }

            if (bonustimeValue == 31)
            {
                MGameMain.GetInstance().gameFlow.EnterBonusTime();
            }
        }
    }

    /// <summary>
    /// Empties the mask and raises Event_Bonustime_Clear, even when it was already 0.
    /// </summary>
    public void ClearBonustimeVaule()
    {
        bonustimeValue = 0;
        if (Event_Bonustime_Clear != null)
        {
            Event_Bonustime_Clear();
        }
    }

    /// <summary>
    /// Sets boost and fills HP to max plus boost directly, with no event; e.g. max 100 and boost 30
    /// give HP 130. From then on the Once_hp setter runs in its boost branch until boost is used
    /// up.
    /// </summary>
    public void SetBoostHP(float boost)
    {
        this._boostHP = boost;
        once_hp = _maxHP + _boostHP;
    }

    public void SetRoleHp(int hp)
    {
        // Sets max and current HP to the same value without raising Event_Hp_Change or running the
        // low-HP check.
        once_hp = _maxHP = hp;
    }

    /// <summary>
    /// Show and hide the low-HP helper through the global event hub; called only from the Once_hp
    /// setter when HP crosses 25.
    /// </summary>
    private void EnterLittleHp() { GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowHpHelo(); }
    private void ExitLittleHp() { GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_HideHpHelo(); }

    public RoleData GetCurrectRoleData()
    {
        return roleDatas[currectUsedRoleSuffix];
    }

    public string GetCurrentRoleID()
    {
        return roleDatas[currectUsedRoleSuffix].roleID;
    }

    /// <summary>
    /// Looks up the fixed roleIDs table by order, so it matches roleOrder values, not positions in
    /// roleDatas.
    /// </summary>
    public string GetCustomRoleID(int order)
    {
        return roleIDs[order];
    }

    /// <summary>
    /// Returns the position of the id in this run's roleDatas, or -1; this can differ from the
    /// roleIDs order that GetCustomRoleID uses.
    /// </summary>
    public int GetCustomRoleOrder(string id)
    {
        for (int i = 0; i < roleDatas.Length; i++)
        {
            if (id == roleDatas[i].roleID)
            {
                return i;
            }
        }
        return -1;
    }

    private short ItemID2TableID(int itemID)
    {
        switch (itemID)
        {
            case 0:
                return 0;
            default: return -1;
        }
    }

    /// <summary>
    /// Linear search for the first element equal to f by Equals; returns -1 when absent, and a null
    /// f throws NullReferenceException.
    /// </summary>
    private int FindIndexInArray<T>(T f, T[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (f.Equals(array[i]))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Replaces pauseContents with one string per module entry, in the file's order.
    /// </summary>
    public void LoadPauseContent(string json)
    {
        LitJson.JSONArray names = LitJson.JSON.Parse(json)["module_define"].AsArray;
        pauseContents = new string[names.Count];
        for (int i = 0; i < pauseContents.Length; i++)
        {
            pauseContents[i] = names[i]["pause_content"].ToString();
        }
    }

    /// <summary>
    /// 加载游戏监督者的开关值
    /// </summary>
    public void LoadSupervisorSwitch()
    {
        // Reads the switch file from config on each call; any value other than 1 turns a switch
        // off.
        string switchData = MiddleApi.getFileDataFromConfig("fight/fight_supervisor_switch.json");
        LitJson.JSONClass switchRoot = LitJson.JSON.Parse(switchData).AsObject;
        supShowDisProgress = switchRoot["显示关卡进度条"].AsInt == 1;
        supUseNewShieldEffect = switchRoot["使用新护盾特效"].AsInt == 1;
        supBigestLandDustEffect = switchRoot["变大落地烟尘"].AsInt == 1;
        supChangCoinEffect = switchRoot["制裁按钮特效"].AsInt == 1;
        supStageClearAnima = switchRoot["过关结束动画"].AsInt == 1;
    }

    #endregion
}
