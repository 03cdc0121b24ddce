/*
 * Holds one shared set of game-wide settings: return codes, window and state keys, prefab resource
 * paths, save-file paths under the persistent data folder, cost tables, network values and the
 * default window-opening animation. The static Instance field builds it once through the private
 * constructor, which fills the arrays and paths that are not set inline. Several arrays line up by
 * position with enums: gui_perfab, gui_reset_scale and gui_reset_align follow the order of State,
 * while window_perfab and window_single_limit follow WindowKey. When a member is added to or moved
 * in either enum, keep the matching array entries at the same positions.
 */
using Holoville.HOTween;
using UnityEngine;

public class Config
{
    /// <summary>
    /// Built the first time the class is used. The constructor is private, so this is the only
    /// instance, and every caller shares its public, writable fields.
    /// </summary>
    public static readonly Config Instance = new Config();//单例

    /// <summary>
    /// The values are explicit, and the 200 range sits apart from SUCCESS and FAIL. Code that
    /// compares raw integers must use these numbers; for example, NO_DATA is 206.
    /// </summary>
    public enum Code//返回码
    {
        SUCCESS = 0,    //正常
        FAIL = 1,       //异常
        REGISTER_SUCCESS = 200, //注册成功
        REGISTER_ID_ERROR = 201,//为了调试注入的错误代码
        CONNECT_SUCCESS = 202,//有网连接成功
        CONNECT_FAIL = 203,//无网连接失败
        ON_DATA_UPDATE_SUCCESS = 204,//数据更新成功
        ON_DATA_UPDATE_FAIL = 205,//数据更新失败
        NO_DATA = 206,  // 没有数据
        WRONG_PAGE = 207 //单独的错误页
    };
    /// <summary>
    /// SOURCE to SHOW_DORAEMOND_SKILL take the values 0 to 24, matching the 25 entries of
    /// window_perfab. COUNT is 25 and NONE is 26, and window_single_limit has 27 entries, so it
    /// covers these two as well.
    /// </summary>
    public enum WindowKey //窗体关键词
    {
        SOURCE, DORAEMOND, DORAEMON_INFO, ROLE, ROLE_INFO, STAGE_ITEM, 
        MORE_MODE, RANK, SETTINGS, TUTORIALS, ALERT, MISSION_MODE, MISSION, TASK, LOGIN_REWORD, MAIL, GIFT, 
        PROMOTION, SHOW_GET, GIFT_EFFECT, GIFT_CDKEY, NOTICE, Q_AND_A,SHOW_CHAR_SKILL,SHOW_DORAEMOND_SKILL,
        COUNT, NONE
    };
    /// <summary>
    /// LOGIN to TUTORIALS are 0 to 4, in the same order as the five gui_perfab entries, so
    /// GAME_CORE (2) lines up with "MainGame". COUNT equals 5.
    /// </summary>
    public enum State //游戏状态
    {
        LOGIN, MAIN_MENU, GAME_CORE, RESULT, TUTORIALS, COUNT
    };
    public string player_data_file_path;//玩家数据地址
    public string user_setting_file_path;//用户设置地址
    public string role_hold_file_path;//角色拥有状态地址
    public string pet_hold_file_path;//道具拥有状态地址
    public string treasure_hold_file_path;//宝箱拥有状态地址
    public string everyday_task_file_path;//任务奖励状态地址
    public string present_send_time_file_path;//礼物赠送时间地址
    public string mail_cache_file_path;//邮件缓存地址
    public string stage_cache_file_path;//stage缓存
    public string account_file_path;//玩家帐户


    public const ushort DORA_ITEM_MAX_LEVEL = 5; //哆啦道具最大等级
    public const string SQULITY_TABLE_STR = "CBAS";//等级字符
    public const int SHOP_ITEM_ID_OFFSET = 10;  //商店道具ID偏移量
    public const int CHAR_ID_OFFSET = 50; //角色ID偏移量
    public const int HIMI_ITEM_ID_OFFSET = 100; //秘密道具ID偏移量
    public const int GIFT_ID_OFFSET = 200;  //礼物ID偏移量
    //游戏版块标志
    public bool visi_star_btn;
    public bool run_on_oge_tv;
    public bool only_run;

    //gui相关
    public string[] gui_perfab;//gui的perfab名字
    public bool[] gui_reset_scale;//gui是否适应屏幕的分辨率
    public ViewAlign[] gui_reset_align;

    public enum ViewAlign
    {
        TOP_LEFT,
        TOP,
        TOP_RIGHT,
        LEFT,
        CENTER,
        RIGHT,
        BOTTOM_LEFT,
        BOTTOM,
        BOTTOM_RIGHT
    }

    //出现的动画
    public WinOpenAnimaStartData winOpenAnimaStartData;//窗体动画开始数据
    public TweenParms winOpenAnimaBase;//基础的动画参数
    public TweenParms winOpenAnimaColor;//动画的结束颜色参数

    public string[] window_perfab;//window的perfab名字
    /// <summary>
    /// Has 27 values that line up in order with WindowKey. Only index 0 (SOURCE), index 10 (ALERT)
    /// and index 18 (SHOW_GET) are true, and each of these matches the same position in
    /// window_perfab.
    /// </summary>
    public bool[] window_single_limit = new bool[]{ true, false, false, false, false, false, false, false, false, false,
        true, false, false, false, false, false, false, false, true, false, false , false, false, false, false, false, false }; //同游戏内只能启用一个对应窗口的限制（用于后退操作）
    public string begin_anima_perfab;

    //出现位置
    public Vector3 shop_ui_pos;       //商店后面的开始界面二级菜单出现位置
    public Vector3 upgrade_item_pos;  //商店升级显示位置

    //等级相关
    //能量获取速度
    public int energy_recover_rate = 300;
    //能量最大数量
    public int energy_max_count = 5; 
    //能量、金币和钻石消耗表
    public uint[,] energy = new uint[,] { { 10, 01 }, { 40, 05 }, { 150, 20 }, { 400, 50 } };
    public uint[,] coin = new uint[,] { { 1000, 100 }, { 2000, 200 }, { 4000, 400 }, { 8000, 800 } };
    public uint[,] diamond = new uint[,] { { 1000, 100 }, { 2000, 200 }, { 4000, 400 }, { 8000, 800 } };

    //待机动画
    public string[] role_standby_anima = new string[] { "role_standby/char00", "role_standby/char01", "role_standby/char02", "role_standby/char03" };
    /// <summary>
    /// Has five entries that all name the same path, while role_standby_anima has four different
    /// ones.
    /// </summary>
    public string[] dora_standby_anima = new string[] { "role_standby/dora00", "role_standby/dora00", "role_standby/dora00", "role_standby/dora00", "role_standby/dora00" };
    //网络提示
    public string[] net_code = new string[] { "网络超时,点击确定重新连接网络", "金币不足", "钻石不足", "铜锣烧不足", "错误的操作" };
    //屏幕尺寸
    public uint screen_width = 1136;
    public uint screen_height = 640;
    //网络相关
    public bool off_line = true;
    public string server_ip = "203.0.113.47";
    public int server_port = 9874;
    public bool run_need_net = true;
    public string updata_script_dir = "DoraemonQRun/getVersion.php";

    /// <summary>
    /// A member without a value continues from the one before it. So DIAMOND to
    /// HIMI_ITEM_INFO_NEXT_LV take 0 to 28 and 29 is left unused; SHOP_ITEM_NAME is 52, and
    /// DORA_NEXT_LV_COOL_DOWN ends at 101.
    /// </summary>
    public enum LabelOfData //标签交换关键词 //一堆用起来测试比较容易
    {
        DIAMOND, COIN, ENERGY,
        DIAMOND_PRODUCT, COIN_PRODUCT, ENERGY_PRODUCT,
        DIAMOND_PRODUCT_PRICE, COIN_PRODUCT_PRICE, ENERGY_PRODUCT_PRICE,
        ENERGY_BACK_COUNT_TIME,
        ROLE, ROLE_LEVEL, ROLE_NAME, ROLE_DESCRIPTION,
        ROLE_UNLOCK_NEED, ROLE_UPGADE_NEED, ROLE_FULL_LEVEL_NEED,
        ROLE_SKILL_INFO, ROLE_SKILL, ROLE_SKILL_INFO_NEXT_LV,
        HIMI_ITEM, HIMI_ITEM_LEVEL, DORAEMON_POWER,
        HIMI_ITEM_UNLOCK_NEED, HIMI_ITEM_UPGRADE_NEED, HIMI_ITEM_DESCRIPTION,
        HIMI_ITEM_INFO, HIMI_ITEM_FEATURE, HIMI_ITEM_INFO_NEXT_LV,
        HIMI_ITEM_SHOW_ANIMA_TEXT = 30, NEW_HIMI_ITEM_COUNT,
        MISSION_STAR_TOTAL = 40,
        SHOP_ITEM_PRICE = 50, SHOP_ITEM_DESCRIPTION, SHOP_ITEM_NAME, SHOP_ITEM_COUNT,
        STAGE_ITEM_DESCRIPTION = 60, STAGE_ITEM_NAME, STAGE_ITEM_LEVEL, STAGE_ITEM_UPGRADE_NEED,
        RANK_NUM = 70, RANK_NAME, RANK_CHAR_LV, RANK_SCORE, WEEK_TOP_RANK_SCORE,
        TASK = 80, TASK_PROGRESS, TASK_REWORD_COUNT, EVERY_DAY_TASK_REWORD_TOTAL,
        DORA_BASE_POWER = 90, DORA_BASE_SUPER_TIME, DORA_BASE_COOL_DOWN,
        DORA_POWER_UP, DORA_SUPER_TIME_UP, DORA_COOL_DOWN_UP,
        DORA_CURR_LV_SUPER_TIME, DORA_NEXT_LV_SUPER_TIME,
        DORA_CURR_LV_POWER, DORA_NEXT_LV_POWER,
        DORA_CURR_LV_COOL_DOWN, DORA_NEXT_LV_COOL_DOWN,

    };
    public enum WINDOW_CARD_TYPE //卡片控件类型
    {
        CHAR, DORAEMON, CHAR_FACE
    };
    public enum XNSpriteView //XNSpriteView位置
    {
        ROLE, DORAEMON, WINDOW_SELECTED_SHOWING_ROLE
    };

    /// <summary>
    /// Runs once, for Instance. The lengths of gui_reset_scale and gui_reset_align are taken from
    /// gui_perfab, so adding a prefab path there grows both arrays with the default values.
    /// </summary>
    private Config()
    {
        gui_perfab = new string[] { "perfab/login",
                                     "perfab/main",
                                     "MainGame",
                                     "perfab/result",
                                     "perfab/tutorials" };
        gui_reset_scale = new bool[gui_perfab.Length];
        for (int i = 0; i < gui_reset_scale.Length; i++) gui_reset_scale[i] = true;
        gui_reset_align = new ViewAlign[gui_perfab.Length];
        for (int i = 0; i < gui_reset_align.Length; i++) gui_reset_align[i] = ViewAlign.CENTER;
        // Index 2 is the "MainGame" entry. It alone is aligned BOTTOM_LEFT; every other entry
        // stays CENTER.
        gui_reset_align[2] = ViewAlign.BOTTOM_LEFT;

        window_perfab = new string[]{
                                       "perfab/window_source",
                                       "perfab/window_doraemon",
                                       "perfab/info_dora",
                                       "perfab/window_role",
                                       "perfab/info_role",
                                       "perfab/window_item",
                                       "perfab/window_mode",
                                       "perfab/window_rank",
                                       "perfab/window_setting",
                                       "perfab/window_tutorials",
                                       "perfab/window_alert",
                                       "perfab/window_mission_mode",
                                       "perfab/window_mission",
                                       "perfab/window_task",
                                       "perfab/window_reword",
                                       "perfab/window_mail",
                                       "perfab/window_gift",
                                       "perfab/window_promotion",
                                       "perfab/window_show_get",
                                       "perfab/gift_effect",
                                       "perfab/window_gift_cdkey",
                                       "perfab/window_notice",
                                       "perfab/window_q_and_a",
                                       "perfab/window_char_skill",
                                       "perfab/window_dora_skill",
                                   };
        begin_anima_perfab = "perfab/begin_anima";
        // This Vector3 is built from two arguments, so z is 0 for both positions.
        shop_ui_pos = new Vector3( 850, -315 );
        upgrade_item_pos = new Vector3( -165, -315 );


        // Nine of the save paths are this folder plus "//" and a fixed file name. Renaming one
        // means data already saved under the old name is no longer read from that path.
        string persistentDataPath = Application.persistentDataPath;
        player_data_file_path = persistentDataPath + "//dfgGDj7Agfg)1k(2dvFcFH";
        user_setting_file_path = persistentDataPath + "//gfg)1k(2GkcdvF7Afg)1ksd";
        role_hold_file_path = persistentDataPath + "//K3gDfjL)uGjm56gj5E(TgF4o";
        pet_hold_file_path = persistentDataPath + "//QUsdlkjdckadvF(59F)fpsd";
        treasure_hold_file_path = persistentDataPath + "//DFgjfg8E(TK348jL)ujm6gGo";        
        everyday_task_file_path = persistentDataPath + "//DFgjfa8E(TK345jL)ujm6aGo";
        stage_cache_file_path = persistentDataPath + "//DFgjfg3E(Tj345jL)ujm6aGo";
        present_send_time_file_path = persistentDataPath + "//dvF)1(TjmjLcd)lvFdlG";
        mail_cache_file_path = persistentDataPath + "//dvF)1(TjmjLcd)1vFdlG";
        account_file_path = "//L)uj3E(TjDFgj3mfg45j6aGo";

        // Start state for a window as it opens: zero scale and transparent white, with 0.1-second
        // timings. winOpenAnimaBase tweens localScale to one and winOpenAnimaColor tweens color to
        // opaque white, so together they describe growing from nothing and fading from alpha 0 to
        // 1.
        winOpenAnimaStartData = new WinOpenAnimaStartData();
        winOpenAnimaStartData.baseUseTime = 0.1f;
        winOpenAnimaStartData.localScale = new Vector3(0, 0, 0); ;
        winOpenAnimaStartData.localPosition = new Vector3(0, 0, 0); ;
        winOpenAnimaStartData.localRotation = new Quaternion(0, 0, 0, 0); ;
        winOpenAnimaStartData.useColor = false;
        winOpenAnimaStartData.colorUseTime = 0.1f;
        winOpenAnimaStartData.color = new Color(1, 1, 1, 0);

        // Prop names the member to animate as a string, so "localScale" and "color" must exist on
        // whatever target these parameters are applied to.
        winOpenAnimaBase = new TweenParms().Prop( "localScale",new Vector3( 1,1,1 ) );
        winOpenAnimaColor = new TweenParms().Prop("color", new Color(1, 1, 1, 1));

        
    }
}
