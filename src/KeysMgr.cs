/*
 * Defines a flat table of integer keys, grouped under comment headings by area: account storage,
 * fight, gates, heroes, items, rewards, layouts and more. Each field is initialized to a literal,
 * and the literals run one by one from 10000 to 10778 in declaration order, so every key starts
 * with a distinct value. Groups that need a span are bracketed by START and END fields, so
 * membership reduces to two comparisons. Several blocks list the same statistics in the same
 * order, so a key maps to its twin in another block by a fixed offset. The fields are static but
 * not const, so their values are read at run time and cannot serve as case labels or attribute
 * arguments.
 */
using UnityEngine;

/// <summary>
/// The class holds nothing but static int fields, and no field is computed from another. Changing
/// one literal affects only that key. Inserting a key in the middle and renumbering the keys after
/// it shifts every START/END span and fixed offset described below that crosses the insertion
/// point.
/// </summary>
public class KeysMgr
{
    //
    //Account
    //
    public static int ACCOUNT_DATA = 10000;
    public static int ACCOUNT_NAME = 10001;
    public static int ACCOUNT_INDEX = 10002;
    public static int ACCOUNT_DIAMOND = 10003;
    public static int ACCOUNT_GOLD = 10004;
    public static int ACCOUNT_STRENGTH = 10005;
    public static int ACCOUNT_ACHIEVE = 10006;
    public static int ACCOUNT_CUR_GATE_INDEX = 10007;
    public static int ACCOUNT_SELECT_HERO_INDEX = 10008;
    public static int ACCOUNT_SELECT_PET_INDEX = 10009;

    public static int ACCOUNT_CUR_BILLBOARD_MEG = 10010;

    /// <summary>
    /// ACCOUNT_COOKIE, ACCOUNT_DAILY, ACCOUNT_MONTH and ACCOUNT_SESSION (10011 to 10014) are keys
    /// in their own right. They lie below their matching START..END spans (cookie 10017..10173,
    /// daily 10174..10230, month 10231..10232, session 10233..10260), so a range test on a span
    /// never matches the key with the same base name.
    /// </summary>
    public static int ACCOUNT_COOKIE = 10011;
    public static int ACCOUNT_DAILY = 10012;
    public static int ACCOUNT_MONTH = 10013;
    public static int ACCOUNT_SESSION = 10014;

    public static int ACCOUNT_ID = 10015;
    public static int ACCOUNT_UNIQUE_CODE = 10016;

    /// <summary>
    /// ACCOUNT_COOKIE_START (10017) and ACCOUNT_COOKIE_END (10173) bracket 155 values, 10018
    /// through 10172. The nested task and achieve START/END markers fall inside this span too, so a
    /// test of start &lt; key &lt; end accepts those markers as cookie keys as well.
    /// </summary>
    public static int ACCOUNT_COOKIE_START = 10017;
    public static int ACCOUNT_COOKIE_TOTAL_GATE_POINT = 10018;
    public static int ACCOUNT_COOKIE_GATE_FINISH_DICT = 10019;
    /// <summary>
    /// ACCOUNT_COOKIE_TASK_DICT (10020) sits before ACCOUNT_COOKIE_TASK_START (10045), so it lies
    /// outside the task span even though its name contains TASK.
    /// </summary>
    public static int ACCOUNT_COOKIE_TASK_DICT = 10020;
    public static int ACCOUNT_COOKIE_FINISH_ACHIEVE_DICT = 10021;
    public static int ACCOUNT_COOKIE_BUY_OVERFLOW_DATA_DICT = 10022;
    public static int ACCOUNT_COOKIE_ITEM_FIGHT_DESTORY_HIGHTEST_TIMES = 10023;
    public static int ACCOUNT_COOKIE_ITEM_FIGHT_NEW_INDEX = 10024;
    public static int ACCOUNT_COOKIE_CUMULATE_LOGIN_TIMES = 10025;
    public static int ACCOUNT_COOKIE_FIRST_RECHARGE_FLAG = 10026;
    public static int ACCOUNT_COOKIE_LAST_RECOVERY_STRENGTH_TIME = 10027;
    public static int ACCOUNT_COOKIE_CUR_ACCEPT_LOGIN_REWARD_DAY_INDEX = 10028;
    public static int ACCOUNT_COOKIE_ALL_HERO_INDEX_STRENGTH_DICT = 10029;
    public static int ACCOUNT_COOKIE_CUMULATE_RECHARGE = 10030;
    public static int ACCOUNT_COOKIE_LAST_RECHARGE = 10031;
    public static int ACCOUNT_COOKIE_CUMULATE_ACTIVITY_FINISH_DICT = 10032;
    public static int ACCOUNT_COOKIE_CUMULATE_ACTIVITY_RECHARGE_VALUE = 10033;

    public static int ACCOUNT_COOKIE_LOTTERY_ACTIVITY_DICT = 10034;
    public static int ACCOUNT_COOKIE_LOTTERY_POINTS_DICT = 10035;
    public static int ACCOUNT_COOKIE_LOTTERY_ROUND_DICT = 10036;
    public static int ACCOUNT_COOKIE_CUMULATE_ACTIVITY_START_TIME = 10037;
    public static int ACCOUNT_COOKIE_DAILY_ACTIVITY_START_TIME = 10038;
    public static int ACCOUNT_COOKIE_LOTTERY_ACTIVITY_START_TIME = 10039;
    public static int ACCOUNT_COOKIE_MONTH_CARD_START_TIME = 10040;
    public static int ACCOUNT_COOKIE_MONTH_CARD_OUT_DATE_TIME = 10041;
    public static int ACCOUNT_COOKIE_MONTH_CARD_OFFLINE_DAYS = 10042;
    public static int ACCOUNT_COOKIE_FIRST_TIME_LOGIN_GAME = 10043;
    public static int ACCOUNT_COOKIE_CHECK_DOWNLOAD_ACCOUNT = 10044;
    /// <summary>
    /// ACCOUNT_COOKIE_TASK_START (10045) and ACCOUNT_COOKIE_TASK_END (10089) enclose the fight span
    /// 10046..10072 and the regular span 10073..10088. Those inner spans begin at START+1 and
    /// finish at END-1 with no gap between them, so every value inside the task span is either a
    /// sub-span marker or a key inside one of the two sub-spans.
    /// </summary>
    public static int ACCOUNT_COOKIE_TASK_START = 10045;
    /// <summary>
    /// The fight sub-span holds 25 statistics, 10047 through 10071. The achieve, daily-task and
    /// fight blocks list the same 25 statistics in the same order, offset by +45, +131 and +239.
    /// For example, ACCOUNT_COOKIE_TASK_FIGHT_SCORE 10047 plus 45 gives
    /// ACCOUNT_COOKIE_ACHIEVE_FIGHT_SCORE 10092, and plus 131 gives ACCOUNT_DAILY_TASK_FIGHT_SCORE
    /// 10178.
    /// </summary>
    public static int ACCOUNT_COOKIE_TASK_FIGHT_START = 10046;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_SCORE = 10047;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_TOOLS_RELIVE_TIMES = 10048;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_DIAMOND_RELIVE_TIMES = 10049;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_STRENGTH_RELIVE_TIMES = 10050;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_USE_TOOLS_LIST = 10051;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_REWARD_TOOLS = 10052;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_DISTANCE = 10053;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_DROP_TIMES = 10054;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_COLLISION_TIMES = 10055;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_DESTROY_TIMES = 10056;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_JUMP_TIMES = 10057;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_REWARD_GOLD = 10058;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_REWARD_DIAMOND = 10059;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_USE_SKILL_TIMES = 10060;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_BOSS_CARNIVAL_TIMES = 10061;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_PLUNGE_TIMES = 10062;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_KILL_BOSS_TIMES = 10063;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_CARNIVAL_TIMES = 10064;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_COMBO_TIMES = 10065;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_DROP_JUMP_TIMES = 10066;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_DROP_DESTORY_TIMES = 10067;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_DOUBLE_JUMP_TIMES = 10068;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_KILL_MONSTER_DICT = 10069;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_HERO_USE_DICT = 10070;
    public static int ACCOUNT_COOKIE_TASK_FIGHT_PET_USE_DICT = 10071;
    /// <summary>
    /// TASK_FIGHT_END (10072) is immediately followed by TASK_REGULAR_START (10073). Adding a fight
    /// statistic therefore means renumbering every later key, and the achieve and daily-task twins
    /// must receive the same insertion to keep the offsets of 45 and 131.
    /// </summary>
    public static int ACCOUNT_COOKIE_TASK_FIGHT_END = 10072;

    /// <summary>
    /// The regular sub-span holds 14 keys, 10074 through 10087. The achieve regular block
    /// (10119..10132) and the daily-task regular block (10205..10218) follow the same order, offset
    /// by 45 and 131.
    /// </summary>
    public static int ACCOUNT_COOKIE_TASK_REGULAR_START = 10073;
    public static int ACCOUNT_COOKIE_TASK_GATE_GAME_TIMES = 10074;
    public static int ACCOUNT_COOKIE_TASK_ENDLESS_GAME_TIMES = 10075;
    public static int ACCOUNT_COOKIE_TASK_UPGRADE_HERO_TIMES = 10076;
    public static int ACCOUNT_COOKIE_TASK_UPGRADE_PET_TIMES = 10077;
    public static int ACCOUNT_COOKIE_TASK_COST_GOLD = 10078;
    public static int ACCOUNT_COOKIE_TASK_COST_DIAMOND = 10079;
    public static int ACCOUNT_COOKIE_TASK_BUY_MARKET_TOOLS = 10080;
    public static int ACCOUNT_COOKIE_TASK_FINISH_GATE_TIMES = 10081;
    public static int ACCOUNT_COOKIE_TASK_ARENA_TIMES = 10082;
    public static int ACCOUNT_COOKIE_TASK_INSTANCE_TIMES = 10083;
    public static int ACCOUNT_COOKIE_TASK_LOTTERY_TIMES = 10084;
    public static int ACCOUNT_COOKIE_TASK_MONTH_CARD_LOGIN_TIMES = 10085;
    /// <summary>
    /// ACCOUNT_COOKIE_MONTH_FLAG has no TASK in its name, but its value 10086 lies inside the task
    /// regular span. Its position lines up with ACCOUNT_COOKIE_ACHIEVE_MONTH_FLAG (10131) and
    /// ACCOUNT_DAILY_TASK_MONTH_FLAG (10217), so a range test treats it as a regular task
    /// statistic.
    /// </summary>
    public static int ACCOUNT_COOKIE_MONTH_FLAG = 10086;
    public static int ACCOUNT_COOKIE_TASK_FINISH_DAILY_TASK_TIMES = 10087;
    public static int ACCOUNT_COOKIE_TASK_REGULAR_END = 10088;

    /// <summary>
    /// The task span ends at 10089, and the achieve span starts at the very next value, 10090,
    /// leaving no free number between them.
    /// </summary>
    public static int ACCOUNT_COOKIE_TASK_END = 10089;

    /// <summary>
    /// The achieve span mirrors the task span shifted by 45: START 10045+45 = 10090, FIGHT_START
    /// 10091, REGULAR_START 10118, END 10089+45 = 10134. The 25 fight statistics and 14 regular
    /// statistics appear in the same order, so an offset of 45 carries any task key inside the span
    /// to its achieve twin.
    /// </summary>
    public static int ACCOUNT_COOKIE_ACHIEVE_START = 10090;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_START = 10091;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_SCORE = 10092;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_TOOLS_RELIVE_TIMES = 10093;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_DIAMOND_RELIVE_TIMES = 10094;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_STRENGTH_RELIVE_TIMES = 10095;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_USE_TOOLS_LIST = 10096;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_REWARD_TOOLS = 10097;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_DISTANCE = 10098;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_DROP_TIMES = 10099;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_COLLISION_TIMES = 10100;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_DESTROY_TIMES = 10101;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_JUMP_TIMES = 10102;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_REWARD_GOLD = 10103;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_REWARD_DIAMOND = 10104;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_USE_SKILL_TIMES = 10105;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_BOSS_CARNIVAL_TIMES = 10106;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_PLUNGE_TIMES = 10107;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_KILL_BOSS_TIMES = 10108;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_CARNIVAL_TIMES = 10109;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_COMBO_TIMES = 10110;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_DROP_JUMP_TIMES = 10111;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_DROP_DESTORY_TIMES = 10112;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_DOUBLE_JUMP_TIMES = 10113;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_KILL_MONSTER_DICT = 10114;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_HERO_USE_DICT = 10115;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_PET_USE_DICT = 10116;
    public static int ACCOUNT_COOKIE_ACHIEVE_FIGHT_END = 10117;

    /// <summary>
    /// ACCOUNT_COOKIE_ACHIEVE_FIGHT_END (10117) is directly followed by this start marker (10118),
    /// just as in the task span. The regular keys 10119..10132 pair with 10074..10087 one for one.
    /// </summary>
    public static int ACCOUNT_COOKIE_ACHIEVE_REGULAR_START = 10118;
    public static int ACCOUNT_COOKIE_ACHIEVE_GATE_GAME_TIMES = 10119;
    public static int ACCOUNT_COOKIE_ACHIEVE_ENDLESS_GAME_TIMES = 10120;
    public static int ACCOUNT_COOKIE_ACHIEVE_UPGRADE_HERO_TIMES = 10121;
    public static int ACCOUNT_COOKIE_ACHIEVE_UPGRADE_PET_TIMES = 10122;
    public static int ACCOUNT_COOKIE_ACHIEVE_COST_GOLD = 10123;
    public static int ACCOUNT_COOKIE_ACHIEVE_COST_DIAMOND = 10124;
    public static int ACCOUNT_COOKIE_ACHIEVE_BUY_MARKET_TOOLS = 10125;
    public static int ACCOUNT_COOKIE_ACHIEVE_FINISH_GATE_TIMES = 10126;
    public static int ACCOUNT_COOKIE_ACHIEVE_ARENA_TIMES = 10127;
    public static int ACCOUNT_COOKIE_ACHIEVE_INSTANCE_TIMES = 10128;
    public static int ACCOUNT_COOKIE_ACHIEVE_LOTTERY_TIMES = 10129;
    public static int ACCOUNT_COOKIE_ACHIEVE_MONTH_CARD_LOGIN_TIMES = 10130;
    public static int ACCOUNT_COOKIE_ACHIEVE_MONTH_FLAG = 10131;
    public static int ACCOUNT_COOKIE_ACHIEVE_FINISH_DAILY_TASK_TIMES = 10132;
    public static int ACCOUNT_COOKIE_ACHIEVE_REGULAR_END = 10133;

    /// <summary>
    /// After ACCOUNT_COOKIE_ACHIEVE_END (10134), the keys for sound, music, gifts, mail, arena and
    /// the rest are still below ACCOUNT_COOKIE_END. They count as cookie keys but belong to neither
    /// the task span nor the achieve span.
    /// </summary>
    public static int ACCOUNT_COOKIE_ACHIEVE_END = 10134;

    /// <summary>
    /// The account-level settings keys here (sound 10135, music 10136, fluency 10137, show button
    /// 10138, right jump 10139) follow a different order from the fight-level FIGHT_FLUENCY_STATE
    /// through FIGHT_SHOW_BUTTON block (10329..10334). No single offset converts between the two
    /// sets.
    /// </summary>
    public static int ACCOUNT_COOKIE_SOUND_STATE = 10135;
    public static int ACCOUNT_COOKIE_MUSIC_STATE = 10136;
    public static int ACCOUNT_COOKIE_FLUENCY_STATE = 10137;
    public static int ACCOUNT_COOKIE_SHOW_BUTTON_STATE = 10138;
    public static int ACCOUNT_COOKIE_RIGHT_JUMP_STATE = 10139;
    public static int ACCOUNT_COOKIE_BUY_RELIVE_GIFT_FLAG = 10140;
    public static int ACCOUNT_COOKIE_BUY_TASTE_GIFT_FLAG = 10141;
    public static int ACCOUNT_COOKIE_FIGHT_POWER_FLAG = 10142;

    public static int ACCOUNT_COOKIE_MAIL_LIST = 10143;
    public static int ACCOUNT_COOKIE_BEST_ENDLESS_SCORE = 10144;
    public static int ACCOUNT_COOKIE_LAST_RESET_DAILY_TIME = 10145;
    public static int ACCOUNT_COOKIE_LAST_GUIDE_INDEX = 10146;
    public static int ACCOUNT_COOKIE_MONTH_CARD_COUNT = 10147;
    public static int ACCOUNT_COOKIE_ARENA_POINT = 10148;
    public static int ACCOUNT_COOKIE_ARENA_RANKING = 10149;
    public static int ACCOUNT_COOKIE_ARENA_COMPETITION_ORDER_LIST = 10150;
    /// <summary>
    /// ACCOUNT_COOKIE_ACHIEVE_LEVEL (10151) and ACCOUNT_COOKIE_ACHIEVE_POINT (10152) lie outside
    /// the achieve span 10090..10134, so a range test does not count them as achieve statistics.
    /// They are also distinct from ACHIEVE_LEVEL (10718) and ACHIEVE_POINT (10716) further down.
    /// </summary>
    public static int ACCOUNT_COOKIE_ACHIEVE_LEVEL = 10151;
    public static int ACCOUNT_COOKIE_ACHIEVE_POINT = 10152;
    /// <summary>
    /// Four power-flag keys carry different values: ACCOUNT_COOKIE_FIGHT_POWER_FLAG 10142,
    /// ACCOUNT_COOKIE_POWER_FLAG 10153, FIGHT_POWER_FLAG 10346 and POWER_FLAG 10726. They are
    /// separate keys, and none aliases another.
    /// </summary>
    public static int ACCOUNT_COOKIE_POWER_FLAG = 10153;
    public static int ACCOUNT_COOKIE_OFFLINE_RECHARGE = 10154;

    //
    //后台数据
    //
    public static int ACCOUNT_COOKIE_SERAIL_DICT = 10155;
    public static int ACCOUNT_COOKIE_FINISH_SERAIL_DICT = 10156;
    public static int ACCOUNT_COOKIE_LOG = 10157;
    public static int ACCOUNT_COOKIE_LOG_SERIAL_NUMBER = 10158;

    public static int ACCOUNT_COOKIE_SEND_HERO_REWARD_DICT = 10159;

    public static int ACCOUNT_COOKIE_LAST_ARENA_REFRESH_TIME = 10160;
    public static int ACCOUNT_COOKIE_ARENA_PLAY_STATE = 10161;

    /// <summary>
    /// The DIAMON_LOTTERY keys (10162 to 10165) are distinct from
    /// ACCOUNT_COOKIE_LOTTERY_POINTS_DICT (10035) and ACCOUNT_COOKIE_LOTTERY_ROUND_DICT (10036).
    /// They do not share positions with those keys, so no offset links the two lottery groups.
    /// </summary>
    public static int ACCOUNT_COOKIE_DIAMON_LOTTERY_POINTS_DICT = 10162;
    public static int ACCOUNT_COOKIE_DIAMON_LOTTERY_ROUND_DICT = 10163;
    public static int ACCOUNT_COOKIE_DIAMON_LOTTERY_START_TIME = 10164;
    public static int ACCOUNT_COOKIE_DIAMON_LOTTERY_STATE = 10165;
    public static int ACCOUNT_COOKIE_GIFT_EXCHANGE_START_TIME = 10166;
    public static int ACCOUNT_COOKIE_GIFT_EXCHANGE_STATE = 10167;
    public static int ACCOUNT_COOKIE_LOTTERY_ACTIVITY_TERM=10168;

    public static int ACCOUNT_COOKIE_GIFT_EXCHANGE_TICKET = 10169;
    public static int ACCOUNT_COOKIE_CURRENT_EXCHANGE_CODE = 10170;
    public static int ACCOUNT_COOKIE_HIST_EXCHANGE_CODE_DICT = 10171;
    public static int ACCOUNT_COOKIE_REMAIN_EXCHANGE_CODE = 10172;

    /// <summary>
    /// ACCOUNT_COOKIE_END (10173) and ACCOUNT_DAILY_START (10174) are adjacent. A new cookie key
    /// placed before this marker pushes the end marker and every later key up by one.
    /// </summary>
    public static int ACCOUNT_COOKIE_END = 10173;


    //
    //Account Daily
    //
    public static int ACCOUNT_DAILY_START = 10174;

    /// <summary>
    /// ACCOUNT_DAILY_ACCEPT_LOGIN_REWARD_FLAG (10175) sits between ACCOUNT_DAILY_START and
    /// ACCOUNT_DAILY_TASK_START. It lies inside the daily span but outside the daily task span.
    /// </summary>
    public static int ACCOUNT_DAILY_ACCEPT_LOGIN_REWARD_FLAG = 10175;

    public static int ACCOUNT_DAILY_TASK_START = 10176;
    /// <summary>
    /// The daily fight statistics pair with the cookie task ones at +131. For example,
    /// ACCOUNT_DAILY_TASK_FIGHT_KILL_MONSTER_DICT 10200 =
    /// ACCOUNT_COOKIE_TASK_FIGHT_KILL_MONSTER_DICT 10069 + 131, and it is also the achieve twin
    /// 10114 + 86.
    /// </summary>
    public static int ACCOUNT_DAILY_TASK_FIGHT_START = 10177;
    public static int ACCOUNT_DAILY_TASK_FIGHT_SCORE = 10178;
    public static int ACCOUNT_DAILY_TASK_FIGHT_TOOLS_RELIVE_TIMES = 10179;
    public static int ACCOUNT_DAILY_TASK_FIGHT_DIAMOND_RELIVE_TIMES = 10180;
    public static int ACCOUNT_DAILY_TASK_FIGHT_STRENGTH_RELIVE_TIMES = 10181;
    public static int ACCOUNT_DAILY_TASK_FIGHT_USE_TOOLS_LIST = 10182;
    public static int ACCOUNT_DAILY_TASK_FIGHT_REWARD_TOOLS = 10183;
    public static int ACCOUNT_DAILY_TASK_FIGHT_DISTANCE = 10184;
    public static int ACCOUNT_DAILY_TASK_FIGHT_DROP_TIMES = 10185;
    public static int ACCOUNT_DAILY_TASK_FIGHT_COLLISION_TIMES = 10186;
    public static int ACCOUNT_DAILY_TASK_FIGHT_DESTROY_TIMES = 10187;
    public static int ACCOUNT_DAILY_TASK_FIGHT_JUMP_TIMES = 10188;
    public static int ACCOUNT_DAILY_TASK_FIGHT_REWARD_GOLD = 10189;
    public static int ACCOUNT_DAILY_TASK_FIGHT_REWARD_DIAMOND = 10190;
    public static int ACCOUNT_DAILY_TASK_FIGHT_USE_SKILL_TIMES = 10191;
    public static int ACCOUNT_DAILY_TASK_FIGHT_BOSS_CARNIVAL_TIMES = 10192;
    public static int ACCOUNT_DAILY_TASK_FIGHT_PLUNGE_TIMES = 10193;
    public static int ACCOUNT_DAILY_TASK_FIGHT_KILL_BOSS_TIMES = 10194;
    public static int ACCOUNT_DAILY_TASK_FIGHT_CARNIVAL_TIMES = 10195;
    public static int ACCOUNT_DAILY_TASK_FIGHT_COMBO_TIMES = 10196;
    public static int ACCOUNT_DAILY_TASK_FIGHT_DROP_JUMP_TIMES = 10197;
    public static int ACCOUNT_DAILY_TASK_FIGHT_DROP_DESTORY_TIMES = 10198;
    public static int ACCOUNT_DAILY_TASK_FIGHT_DOUBLE_JUMP_TIMES = 10199;
    public static int ACCOUNT_DAILY_TASK_FIGHT_KILL_MONSTER_DICT = 10200;
    public static int ACCOUNT_DAILY_TASK_FIGHT_HERO_USE_DICT = 10201;
    public static int ACCOUNT_DAILY_TASK_FIGHT_PET_USE_DICT = 10202;
    public static int ACCOUNT_DAILY_TASK_FIGHT_END = 10203;

    public static int ACCOUNT_DAILY_TASK_REGULAR_START = 10204;
    public static int ACCOUNT_DAILY_TASK_GATE_GAME_TIMES = 10205;
    public static int ACCOUNT_DAILY_TASK_ENDLESS_GAME_TIMES = 10206;
    public static int ACCOUNT_DAILY_TASK_UPGRADE_HERO_TIMES = 10207;
    public static int ACCOUNT_DAILY_TASK_UPGRADE_PET_TIMES = 10208;
    public static int ACCOUNT_DAILY_TASK_COST_GOLD = 10209;
    public static int ACCOUNT_DAILY_TASK_COST_DIAMOND = 10210;
    public static int ACCOUNT_DAILY_TASK_BUY_MARKET_TOOLS = 10211;
    public static int ACCOUNT_DAILY_TASK_FINISH_GATE_TIMES = 10212;
    public static int ACCOUNT_DAILY_TASK_ARENA_TIMES = 10213;
    public static int ACCOUNT_DAILY_TASK_INSTANCE_TIMES = 10214;
    public static int ACCOUNT_DAILY_TASK_LOTTERY_TIMES = 10215;
    public static int ACCOUNT_DAILY_TASK_MONTH_CARD_LOGIN_TIMES = 10216;
    public static int ACCOUNT_DAILY_TASK_MONTH_FLAG = 10217;
    public static int ACCOUNT_DAILY_TASK_FINISH_DAILY_TASK_TIMES = 10218;
    public static int ACCOUNT_DAILY_TASK_REGULAR_END = 10219;

    public static int ACCOUNT_DAILY_TASK_END = 10220;

    /// <summary>
    /// Everything from here to ACCOUNT_DAILY_END (10230) is in the daily span but after
    /// ACCOUNT_DAILY_TASK_END (10220), so none of these keys passes a daily-task range test.
    /// </summary>
    public static int ACCOUNT_DAILY_RECHARGE = 10221;

    public static int ACCOUNT_DAILY_SINGLE_ACTIVITY_RECHARGE_DICT = 10222;

    /// <summary>
    /// ACCOUNT_DAILY_TASK_DICT (10223) lies past ACCOUNT_DAILY_TASK_END (10220). Like
    /// ACCOUNT_COOKIE_TASK_DICT in the cookie span, it sits outside the task span whose name it
    /// shares.
    /// </summary>
    public static int ACCOUNT_DAILY_TASK_DICT = 10223;

    public static int ACCOUNT_DAILY_LOGIN_FLAG = 10224;
    public static int ACCOUNT_DAILY_LOTTERY_FREE_TIMES = 10225;

    public static int ACCOUNT_DAILY_TASK_REFRESH_FLAG = 10226;
    public static int ACCOUNT_DAILY_ARENA_RANKING_REWARD_FLAG = 10227;
    public static int ACCOUNT_DAILY_CHANGE_MONTH_FLAG = 10228;

    public static int ACCOUNT_DAILY_LIMITACTY_LIMIBUYDICT = 10229;
    /// <summary>
    /// ACCOUNT_DAILY_END (10230) closes a daily span whose interior covers 10175 through 10229, 55
    /// values in all.
    /// </summary>
    public static int ACCOUNT_DAILY_END = 10230;

    //
    //Account Month
    //
    public static int ACCOUNT_MONTH_START = 10231;

    public static int ACCOUNT_MONTH_END = 10232;

    //
    //Account Session
    //
    public static int ACCOUNT_SESSION_START = 10233;

    public static int ACCOUNT_SESSION_CUMULATE_ACTIVITY_STATE = 10234;
    public static int ACCOUNT_SESSION_DAILY_ACTIVITY_STATE = 10235;
    public static int ACCOUNT_SESSION_LOTTERY_ACTIVITY_STATE = 10236;
    public static int ACCOUNT_SESSION_LOAD_SERVER_FINISH = 10237;
    public static int ACCOUNT_SESSION_TRY_CONNECT_TIMES = 10238;
    public static int ACCOUNT_SESSION_REFULLUP_HERO_INDEX = 10239;
    public static int ACCOUNT_SESSION_MONTH_CARD_STATE = 10240;
    public static int ACCOUNT_SESSION_ARENA_POPUP_GIFT_TIMES = 10241;
    public static int ACCOUNT_SESSION_LAST_FIGHT_INDEX = 10242;
    /// <summary>
    /// The three check keys here (10243 to 10245) are session keys. They are distinct from
    /// HERO_SESSION_CHECK (10411) under the Hero heading.
    /// </summary>
    public static int ACCOUNT_SESSION_COOKIE_CHECK = 10243;
    public static int ACCOUNT_SESSION_DAILY_CHECK = 10244;
    public static int ACCOUNT_SESSION_OBJECT_CHECK = 10245;

    public static int ACCOUNT_SESSION_RECENT_GET_PET_INDEX = 10246;

    public static int ACCOUNT_SESSION_REBUY_INDEX = 10247;
    public static int ACCOUNT_SESSION_PRE_ACHIEVE_POINT = 10248;
    public static int ACCOUNT_SESSION_PRE_CONNECT_LAYOUT = 10249;

    //后台数据
    public static int ACCOUNT_SESSION_LOG_SOURCE = 10250;
    public static int ACCOUNT_SESSION_LOG_CMD = 10251;
    public static int ACCOUNT_SESSION_LOG_CMD_LIST = 10252;

    //GM
    public static int ACCOUNT_SESSION_IS_GM = 10253;
    public static int ACCOUNT_SESSION_SRC_HERO_STRENGHT_DICT = 10254;
    public static int ACCOUNT_SESSION_MATCH_TIME_FLAG = 10255;
    public static int ACCOUNT_SESSION_LAST_FIGHT_MODE = 10256;
    public static int ACCOUNT_SESSION_COUPON_DICT = 10257;
    public static int ACCOUNT_SESSION_LIMITACTIVITY_DIAMOND_FLAG = 10258;
    public static int ACCOUNT_SESSION_ACTIVITY_OVERFLOW_BUY_GOODS_ID = 10259;

    public static int ACCOUNT_SESSION_END = 10260;

    /// <summary>
    /// The three ACCOUNT_FIGHT_*_MODEL keys (10261 to 10263) come after ACCOUNT_SESSION_END, so
    /// they lie outside every account START..END span even though their names start with ACCOUNT.
    /// </summary>
    public static int ACCOUNT_FIGHT_ENDLESS_MODEL = 10261;
    public static int ACCOUNT_FIGHT_ARENA_MODEL = 10262;
    public static int ACCOUNT_FIGHT_SOUTH_SEA_MODEL = 10263;

    // 
    //Activity
    //
    public static int ACTIVITY_INDEX = 10264;
    public static int ACTIVITY_START_TIME = 10265;
    public static int ACTIVITY_END_TIME = 10266;
    public static int ACTIVITY_DOWRY_REWARD = 10267;

    public static int PRE_MARKET_ID = 10268;

    public static int TASK_CARD_REWARD = 10269;

    /// <summary>
    /// LOTTERY_DATA_LIST, LOTTERY_COST_COUNT and LOTTERY_COST_STYLE (10270 to 10272) sit under the
    /// Activity heading. They are separate from LOTTERY_COST (10440) and the other keys under the
    /// Lottery heading.
    /// </summary>
    public static int LOTTERY_DATA_LIST = 10270;
    public static int LOTTERY_COST_COUNT = 10271;
    public static int LOTTERY_COST_STYLE = 10272;
    public static int DOUBLE_REWARD = 10273;

    public static int TIME_DESCRIBE = 10274;
    public static int MONTH_CARD_DAY_COUNT = 10275;

   
    //
    //Attr
    //
    public static int ATTR_KEY = 10276;
    public static int ATTR_VALUE = 10277;

    //
    //Command
    //
    public static int CMD_CODE = 10278;
    public static int CMD_CONTENT = 10279;

    //
    //Fight
    //
    public static int FIGHT_INDEX = 10280;
    public static int IS_WINNER = 10281;
    public static int FIGHT_MAP_INDEX = 10282;
    public static int FIGHT_GATE_INDEX = 10283;
    public static int FIGHT_INSTANCE_INDEX = 10284;
    /// <summary>
    /// FIGHT_TASK_START (10285) through FIGHT_TASK_END (10311) holds the same 25 statistics, in the
    /// same order, as the cookie task fight span, offset by +239. For example,
    /// ACCOUNT_COOKIE_TASK_FIGHT_DISTANCE 10053 + 239 = FIGHT_DISTANCE 10292. Some names end
    /// differently (FIGHT_KILL_BOSS, FIGHT_KILL_MONSTER_LIST, FIGHT_HERO_USE), but their positions
    /// still match.
    /// </summary>
    public static int FIGHT_TASK_START = 10285;
    public static int FIGHT_SCORE = 10286;
    public static int FIGHT_TOOLS_RELIVE_TIMES = 10287;
    public static int FIGHT_DIAMOND_RELIVE_TIMES = 10288;
    public static int FIGHT_STRENGTH_RELIVE_TIMES = 10289;
    public static int FIGHT_USE_TOOLS_LIST = 10290;
    public static int FIGHT_REWARD_TOOLS = 10291;
    public static int FIGHT_DISTANCE = 10292;
    public static int FIGHT_DROP_TIMES = 10293;
    public static int FIGHT_COLLISION_TIMES = 10294;
    public static int FIGHT_DESTROY_TIMES = 10295;
    public static int FIGHT_JUMP_TIMES = 10296;
    public static int FIGHT_REWARD_GOLD = 10297;
    public static int FIGHT_REWARD_DIAMOND = 10298;
    public static int FIGHT_USE_SKILL_TIMES = 10299;
    public static int FIGHT_BOSS_CARNIVAL_TIMES = 10300;
    public static int FIGHT_PLUNGE_TIMES = 10301;
    public static int FIGHT_KILL_BOSS = 10302;
    public static int FIGHT_CARNIVAL_TIMES = 10303;
    public static int FIGHT_COMBO_TIMES = 10304;
    public static int FIGHT_DROP_JUMP_TIMES = 10305;
    public static int FIGHT_DROP_DESTORY_TIMES = 10306;
    public static int FIGHT_DOUBLE_JUMP_TIMES = 10307;
    public static int FIGHT_KILL_MONSTER_LIST = 10308;
    public static int FIGHT_HERO_USE = 10309;
    public static int FIGHT_PET_USE = 10310;
    public static int FIGHT_TASK_END = 10311;
    /// <summary>
    /// FIGHT_DISTANCE_LIST (10312) and the keys after it lie past FIGHT_TASK_END, so they fall
    /// outside the fight statistics span and have no twin in the account blocks.
    /// </summary>
    public static int FIGHT_DISTANCE_LIST = 10312;
    public static int FIGHT_DISTANCE_REWARD_DATA = 10313;
    public static int FIGHT_IS_DISTANCE_REWARD = 10314;
    public static int FIGHT_HURT_TIMES = 10315;
    public static int FIGHT_SHIELD_COUNT = 10316;
    public static int FIGHT_SPURT_TIME = 10317;
    public static int FIGHT_TOOLS_FOLD_TIME = 10318;
    public static int FIGHT_GOLD_FOLD_PERCENT = 10319;
    public static int FIGHT_GLOVES_COUNT = 10320;
    public static int FIGHT_GLOVES_USE_UPPER = 10321;
    public static int FIGHT_GLOVES_USE_COUNT = 10322;
    public static int FIGHT_USE_RELIVE_GIFT_FLAG = 10323;
    public static int FIGHT_BUY_RELIVE_GIFT_FLAG = 10324;
    public static int FIGHT_DROP_JUMP_STATE = 10325;
    public static int FIGHT_MODE = 10326;
    public static int FIGHT_RELIVE_DIAMOND = 10327;
    public static int FIGHT_RELIVE_STRENGTH = 10328;
    /// <summary>
    /// The fight-level settings keys run fluency, music, music effect, right jump, data, show
    /// button (10329 to 10334). This order differs from the account cookie settings at 10135 to
    /// 10139, so the two sets cannot be matched by offset.
    /// </summary>
    public static int FIGHT_FLUENCY_STATE = 10329;
    public static int FIGHT_MUSIC_STATE = 10330;
    public static int FIGHT_MUSIC_EFFECT_STATE = 10331;
    public static int FIGHT_RIGHT_JUMP_STATE = 10332;
    public static int FIGHT_DATA = 10333;
    public static int FIGHT_SHOW_BUTTON = 10334;
    public static int FIGHT_TIME = 10335;
    public static int FIGHT_CARNIVAL_UPPER = 10336;
    public static int FIGHT_KILL_BOSS_LIST = 10337;
    public static int FIGHT_CARNIVAL_PERCENT = 10338;
    public static int FIGHT_CARNIVAL_PERCENT_CUMULATION = 10339;
    public static int FIGHT_REWARD_ARENA_POINT = 10340;
    public static int FIGHT_BOSS_PERCENT = 10341;
    public static int FIGHT_FREE_RELIVE_FLAG = 10342;
    public static int INCREASE_FIGHT_ATTR = 10343;
    public static int INCREASE_FIGHT_PERCENT_ATTR = 10344;
    public static int INCREASE_CARNIVAL_ATTR = 10345;
    public static int FIGHT_POWER_FLAG = 10346;
    public static int FIGHT_LOSS_INFO = 10347;
    public static int IS_FIRST_PASS = 10348;
    /// <summary>
    /// START_FIGHT_POST_ACTION (10349) and END_FIGHT_POST_ACTION (10355) bracket exactly five
    /// action keys, 10350 through 10354.
    /// </summary>
    public static int START_FIGHT_POST_ACTION = 10349;
    public static int FIGHT_POST_POWER_ACTION = 10350;
    public static int FIGHT_POST_HERO_GIFT_ACTION = 10351;
    public static int FIGHT_POST_PET_GIFT_ACTION = 10352;
    public static int FIGHT_POST_NORMAL_GIFT_ACTION = 10353;
    public static int FIGHT_POST_FIGHT_POWER_ACTION = 10354;
    public static int END_FIGHT_POST_ACTION = 10355;
    /// <summary>
    /// WIN_ACTION (10356) and LOSS_ACTION (10357) come after END_FIGHT_POST_ACTION, so a range test
    /// on the post-action span does not include them.
    /// </summary>
    public static int WIN_ACTION = 10356;
    public static int LOSS_ACTION = 10357;

    //
    //Gate
    //
    public static int GATE_INDEX = 10358;
    public static int GATE_NAME = 10359;
    /// <summary>
    /// The first-purpose group (10360 to 10365) and the second-purpose group (10366 to 10371) list
    /// the same six keys in the same order, so each second key equals its first twin plus 6. For
    /// example, GATE_FIRST_PURPOSE_COMPARE 10364 + 6 = GATE_SECOND_PURPOSE_COMPARE 10370.
    /// </summary>
    public static int GATE_FIRST_PURPOSE = 10360;
    public static int GATE_FIRST_PURPOSE_KEY = 10361;
    public static int GATE_FIRST_PURPOSE_VALUE = 10362;
    public static int GATE_FIRST_PURPOSE_VALUE_EX = 10363;
    public static int GATE_FIRST_PURPOSE_COMPARE = 10364;
    public static int GATE_FIRST_PURPOSE_SHOW_FLAG = 10365;
    public static int GATE_SECOND_PURPOSE = 10366;
    public static int GATE_SECOND_PURPOSE_KEY = 10367;
    public static int GATE_SECOND_PURPOSE_VALUE = 10368;
    public static int GATE_SECOND_PURPOSE_VALUE_EX = 10369;
    public static int GATE_SECOND_PURPOSE_COMPARE = 10370;
    public static int GATE_SECOND_PURPOSE_SHOW_FLAG = 10371;
    public static int GATE_ICON = 10372;
    public static int GATE_ENTRY = 10373;
    public static int GATE_COST = 10374;
    public static int GATE_COST_KEY = 10375;

    public static int GATE_MAP = 10376;
    public static int GATE_CONDITION = 10377;
    public static int FIRST_GATE_REWARD = 10378;
    public static int GATE_REWARD = 10379;
    public static int GATE_DEFINE = 10380;
    public static int GATE_X = 10381;
    public static int GATE_Y = 10382;
    public static int NEXT_GATE_INDEX = 10383;
    public static int GATE_FAIL_TIP = 10384;
    public static int GATE_FREE_RELIVE_FLAG = 10385;
    public static int GATE_BEZIER_X = 10386;
    public static int GATE_BEZIER_Y = 10387;
    public static int GATE_HANGDROP_SPRITE = 10388;
    public static int GATE_HANGDROP_X = 10389;
    public static int GATE_HANGDROP_Y = 10390;
    public static int GATE_HERO_INDEX = 10391;
    public static int GATE_HERO_SKILL_LEVEL = 10392;
    public static int GATE_WIN_ACTION_TABLE = 10393;

    //
    //Hero
    //
    public static int HERO_RULER = 10394;
    public static int HERO_DEFINE = 10395;
    public static int HERO_INDEX = 10396;
    public static int HERO_LEVEL = 10397;
    public static int HERO_SORT_INDEX = 10398;
    public static int HERO_BIG_ICON = 10399;
    public static int HERO_SMALL_ICON = 10400;
    public static int HERO_SIN_FILE = 10401;
    public static int HERO_NAME = 10402;
    public static int HERO_INTRODUCE = 10403;
    public static int HERO_SKILL_INDEX = 10404;
    public static int HERO_HP = 10405;
    public static int HERO_STRENGTH = 10406;
    public static int HERO_REC_PET_INDEX = 10407;
    public static int HERO_DISTANCE = 10408;
    public static int HERO_COLOR_SKILL = 10409;
    public static int HERO_SESSION = 10410;
    public static int HERO_SESSION_CHECK = 10411;
    public static int HERO_FREE_GAIN_CONDITION = 10412;

    //
    //Item
    //
    public static int ITEM_RULER = 10413;
    public static int ITEM_DEFINE = 10414;
    public static int ITEM_INDEX = 10415;
    public static int ITEM_NAME = 10416;
    public static int ITEM_INTRODUCE = 10417;
    public static int ITEM_DIAMOND_PRICE = 10418;
    public static int ITEM_GOLD_PRICE = 10419;
    public static int ITEM_MAX_OVERLYING = 10420;
    public static int ITEM_OVERLYING_COUNT = 10421;
    public static int ITEM_SMALL_ICON = 10422;
    public static int ITEM_BIG_ICON = 10423;
    public static int HERO_HANDLER = 10424;
    public static int ACCOUNT_HANDLER = 10425;
    public static int TARGET_ITEM_HANDLER = 10426;
    public static int ITEM_SORT_INDEX = 10427;
    public static int ITEM_REWARD_ACTION = 10428;
    public static int ITEM_ACTION = 10429;

    /// <summary>
    /// RANDOM_ITEM_ACTION (10430) and ITEM_ACTION (10429) lie outside the reward action span
    /// 10488..10501. A range test on that span does not treat them as reward actions.
    /// </summary>
    public static int RANDOM_ITEM_ACTION = 10430;
    public static int ITEM_WEIGHT_LIST = 10431;
    public static int ITEM_COUNT = 10432;
    public static int ITEM_FIGHT_SCORE = 10433;
    public static int ITEM_FIGHT_GOLD = 10434;
    public static int ITEM_FIGHT_DIAMOND = 10435;
    public static int ITEM_HANDLER = 10436;
    public static int ITEM_TERM_ORDER = 10437;

    //
    //Lottery
    //
    public static int LOTTERY_INDEX = 10438;
    public static int LOTTERY_ENTRY = 10439;
    public static int LOTTERY_COST = 10440;
    public static int LOTTERY_CONDITION = 10441;
    public static int LOTTERY_EXCHANGE = 10442;
    public static int EXCHANGE_GROUP = 10443;
    public static int LOTTERY_WEIGHT = 10444;
    public static int LOTTERY_INCREASE_WEIGHT = 10445;
    public static int LOTTERY_INCREASE_INTERVAL = 10446;

    //
    //Marcos
    //
    public static int DECREASE_ACCOUNT_ATTR = 10447;
    public static int MARCOS_DEFINE = 10448;
    public static int MARCOS_NAME = 10449;
    public static int MARCOS_VALUE = 10450;
    public static int MARCOS_ALIAS = 10451;

    public static int MODULE_DEFINE = 10452;
    public static int TARGET_ACCOUNT_ID = 10453;
    public static int HOTWEEN_CALL_LAYOUT_OBJECT_NAME = 10454;
    
    //
    //Pet
    //
    public static int PET_DEFINE = 10455;
    public static int PET_RULER = 10456;
    public static int PET_INDEX = 10457;
    public static int PET_LEVEL = 10458;
    public static int PET_SORT_INDEX = 10459;
    public static int PET_SIN_FILE = 10460;
    public static int PET_SMALL_ICON = 10461;
    public static int PET_BIG_ICON = 10462;
    public static int PET_STYLE = 10463;
    public static int PET_SKILL_ENTRY = 10464;
    public static int PET_NAME = 10465;
    public static int PET_QUALITY = 10466;
    public static int PET_SKILL_INDEX = 10467;
    public static int PET_INTRODUCE = 10468;
    /// <summary>
    /// The five PET_STYLE values (10469 to 10473) and three PET_QUALITY values (10474 to 10476) are
    /// consecutive integers, not powers of two. They cannot be combined as bit flags, and
    /// PET_STYLE_ALL is a separate value of its own (10473), not the union of the other four.
    /// </summary>
    public static int PET_STYLE_XIAOFU = 10469;
    public static int PET_STYLE_DAXIONG = 10470;
    public static int PET_STYLE_PANGHU = 10471;
    public static int PET_STYLE_JINGXIANG = 10472;
    public static int PET_STYLE_ALL = 10473;
    public static int PET_QUALITY_A = 10474;
    public static int PET_QUALITY_B = 10475;
    public static int PET_QUALITY_C = 10476;

    
    //
    //Quality
    //
    public static int QUALITY_DEFINE = 10477;
    public static int QUALITY_LEVEL = 10478;
    public static int QUALITY_INDEX = 10479;
    public static int QUALITY_BG_IMAGE = 10480;
    public static int QUALITY_FG_IMAGE = 10481;
    public static int QUALITY_DATA = 10482;

    //
    //Reward
    //
    public static int REWARD_DEFINE = 10483;
    public static int REWARD_INDEX = 10484;  
    /// <summary>
    /// REWRAD_DESCRIBE (10485) and REWARD_DESCRIBE (10507) are two separate keys with different
    /// numbers, so the two spellings are not interchangeable.
    /// </summary>
    public static int REWRAD_DESCRIBE = 10485;  
    public static int REWARD_ACTION = 10486;  
    public static int REWARD_DATA = 10487;
    /// <summary>
    /// REWARD_ACTION_START (10488) and REWARD_ACTION_END (10501) bracket twelve action keys, 10489
    /// through 10500, from ACCOUNT_RANDOM_REWARD to LOTTERY_REWARD. REWARD_ACTION itself (10486)
    /// sits before the start marker.
    /// </summary>
    public static int REWARD_ACTION_START = 10488;
    public static int ACCOUNT_RANDOM_REWARD = 10489;
    public static int INCREASE_ACCOUNT_ATTR_REWARD = 10490;
    public static int ACCOUNT_HERO_ATTR_REWARD = 10491;
    public static int REWARD_HERO_ACTION = 10492;
    public static int REWARD_ITEM_ACTION = 10493;
    public static int REWARD_PET_ACTION = 10494;
    public static int ACCOUNT_NONE_REWARD = 10495;
    public static int INCREASE_ACCOUNT_FORMULA_ATTR_REWARD = 10496;
    public static int SET_ACCOUNT_ATTR_REWARD = 10497;
    public static int DECREASE_ACCOUNT_ATTR_REWARD = 10498;
    public static int USE_OTHER_REWARD = 10499;
    public static int LOTTERY_REWARD = 10500;
    public static int REWARD_ACTION_END = 10501;
    /// <summary>
    /// ITEM_DATA_LIST and the keys after it (10502 to 10509) follow REWARD_ACTION_END, so they fall
    /// outside the action span.
    /// </summary>
    public static int ITEM_DATA_LIST = 10502;
    public static int HERO_ENTRY_LIST = 10503;
    public static int PET_DATA_LIST = 10504;
    public static int REWARD_PRICE = 10505;
    public static int REWARD_TITLE = 10506;
    public static int REWARD_DESCRIBE = 10507;
    public static int REWARD_WEIGHT_LIST = 10508;
    public static int REWARD_TOTAL_WEIGHT = 10509;

    //
    //Skill
    //
    public static int SKILL_DEFINE = 10510;
    public static int SKILL_INDEX = 10511;
    public static int SKILL_LEVEL = 10512;
    public static int SKILL_NAME = 10513;
    public static int SKILL_TIPS = 10514;
    public static int SKILL_TIPS_EX = 10515;
    public static int SKILL_TIPS_ANI = 10516;
    public static int SKILL_INTRODUCE = 10517;
    public static int SKILL_CD_TIME_DESCRIBE = 10518;
    public static int SKILL_CD_TIME_DESCRIBE_EX = 10519;
    public static int SKILL_LEVEL_INTRODUCE = 10520;
    public static int SKILL_LEVEL_INFO = 10521;
    public static int SKILL_HP = 10522;
    public static int SKILL_VALUE1 = 10523;
    public static int SKILL_VALUE2 = 10524;
    public static int SKILL_VALUE3 = 10525;
    public static int SKILL_UPGRADE_COST_DIAMOND = 10526;
    public static int SKILL_UPGRADE_COST_GOLD = 10527;
    public static int SKILL_STRENGTH_UPPER = 10528;
    public static int SKILL_BOSS_CHALLENGE_VALUE = 10529;
    public static int SKILL_SPEED_VALUE = 10530;
    public static int SKILL_DROP_JUMP_FLAG = 10531;
    public static int SKILL_INFO_UNIT = 10532;
    public static int SKILL_POST_ACTION = 10533;
    public static int SKILL_JUMP_NUM = 10534;
    public static int SKILL_OUT_HURT = 10535;
    public static int SKILL_RELIVE_STRENGTH = 10536;
    public static int SKILL_SHOW_INDEX = 10537;
    public static int SKILL_SHOW_POSITION = 10538;
    /// <summary>
    /// SKILL_TIP_ANI (10539) and SKILL_TIPS_ANI (10516) are distinct keys with different values.
    /// </summary>
    public static int SKILL_TIP_ANI = 10539;

    //
    //Task
    //
    public static int TASK_DEFINE = 10540;
    public static int TASK_INDEX = 10541;
    public static int TASK_NAME = 10542;
    public static int TASK_SORT = 10543;
    public static int NEXT_TASK_INDEX = 10544;
    public static int TASK_RULER = 10545;
    public static int TASK_CHECKER = 10546;
    public static int TASK_REWARD = 10547;
    /// <summary>
    /// TASK_FIGHT_START (10548) through TASK_FIGHT_END (10562) holds 13 keys, a different set from
    /// the 25 in the account task blocks, so no fixed offset links them. For example,
    /// TASK_FIGHT_SCORE 10549 − 10047 = 502, but TASK_FIGHT_USE_TOOLS_LIST 10552 − 10051 = 501.
    /// </summary>
    public static int TASK_FIGHT_START = 10548;
    public static int TASK_FIGHT_SCORE = 10549;
    public static int TASK_FIGHT_TOOLS_RELIVE_TIMES = 10550;
    public static int TASK_FIGHT_DIAMOND_RELIVE_TIMES = 10551;
    public static int TASK_FIGHT_USE_TOOLS_LIST = 10552;
    public static int TASK_FIGHT_REWARD_TOOLS = 10553;
    public static int TASK_FIGHT_DISTANCE = 10554;
    public static int TASK_FIGHT_DROP_TIMES = 10555;
    public static int TASK_FIGHT_COLLISION_TIMES = 10556;
    public static int TASK_FIGHT_JUMP_TIMES = 10557;
    public static int TASK_FIGHT_REWARD_GOLD = 10558;
    public static int TASK_FIGHT_REWARD_SPECIAL_GOLD = 10559;
    public static int TASK_FIGHT_USE_SKILL_TIMES = 10560;
    public static int TASK_FIGHT_BOSS_CARNIVAL_TIMES = 10561;
    public static int TASK_FIGHT_END = 10562;
    /// <summary>
    /// TASK_REGULAR_START (10563) through TASK_REGULAR_END (10571) encloses seven keys starting
    /// with TASK_FOREVER_GAME_TIMES. Their order does not match the 14-key regular blocks in the
    /// account spans, so no offset links them either.
    /// </summary>
    public static int TASK_REGULAR_START = 10563;
    public static int TASK_FOREVER_GAME_TIMES = 10564;
    public static int TASK_UPGRADE_HERO_TIMES = 10565;
    public static int TASK_UPGRADE_PET_TIMES = 10566;
    public static int TASK_COST_GOLD = 10567;
    public static int TASK_COST_DIAMOND = 10568;
    public static int TASK_BUY_MARKET_TOOLS = 10569;
    public static int TASK_FINISH_GATE_TIMES = 10570;
    public static int TASK_REGULAR_END = 10571;

    /// <summary>
    /// TASK_STYLE, RANDOM_TASK_STYLE and REGULAR_TASK_STYLE take three consecutive values (10572 to
    /// 10574), right after TASK_REGULAR_END.
    /// </summary>
    public static int TASK_STYLE = 10572;
    public static int RANDOM_TASK_STYLE = 10573;
    public static int REGULAR_TASK_STYLE = 10574;

    //
    //Market
    //
    public static int MARKET_DEFINE = 10575;
    public static int MARKET_STYLE = 10576;
    public static int MARKET_ENTRY_LIST = 10577;
    public static int MARKET_ENTRY = 10578;
    public static int MARKET_HANDLER = 10579;
    public static int MARKET_COIN = 10580;
    public static int MARKET_PRICE = 10581;
    public static int MARKET_ICON = 10582;
    public static int MARKET_NAME = 10583;
    public static int GOODS_ID = 10584;

    //
    //Level
    //
    public static int LEVEL_DEFINE = 10585;
    public static int LEVEL_KEY = 10586;
    public static int LEVEL_INFO = 10587;

    //
    //Mail
    //
    public static int MAIL_TITLE = 10588;
    public static int MAIL_DESCRIBE = 10589;
    public static int MAIL_STYLE = 10590;

    //
    //LoginReward
    //
    public static int DAY_INDEX = 10591;
    public static int LOGIN_REWARD = 10592;

    //
    //System
    //
    public static int NOTICE_NAME = 10593;
    public static int NOTICE_VALUE = 10594;

    //
    //Guide
    //
    public static int GUIDE_INDEX = 10595;
    public static int NEXT_GUIDE_INDEX = 10596;
    public static int GUIDE_CONTENT = 10597;
    public static int GUIDE_POS_X = 10598;
    public static int GUIDE_POS_Y = 10599;
    public static int PRE_GUIDE_ACTION = 10600;
    public static int POST_GUIDE_ACTION = 10601;
    public static int GUIDE_STYLE = 10602;
    public static int LEFT_GUIDE_STYLE = 10603;
    public static int DOWN_GUIDE_STYLE = 10604;
    public static int SHOW_LAYOUT_ACTION = 10605;
    public static int CLICK_TARGET_ACTION = 10606;
    public static int GUIDE_CONTENT_X = 10607;
    public static int GUIDE_CONTENT_Y = 10608;
    public static int HIDE_LAYOUT_ACTION = 10609;
    public static int FIGHT_GUIDE_ACTION = 10610;
    public static int START_GAME_ACTION = 10611;
    public static int GUIDE_CLICK_ANYWHERE = 10612;
    public static int GUIDE_CONTENT_STYLE = 10613;
    public static int CLOSE_FIRST_GUIDE_ACTION = 10614;
    public static int GUIDE_DULA_FRAME = 10615;
    public static int GUIDE_CURSOR_W = 10616;
    public static int GUIDE_CURSOR_H = 10617;

    //
    //Loading
    //
    public static int LOADING_ACTIVITY_CONFIG_FLAG = 10618;
    public static int LOADING_ACTIVITY_TIME_FLAG = 10619;
    public static int LOADING_MARKET_CONFIG_FLAG = 10620;
    public static int LOADING_BILLBOARD_FLAG = 10621;
    public static int LOADING_GLOBALS_FLAG = 10622;
    public static int LOADING_LIMIT_ACTIVITY_CONFIG_FLAG = 10623;
    public static int LOADING_LIMIT_ACTIVITY_TIME_FLAG = 10624;
    public static int LOADING_INDEX = 10625;

   
    //
    //Passport
    //
    public static int PASSPORT_COOKIE = 10626;
    public static int PASSPORT_DAILY = 10627;
    public static int PASSPORT_ACCOUNT = 10628;
    public static int PLATFORM_NAME = 10629;

    /// <summary>
    /// PASSPORT_COOKIE_START (10630) and PASSPORT_COOKIE_END (10638) bracket seven keys, 10631
    /// through 10637.
    /// </summary>
    public static int PASSPORT_COOKIE_START = 10630;
    public static int PASSPORT_COOKIE_LAST_RESET_DAILY_TIME = 10631;
    public static int PASSPORT_COOKIE_MONTH_CARD_FLAG = 10632;
    public static int PASSPORT_COOKIE_COUPON_DICT = 10633;
    public static int PASSPORT_COOKIE_LOG_DICT = 10634;
    public static int PASSPORT_COOKIE_LOG_SERIAL_NUMBER_UPPER = 10635;
    public static int PASSPORT_COOKIE_LOTTERY_POINT_DICT = 10636;
    public static int PASSPORT_COOKIE_LOTTERY_ROUND_DICT = 10637;
    public static int PASSPORT_COOKIE_END = 10638;

    /// <summary>
    /// PASSPORT_DAILY_START (10639) and PASSPORT_DAILY_END (10640) are adjacent, so that span is
    /// empty. The passport session span (10641..10643) holds exactly one key, 10642.
    /// </summary>
    public static int PASSPORT_DAILY_START = 10639;

    public static int PASSPORT_DAILY_END = 10640;

    public static int PASSPORT_SESSION_START = 10641;
    public static int PASSPORT_SESSION_FREEZE_CHECK_TIME = 10642;
    public static int PASSPORT_SESSION_END = 10643;

    //
    //Overall
    //
    public static int OVERALL_LAST_REFRESH_TIME = 10644;
    public static int OVERALL_DATA = 10645;
    public static int OVERALL_DAILY = 10646;
    public static int OVERALL_COOKIE = 10647;
    public static int OVERALL_SESSION = 10648;

    //
    //Returning
    //
    public static int RETURNING_DATA = 10649;
    public static int RETURNING_INDEX = 10650;

    //
    //Instance
    //
    public static int INSTANCE_INDEX = 10651;
    public static int INSTANCE_NAME = 10652;
    public static int INSTANCE_X = 10653;
    public static int INSTANCE_Y = 10654;
    public static int INSTANCE_REWARD = 10655;
    public static int INSTANCE_ICON = 10656;
    public static int INSTANCE_COST = 10657;
    public static int INSTANCE_COST_ITEM = 10658;
    public static int INSTANCE_CHECKER1 = 10659;
    public static int INSTANCE_CHECKER2 = 10660;
    public static int INSTANCE_CHECKER3 = 10661;
    public static int INSTANCE_CHECKER4 = 10662;
    public static int INSTANCE_CHECKER5 = 10663;
    public static int INSTANCE_CHECKER_INDEX = 10664;

    //
    //Carnival
    //
    public static int CARNIVAL_INDEX = 10665;
    public static int CARNIVAL_WEIGHT_LIST = 10666;
    public static int CARNIVAL_CHECK_LIST = 10667;
    /// <summary>
    /// CARNIVAL_WEIGHTn equals CARNIVAL_WEIGHT_START + n for n from 1 to 12. For example,
    /// CARNIVAL_WEIGHT5 = 10668 + 5 = 10673. CARNIVAL_WEIGHT_END is START + 13 = 10681, so the
    /// span's interior is exactly the twelve weights.
    /// </summary>
    public static int CARNIVAL_WEIGHT_START = 10668;
    public static int CARNIVAL_WEIGHT1 = 10669;
    public static int CARNIVAL_WEIGHT2 = 10670;
    public static int CARNIVAL_WEIGHT3 = 10671;
    public static int CARNIVAL_WEIGHT4 = 10672;
    public static int CARNIVAL_WEIGHT5 = 10673;
    public static int CARNIVAL_WEIGHT6 = 10674;
    public static int CARNIVAL_WEIGHT7 = 10675;
    public static int CARNIVAL_WEIGHT8 = 10676;
    public static int CARNIVAL_WEIGHT9 = 10677;
    public static int CARNIVAL_WEIGHT10 = 10678;
    public static int CARNIVAL_WEIGHT11 = 10679;
    public static int CARNIVAL_WEIGHT12 = 10680;
    public static int CARNIVAL_WEIGHT_END = 10681;
    /// <summary>
    /// CARNIVAL_PERCENT (10682) and CARNIVAL_PERCENT_CUMULATION (10683) are distinct from
    /// FIGHT_CARNIVAL_PERCENT (10338) and FIGHT_CARNIVAL_PERCENT_CUMULATION (10339).
    /// </summary>
    public static int CARNIVAL_PERCENT = 10682;
    public static int CARNIVAL_PERCENT_CUMULATION = 10683;
    public static int CARNIVAL_TIMES = 10684;
    public static int CARNIVAL_BOSS_PERCENT = 10685;
    public static int CARNIVAL_TIME = 10686;
    public static int CARNIVAL_GROUP_INDEX = 10687;
    /// <summary>
    /// CHECK_HERO_LEVEL1 through CHECK_HERO_LEVEL10 run from 10688 to 10697, so CHECK_HERO_LEVELn
    /// equals 10687 + n, and 10687 is CARNIVAL_GROUP_INDEX. No END marker follows; CARNIVAL_LEVEL
    /// (10698) comes next.
    /// </summary>
    public static int CHECK_HERO_LEVEL1 = 10688;
    public static int CHECK_HERO_LEVEL2 = 10689;
    public static int CHECK_HERO_LEVEL3 = 10690;
    public static int CHECK_HERO_LEVEL4 = 10691;
    public static int CHECK_HERO_LEVEL5 = 10692;
    public static int CHECK_HERO_LEVEL6 = 10693;
    public static int CHECK_HERO_LEVEL7 = 10694;
    public static int CHECK_HERO_LEVEL8 = 10695;
    public static int CHECK_HERO_LEVEL9 = 10696;
    public static int CHECK_HERO_LEVEL10 = 10697;
    public static int CARNIVAL_LEVEL = 10698;
    public static int CARNIVAL_GROUP = 10699;

    //
    //Arena
    //
    public static int ARENA_RANKING = 10700;
    public static int ARENA_HERO_INDEX1 = 10701;
    public static int ARENA_HERO_INDEX2 = 10702;
    public static int ARENA_HERO_INDEX3 = 10703;
    public static int ARENA_HERO_INDEX4 = 10704;
    public static int ARENA_POINT = 10705;
    public static int ARENA_REWARD = 10706;
    /// <summary>
    /// ARENA_FIRST_REWARD_KEY and ARENA_FIRST_REWARD_VALUE (10707, 10708) come before
    /// ARENA_FIRST_REWARD (10709). All three are separate keys.
    /// </summary>
    public static int ARENA_FIRST_REWARD_KEY = 10707;
    public static int ARENA_FIRST_REWARD_VALUE = 10708;
    public static int ARENA_FIRST_REWARD = 10709;

    //
    //Achieve
    //
    public static int ACHIEVE_DEFINE = 10710;
    public static int ACHIEVE_INDEX = 10711;
    public static int ACHIEVE_NAME = 10712;
    public static int ACHIEVE_RULER = 10713;
    public static int ACHIEVE_CHECKER = 10714;
    public static int ACHIEVE_REWARD = 10715;
    public static int ACHIEVE_POINT = 10716;
    public static int ACHIEVE_INTRODUCE = 10717;
    public static int ACHIEVE_LEVEL = 10718;
    public static int PRE_ACHIEVE_INDEX = 10719;

    //
    //Buy
    //
    public static int BUY_INDEX = 10720;
    public static int BUY_CHECKER = 10721;
    public static int BUY_REWARD = 10722;
    public static int BUY_GIFT = 10723;
    public static int IS_SUCCESS = 10724;
    public static int SERVER_TIME = 10725;
    public static int POWER_FLAG = 10726;
    public static int POWER_LOCK_ICON = 10727;
    public static int POWER_UNLOCK_ICON = 10728;

    //
    //Layout
    //
    public static int LAYOUT_FILE = 10729;
    public static int LAYOUT_INDEX = 10730;
    public static int LAYOUT_STYLE = 10731;
    public static int LAYOUT_NAME = 10732;
    public static int WIDGET = 10733;
    public static int WIDGET_SKIN = 10734;
    public static int WIDGET_NAME = 10735;
    public static int WIDGET_STYLE = 10736;
    public static int PROPERTY = 10737;
    public static int PROPERTY_NAME = 10738;
    public static int PROPERTY_VALUE = 10739;
    public static int LAYOUT_SOUND = 10740;
    public static int WIDGET_ROTATION = 10741;
    public static int WIDGET_X = 10742;
    public static int WIDGET_Y = 10743;
    public static int WIDGET_WIDTH = 10744;
    public static int WIDGET_HEIGHT = 10745;
    public static int LAYOUT_ZOOM_FLAG = 10746;
    public static int LAYOUT_DISPLAY_TYPE = 10747;
    public static int LAYOUT_DISPLAY_WIDGET = 10748;
    public static int EXECUTE_TIME = 10749;
    public static int LAYOUT_HOTWEEN_INIT_SCALE = 10750;
    public static int LAYOUT_HOTWEEN_OFFSET_POSITION = 10751;
    public static int LAYOUT_DISPLAY_DELAY_TIME = 10752;

    //三档礼包
    public static int SMALL_GIFT_PATH = 10753;
    public static int BIG_GIFT_PATH = 10754;
    public static int GIFT_SHADER_PATH = 10755;

    //
    //Payment
    //
    public static int BUY_ID = 10756;
    public static int PRIORITY = 10757;
    public static int TRIGGER_GUIDE_WIDGET = 10758;
    public static int PLATFORM_ID = 10759;
    public static int ACTION_LOG = 10760;
    public static int LOG_DATE_TIME = 10761;
    public static int LOG_SOURCE = 10762;
    public static int COST_ATTR_KEY = 10763;
    public static int COST_ATTR_VALUE = 10764;
    public static int GOODS_PRICE = 10765;

    //
    //角色列表
    //
    public static int HERO_LEVEL_LIST = 10766;
    public static int HERO_PET_DICT = 10767;
    public static int PRE_LAYOUT_INDEX = 10768;
    public static int GOODS_NAME = 10769;
    public static int LOG_CMD = 10770;
    public static int HERO_INDEX_LIST = 10771;
    public static int LOG_STYLE_DICT = 10772;

    //Exchange
    public static int EXCHANGE_GOODS_INDEX = 10773;
    public static int EXCHANGE_GOODS_INTERDUCE = 10774;
    public static int EXCHANGE_GOODS_NAME = 10775;
    public static int EXCHANGE_GOODS_ICON = 10776;

    //exchangeAnimation
    public static int EXCHANGE_GOODS = 10777;
    /// <summary>
    /// GIFT_EXCHANGE_GOODS holds the highest value, 10778. A key appended after it as 10779 changes
    /// no existing span or offset, unlike an insertion in the middle of the table.
    /// </summary>
    public static int GIFT_EXCHANGE_GOODS = 10778;
}
