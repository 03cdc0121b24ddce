/*
 * Defines a single class of public static string fields. The strings are named after account,
 * fight, gate, hero, item, pet, reward, skill, task, achievement, layout, guide, passport and
 * other data, so code can use a field instead of retyping its text. Each string is its field's
 * name in lower case, so no two fields share a value. Many groups sit between a pair of fields
 * ending in _START and _END, and the pairs nest: the cookie range holds task and achievement
 * ranges, and each of those splits into a fight part and a regular part. There are no methods and
 * no state beyond the fields, so no call order applies.
 */
using UnityEngine;
/// <summary>
/// The class holds only static fields and declares no constructor, so C# supplies a public
/// parameterless one, and an instance carries no data of its own. The fields are neither const nor
/// readonly, so any code can assign a new string to one, and every later read sees the new text. A
/// name written earlier under the old text would then no longer equal it. Because the fields are
/// not constants, they cannot be switch case labels, attribute arguments or default parameter
/// values; compare them with == or Equals instead.
/// </summary>
public class NamesMgr
{
    /// <summary>
    /// The values are plain string literals, and == on strings compares text, so incoming text
    /// "account_gold" equals ACCOUNT_GOLD even when it is a separate string object. Case counts:
    /// "Account_Gold" does not match.
    /// </summary>
    public static string ACCOUNT_DATA = "account_data";
    public static string ACCOUNT_NAME = "account_name";
    public static string ACCOUNT_INDEX = "account_index";
    public static string ACCOUNT_DIAMOND = "account_diamond";
    public static string ACCOUNT_GOLD = "account_gold";
    public static string ACCOUNT_STRENGTH = "account_strength";
    public static string ACCOUNT_ACHIEVE = "account_achieve";
    public static string ACCOUNT_CUR_GATE_INDEX = "account_cur_gate_index";
    public static string ACCOUNT_SELECT_HERO_INDEX = "account_select_hero_index";
    public static string ACCOUNT_SELECT_PET_INDEX = "account_select_pet_index";
    public static string ACCOUNT_CUR_BILLBOARD_MEG = "account_cur_billboard_meg";

    /// <summary>
    /// These four words, cookie, daily, month and session, come back as the second word of longer
    /// name families below. Each family has its own _START and _END pair, and only the month pair
    /// encloses no names at all.
    /// </summary>
    public static string ACCOUNT_COOKIE = "account_cookie";
    public static string ACCOUNT_DAILY = "account_daily";
    public static string ACCOUNT_MONTH = "account_month";
    public static string ACCOUNT_SESSION = "account_session";

    /// <summary>
    /// The id and unique code names, like every name above them, sit outside any _START/_END pair.
    /// Being inside or outside a pair is the only grouping this class expresses.
    /// </summary>
    public static string ACCOUNT_ID = "account_id";
    public static string ACCOUNT_UNIQUE_CODE = "account_unique_code";

    /// <summary>
    /// Opens the cookie range, which runs to ACCOUNT_COOKIE_END near the close of the account
    /// names. It contains the task and achievement ranges, each with its own fight and regular
    /// sub-ranges. The marker is an ordinary string like the rest, and nothing in this class ties
    /// it to the names after it except their position in the source.
    /// </summary>
    public static string ACCOUNT_COOKIE_START = "account_cookie_start";
    public static string ACCOUNT_COOKIE_TOTAL_GATE_POINT = "account_cookie_total_gate_point";
    public static string ACCOUNT_COOKIE_GATE_FINISH_DICT = "account_cookie_gate_finish_dict";
    /// <summary>
    /// This name starts with "account_cookie_task" but is declared before
    /// ACCOUNT_COOKIE_TASK_START. "account_cookie_task_dict".StartsWith("account_cookie_task") is
    /// true, so a prefix test counts it as a task name, while a test by position between the task
    /// markers does not.
    /// </summary>
    public static string ACCOUNT_COOKIE_TASK_DICT = "account_cookie_task_dict";
    public static string ACCOUNT_COOKIE_FINISH_ACHIEVE_DICT = "account_cookie_finish_achieve_dict";
    public static string ACCOUNT_COOKIE_BUY_OVERFLOW_DATA_DICT = "account_cookie_buy_overflow_data_dict";
    /// <summary>
    /// DESTORY and HIGHTEST are spelled this way in both the field and its string, and the fight
    /// destroy counters further down use destroy. Text typed by hand must copy each spelling
    /// exactly, or it will not equal the field.
    /// </summary>
    public static string ACCOUNT_COOKIE_ITEM_FIGHT_DESTORY_HIGHTEST_TIMES = "account_cookie_item_fight_destory_hightest_times";
    public static string ACCOUNT_COOKIE_ITEM_FIGHT_NEW_INDEX = "account_cookie_item_fight_new_index";
    public static string ACCOUNT_COOKIE_CUMULATE_LOGIN_TIMES = "account_cookie_cumulate_login_times";
    public static string ACCOUNT_COOKIE_FIRST_RECHARGE_FLAG = "account_cookie_first_recharge_flag";
    public static string ACCOUNT_COOKIE_LAST_RECOVERY_STRENGTH_TIME = "account_cookie_last_recovery_strength_time";
    public static string ACCOUNT_COOKIE_CUR_ACCEPT_LOGIN_REWARD_DAY_INDEX = "account_cookie_cur_accept_login_reward_day_index";
    public static string ACCOUNT_COOKIE_ALL_HERO_INDEX_STRENGTH_DICT = "account_cookie_all_hero_index_strength_dict";
    /// <summary>
    /// The cumulative and last recharge names here, ACCOUNT_COOKIE_OFFLINE_RECHARGE later in the
    /// cookie range and ACCOUNT_DAILY_RECHARGE in the daily range all have different strings. The
    /// cookie and daily recharge values therefore go under separate names.
    /// </summary>
    public static string ACCOUNT_COOKIE_CUMULATE_RECHARGE = "account_cookie_cumulate_recharge";
    public static string ACCOUNT_COOKIE_LAST_RECHARGE = "account_cookie_last_recharge";
    public static string ACCOUNT_COOKIE_CUMULATE_ACTIVITY_FINISH_DICT = "account_cookie_cumulate_activity_finish_dict";
    public static string ACCOUNT_COOKIE_CUMULATE_ACTIVITY_RECHARGE_VALUE = "account_cookie_cumulate_activity_recharge_value";
    public static string ACCOUNT_COOKIE_LOTTERY_ACTIVITY_DICT = "account_cookie_lottery_activity_dict";
    /// <summary>
    /// The cookie lottery dictionaries use "points" here, while PASSPORT_COOKIE_LOTTERY_POINT_DICT
    /// uses "point". Both round dictionaries use "round". The passport and account strings differ
    /// in their leading words anyway, but a search for "lottery_points" finds only the account name
    /// and the DIAMON one.
    /// </summary>
    public static string ACCOUNT_COOKIE_LOTTERY_POINTS_DICT = "account_cookie_lottery_points_dict";
    public static string ACCOUNT_COOKIE_LOTTERY_ROUND_DICT = "account_cookie_lottery_round_dict";
    public static string ACCOUNT_COOKIE_CUMULATE_ACTIVITY_START_TIME = "account_cookie_cumulate_activity_start_time";
    public static string ACCOUNT_COOKIE_DAILY_ACTIVITY_START_TIME = "account_cookie_daily_activity_start_time";
    public static string ACCOUNT_COOKIE_LOTTERY_ACTIVITY_START_TIME = "account_cookie_lottery_activity_start_time";
    /// <summary>
    /// The month card start, out-date and offline-day names are cookie names.
    /// ACCOUNT_COOKIE_MONTH_CARD_COUNT, ACCOUNT_SESSION_MONTH_CARD_STATE, MONTH_CARD_DAY_COUNT and
    /// the month card login counters are declared elsewhere in this class, each with its own
    /// string.
    /// </summary>
    public static string ACCOUNT_COOKIE_MONTH_CARD_START_TIME = "account_cookie_month_card_start_time";
    public static string ACCOUNT_COOKIE_MONTH_CARD_OUT_DATE_TIME = "account_cookie_month_card_out_date_time";
    public static string ACCOUNT_COOKIE_MONTH_CARD_OFFLINE_DAYS = "account_cookie_month_card_offline_days";

    public static string  ACCOUNT_COOKIE_FIRST_TIME_LOGIN_GAME = "account_cookie_first_time_login_game";
    public static string ACCOUNT_COOKIE_CHECK_DOWNLOAD_ACCOUNT = "account_cookie_check_download_account";

    /// <summary>
    /// Opens the cookie task range, which closes at ACCOUNT_COOKIE_TASK_END after two sub-ranges:
    /// fight first, regular second. The achievement range and the daily task range repeat this
    /// layout with ACHIEVE and DAILY_TASK in place of COOKIE_TASK, and their members line up one
    /// for one.
    /// </summary>
    public static string ACCOUNT_COOKIE_TASK_START = "account_cookie_task_start";
    //特殊
    public static string ACCOUNT_COOKIE_TASK_FIGHT_START = "account_cookie_task_fight_start";
    /// <summary>
    /// Twenty-five names lie between the fight markers, from score to the pet-use dictionary. The
    /// achievement fight range and the daily task fight range hold the same 25 in the same order.
    /// To keep the ranges aligned by position, a new statistic has to go at the same place in each.
    /// </summary>
    public static string ACCOUNT_COOKIE_TASK_FIGHT_SCORE = "account_cookie_task_fight_score";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_TOOLS_RELIVE_TIMES = "account_cookie_task_fight_tools_relive_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_DIAMOND_RELIVE_TIMES = "account_cookie_task_fight_diamond_relive_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_STRENGTH_RELIVE_TIMES = "account_cookie_task_fight_strength_relive_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_USE_TOOLS_LIST = "account_cookie_task_fight_use_tools_list";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_REWARD_TOOLS = "account_cookie_task_fight_reward_tools";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_DISTANCE = "account_cookie_task_fight_distance";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_DROP_TIMES = "account_cookie_task_fight_drop_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_COLLISION_TIMES = "account_cookie_task_fight_collision_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_DESTROY_TIMES = "account_cookie_task_fight_destroy_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_JUMP_TIMES = "account_cookie_task_fight_jump_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_REWARD_GOLD = "account_cookie_task_fight_reward_gold";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_REWARD_DIAMOND = "account_cookie_task_fight_reward_diamond";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_USE_SKILL_TIMES = "account_cookie_task_fight_use_skill_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_BOSS_CARNIVAL_TIMES = "account_cookie_task_fight_boss_carnival_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_PLUNGE_TIMES = "account_cookie_task_fight_plunge_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_KILL_BOSS_TIMES = "account_cookie_task_fight_kill_boss_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_CARNIVAL_TIMES = "account_cookie_task_fight_carnival_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_COMBO_TIMES = "account_cookie_task_fight_combo_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_DROP_JUMP_TIMES = "account_cookie_task_fight_drop_jump_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_DROP_DESTORY_TIMES = "account_cookie_task_fight_drop_destory_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_DOUBLE_JUMP_TIMES = "account_cookie_task_fight_double_jump_times";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_KILL_MONSTER_DICT = "account_cookie_task_fight_kill_monster_dict";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_HERO_USE_DICT = "account_cookie_task_fight_hero_use_dict";
    public static string ACCOUNT_COOKIE_TASK_FIGHT_PET_USE_DICT = "account_cookie_task_fight_pet_use_dict";
    /// <summary>
    /// Closes the fight sub-range. The regular sub-range opens on the next field, with no name in
    /// between.
    /// </summary>
    public static string ACCOUNT_COOKIE_TASK_FIGHT_END = "account_cookie_task_fight_end";
    //非特殊
    public static string ACCOUNT_COOKIE_TASK_REGULAR_START = "account_cookie_task_regular_start";
    /// <summary>
    /// Fourteen names lie between the regular markers. The achievement and daily task regular
    /// ranges hold the same fourteen in the same order, from gate game times to finish daily task
    /// times.
    /// </summary>
    public static string ACCOUNT_COOKIE_TASK_GATE_GAME_TIMES = "account_cookie_task_gate_game_times";
    public static string ACCOUNT_COOKIE_TASK_ENDLESS_GAME_TIMES = "account_cookie_task_endless_game_times";
    public static string ACCOUNT_COOKIE_TASK_UPGRADE_HERO_TIMES = "account_cookie_task_upgrade_hero_times";
    public static string ACCOUNT_COOKIE_TASK_UPGRADE_PET_TIMES = "account_cookie_task_upgrade_pet_times";
    public static string ACCOUNT_COOKIE_TASK_COST_GOLD = "account_cookie_task_cost_gold";
    public static string ACCOUNT_COOKIE_TASK_COST_DIAMOND = "account_cookie_task_cost_diamond";
    public static string ACCOUNT_COOKIE_TASK_BUY_MARKET_TOOLS = "account_cookie_task_buy_market_tools";
    public static string ACCOUNT_COOKIE_TASK_FINISH_GATE_TIMES = "account_cookie_task_finish_gate_times";
    public static string ACCOUNT_COOKIE_TASK_ARENA_TIMES = "account_cookie_task_arena_times";
    public static string ACCOUNT_COOKIE_TASK_INSTANCE_TIMES = "account_cookie_task_instance_times";
    public static string ACCOUNT_COOKIE_TASK_LOTTERY_TIMES = "account_cookie_task_lottery_times";
    public static string ACCOUNT_COOKIE_TASK_MONTH_CARD_LOGIN_TIMES = "account_cookie_task_month_card_login_times";
    /// <summary>
    /// This name sits between the regular task markers, but its string has no task word. Its
    /// counterparts at the same position in the achievement and daily task ranges do carry ACHIEVE
    /// and TASK.
    /// </summary>
    public static string ACCOUNT_COOKIE_MONTH_FLAG = "account_cookie_month_flag";
    public static string ACCOUNT_COOKIE_TASK_FINISH_DAILY_TASK_TIMES = "account_cookie_task_finish_daily_task_times";
    public static string ACCOUNT_COOKIE_TASK_REGULAR_END = "account_cookie_task_regular_end";

    /// <summary>
    /// Closes the whole cookie task range, after the regular sub-range's own end marker. So the
    /// fight and regular ranges both nest inside the task range, and the achievement range after it
    /// is a sibling, not a child.
    /// </summary>
    public static string ACCOUNT_COOKIE_TASK_END = "account_cookie_task_end";

    /// <summary>
    /// Opens the achievement range, laid out like the cookie task range: 25 fight names, then 14
    /// regular names, with ACHIEVE where the task range has TASK, in both field and string.
    /// </summary>
    public static string ACCOUNT_COOKIE_ACHIEVE_START = "account_cookie_achieve_start";
    //特殊
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_START = "account_cookie_achieve_fight_start";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_SCORE = "account_cookie_achieve_fight_score";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_TOOLS_RELIVE_TIMES = "account_cookie_achieve_fight_tools_relive_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_DIAMOND_RELIVE_TIMES = "account_cookie_achieve_fight_diamond_relive_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_STRENGTH_RELIVE_TIMES = "account_cookie_achieve_fight_strength_relive_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_USE_TOOLS_LIST = "account_cookie_achieve_fight_use_tools_list";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_REWARD_TOOLS = "account_cookie_achieve_fight_reward_tools";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_DISTANCE = "account_cookie_achieve_fight_distance";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_DROP_TIMES = "account_cookie_achieve_fight_drop_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_COLLISION_TIMES = "account_cookie_achieve_fight_collision_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_DESTROY_TIMES = "account_cookie_achieve_fight_destroy_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_JUMP_TIMES = "account_cookie_achieve_fight_jump_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_REWARD_GOLD = "account_cookie_achieve_fight_reward_gold";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_REWARD_DIAMOND = "account_cookie_achieve_fight_reward_diamond";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_USE_SKILL_TIMES = "account_cookie_achieve_fight_use_skill_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_BOSS_CARNIVAL_TIMES = "account_cookie_achieve_fight_boss_carnival_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_PLUNGE_TIMES = "account_cookie_achieve_fight_plunge_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_KILL_BOSS_TIMES = "account_cookie_achieve_fight_kill_boss_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_CARNIVAL_TIMES = "account_cookie_achieve_fight_carnival_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_COMBO_TIMES = "account_cookie_achieve_fight_combo_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_DROP_JUMP_TIMES = "account_cookie_achieve_fight_drop_jump_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_DROP_DESTORY_TIMES = "account_cookie_achieve_fight_drop_destory_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_DOUBLE_JUMP_TIMES = "account_cookie_achieve_fight_double_jump_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_KILL_MONSTER_DICT = "account_cookie_achieve_fight_kill_monster_dict";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_HERO_USE_DICT = "account_cookie_achieve_fight_hero_use_dict";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_PET_USE_DICT = "account_cookie_achieve_fight_pet_use_dict";
    public static string ACCOUNT_COOKIE_ACHIEVE_FIGHT_END = "account_cookie_achieve_fight_end";
    //非特殊
    public static string ACCOUNT_COOKIE_ACHIEVE_REGULAR_START = "account_cookie_achieve_regular_start";
    public static string ACCOUNT_COOKIE_ACHIEVE_GATE_GAME_TIMES = "account_cookie_achieve_gate_game_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_ENDLESS_GAME_TIMES = "account_cookie_achieve_endless_game_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_UPGRADE_HERO_TIMES = "account_cookie_achieve_upgrade_hero_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_UPGRADE_PET_TIMES = "account_cookie_achieve_upgrade_pet_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_COST_GOLD = "account_cookie_achieve_cost_gold";
    public static string ACCOUNT_COOKIE_ACHIEVE_COST_DIAMOND = "account_cookie_achieve_cost_diamond";
    public static string ACCOUNT_COOKIE_ACHIEVE_BUY_MARKET_TOOLS = "account_cookie_achieve_buy_market_tools";
    public static string ACCOUNT_COOKIE_ACHIEVE_FINISH_GATE_TIMES = "account_cookie_achieve_finish_gate_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_ARENA_TIMES = "account_cookie_achieve_arena_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_INSTANCE_TIMES = "account_cookie_achieve_instance_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_LOTTERY_TIMES = "account_cookie_achieve_lottery_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_MONTH_CARD_LOGIN_TIMES = "account_cookie_achieve_month_card_login_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_MONTH_FLAG = "account_cookie_achieve_month_flag";
    public static string ACCOUNT_COOKIE_ACHIEVE_FINISH_DAILY_TASK_TIMES = "account_cookie_achieve_finish_daily_task_times";
    public static string ACCOUNT_COOKIE_ACHIEVE_REGULAR_END = "account_cookie_achieve_regular_end";

    /// <summary>
    /// Closes the achievement range. The names after it are still inside the cookie range, because
    /// ACCOUNT_COOKIE_END comes much later, but they are outside every nested range.
    /// </summary>
    public static string ACCOUNT_COOKIE_ACHIEVE_END = "account_cookie_achieve_end";

    /// <summary>
    /// Sound, music, fluency, show-button and right-jump states have cookie names here. The fight
    /// names further down have their own music, music effect, fluency, right jump and show button
    /// entries with different strings. The two sets never equal each other, so a value under one
    /// set is not read under the other.
    /// </summary>
    public static string ACCOUNT_COOKIE_SOUND_STATE = "account_cookie_sound_state";
    public static string ACCOUNT_COOKIE_MUSIC_STATE = "account_cookie_music_state";
    public static string ACCOUNT_COOKIE_FLUENCY_STATE = "account_cookie_fluency_state";
    public static string ACCOUNT_COOKIE_SHOW_BUTTON_STATE = "account_cookie_show_button_state";
    public static string ACCOUNT_COOKIE_RIGHT_JUMP_STATE = "account_cookie_right_jump_state";
    public static string ACCOUNT_COOKIE_BUY_RELIVE_GIFT_FLAG = "account_cookie_buy_relive_gift_flag";
    public static string ACCOUNT_COOKIE_BUY_TASTE_GIFT_FLAG = "account_cookie_buy_taste_gift_flag";
    public static string ACCOUNT_COOKIE_FIGHT_POWER_FLAG = "account_cookie_fight_power_flag";
    public static string ACCOUNT_COOKIE_MAIL_LIST = "account_cookie_mail_list";
    public static string ACCOUNT_COOKIE_BEST_ENDLESS_SCORE = "account_cookie_best_endless_score";
    /// <summary>
    /// PASSPORT_COOKIE_LAST_RESET_DAILY_TIME ends with the same words, but its leading word is
    /// passport, so the two names are distinct. A search on "last_reset_daily_time" finds both.
    /// </summary>
    public static string ACCOUNT_COOKIE_LAST_RESET_DAILY_TIME = "account_cookie_last_reset_daily_time";
    public static string ACCOUNT_COOKIE_LAST_GUIDE_INDEX = "account_cookie_last_guide_index";
    public static string ACCOUNT_COOKIE_MONTH_CARD_COUNT = "account_cookie_month_card_count";
    public static string ACCOUNT_COOKIE_ARENA_POINT = "account_cookie_arena_point";
    public static string ACCOUNT_COOKIE_ARENA_RANKING = "account_cookie_arena_ranking";
    public static string ACCOUNT_COOKIE_ARENA_COMPETITION_ORDER_LIST = "account_cookie_arena_competition_order_list";
    /// <summary>
    /// These two start with "account_cookie_achieve", yet they lie after
    /// ACCOUNT_COOKIE_ACHIEVE_END. The same split between prefix and position applies as with
    /// ACCOUNT_COOKIE_TASK_DICT: a prefix test takes them as achievement names, and a test by
    /// position between the markers does not.
    /// </summary>
    public static string ACCOUNT_COOKIE_ACHIEVE_LEVEL = "account_cookie_achieve_level";
    public static string ACCOUNT_COOKIE_ACHIEVE_POINT = "account_cookie_achieve_point";
    public static string ACCOUNT_COOKIE_POWER_FLAG = "account_cookie_power_flag";
    public static string ACCOUNT_COOKIE_OFFLINE_RECHARGE = "account_cookie_offline_recharge";
    /// <summary>
    /// SERAIL is spelled this way in this name and the next one, both field and string, while
    /// ACCOUNT_COOKIE_LOG_SERIAL_NUMBER below uses serial. Exact text matters wherever a name is
    /// written out as a literal.
    /// </summary>
    public static string ACCOUNT_COOKIE_SERAIL_DICT = "account_cookie_serail_dict";
    public static string ACCOUNT_COOKIE_FINISH_SERAIL_DICT = "account_cookie_finish_serail_dict";
    public static string ACCOUNT_COOKIE_LOG = "account_cookie_log";
    public static string ACCOUNT_COOKIE_LOG_SERIAL_NUMBER = "account_cookie_log_serial_number";
    public static string ACCOUNT_COOKIE_SEND_HERO_REWARD_DICT = "account_cookie_send_hero_reward_dict";
    public static string ACCOUNT_COOKIE_LAST_ARENA_REFRESH_TIME = "account_cookie_last_arena_refresh_time";
    public static string ACCOUNT_COOKIE_ARENA_PLAY_STATE = "account_cookie_arena_play_state";
    /// <summary>
    /// The next four names share the DIAMON_LOTTERY stem, spelled that way in the strings too. They
    /// are separate from ACCOUNT_COOKIE_LOTTERY_POINTS_DICT, ACCOUNT_COOKIE_LOTTERY_ROUND_DICT and
    /// ACCOUNT_COOKIE_LOTTERY_ACTIVITY_START_TIME, which differ by the missing DIAMON word.
    /// </summary>
    public static string ACCOUNT_COOKIE_DIAMON_LOTTERY_POINTS_DICT = "account_cookie_diamon_lottery_points_dict";
    public static string ACCOUNT_COOKIE_DIAMON_LOTTERY_ROUND_DICT = "account_cookie_diamon_lottery_round_dict";
    public static string ACCOUNT_COOKIE_DIAMON_LOTTERY_START_TIME = "account_cookie_diamon_lottery_start_time";//钻石祈福有关
    public static string ACCOUNT_COOKIE_DIAMON_LOTTERY_STATE = "account_cookie_diamon_lottery_state";

    /// <summary>
    /// The gift exchange start time and state pair up the same way the diamon lottery start time
    /// and state do. These names and the exchange code names below are still inside the cookie
    /// range.
    /// </summary>
    public static string ACCOUNT_COOKIE_GIFT_EXCHANGE_START_TIME = "account_cookie_gift_exchange_start_time";
    public static string ACCOUNT_COOKIE_GIFT_EXCHANGE_STATE = "account_cookie_gift_exchange_state";
    public static string ACCOUNT_COOKIE_LOTTERY_ACTIVITY_TERM = "account_cookie_lottery_activity_term";

    public static string ACCOUNT_COOKIE_GIFT_EXCHANGE_TICKET = "account_cookie_gift_exchange_ticket";
    public static string ACCOUNT_COOKIE_CURRENT_EXCHANGE_CODE = "account_cookie_current_exchange_code";
    public static string ACCOUNT_COOKIE_HIST_EXCHANGE_CODE_DICT = "account_cookie_hist_exchange_code_dict";
    public static string ACCOUNT_COOKIE_REMAIN_EXCHANGE_CODE = "account_cookie_remain_exchange_code";
    /// <summary>
    /// Closes the cookie range opened by ACCOUNT_COOKIE_START. Everything declared between the two,
    /// including the nested task and achievement ranges and their sub-ranges, falls inside it.
    /// </summary>
    public static string ACCOUNT_COOKIE_END = "account_cookie_end";

    /// <summary>
    /// Opens the daily range. It holds one name, then the daily task range, then nine more names
    /// before ACCOUNT_DAILY_END.
    /// </summary>
    public static string ACCOUNT_DAILY_START = "account_daily_start";
    public static string ACCOUNT_DAILY_ACCEPT_LOGIN_REWARD_FLAG = "account_daily_accept_login_reward_flag";
    /// <summary>
    /// The daily task range mirrors the cookie task range: 25 fight names, then 14 regular names,
    /// in the same order, with DAILY_TASK in place of COOKIE_TASK.
    /// </summary>
    public static string ACCOUNT_DAILY_TASK_START = "account_daily_task_start";
    //特殊
    public static string ACCOUNT_DAILY_TASK_FIGHT_START = "account_daily_task_fight_start";
    public static string ACCOUNT_DAILY_TASK_FIGHT_SCORE = "account_daily_task_fight_score";
    public static string ACCOUNT_DAILY_TASK_FIGHT_TOOLS_RELIVE_TIMES = "account_daily_task_fight_tools_relive_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_DIAMOND_RELIVE_TIMES = "account_daily_task_fight_diamond_relive_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_STRENGTH_RELIVE_TIMES = "account_daily_task_fight_strength_relive_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_USE_TOOLS_LIST = "account_daily_task_fight_use_tools_list";
    public static string ACCOUNT_DAILY_TASK_FIGHT_REWARD_TOOLS = "account_daily_task_fight_reward_tools";
    public static string ACCOUNT_DAILY_TASK_FIGHT_DISTANCE = "account_daily_task_fight_distance";
    public static string ACCOUNT_DAILY_TASK_FIGHT_DROP_TIMES = "account_daily_task_fight_drop_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_COLLISION_TIMES = "account_daily_task_fight_collision_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_DESTROY_TIMES = "account_daily_task_fight_destroy_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_JUMP_TIMES = "account_daily_task_fight_jump_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_REWARD_GOLD = "account_daily_task_fight_reward_gold";
    public static string ACCOUNT_DAILY_TASK_FIGHT_REWARD_DIAMOND = "account_daily_task_fight_reward_diamond";
    public static string ACCOUNT_DAILY_TASK_FIGHT_USE_SKILL_TIMES = "account_daily_task_fight_use_skill_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_BOSS_CARNIVAL_TIMES = "account_daily_task_fight_boss_carnival_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_PLUNGE_TIMES = "account_daily_task_fight_plunge_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_KILL_BOSS_TIMES = "account_daily_task_fight_kill_boss_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_CARNIVAL_TIMES = "account_daily_task_fight_carnival_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_COMBO_TIMES = "account_daily_task_fight_combo_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_DROP_JUMP_TIMES = "account_daily_task_fight_drop_jump_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_DROP_DESTORY_TIMES = "account_daily_task_fight_drop_destory_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_DOUBLE_JUMP_TIMES = "account_daily_task_fight_double_jump_times";
    public static string ACCOUNT_DAILY_TASK_FIGHT_KILL_MONSTER_DICT = "account_daily_task_fight_kill_monster_dict";
    public static string ACCOUNT_DAILY_TASK_FIGHT_HERO_USE_DICT = "account_daily_task_fight_hero_use_dict";
    public static string ACCOUNT_DAILY_TASK_FIGHT_PET_USE_DICT = "account_daily_task_fight_pet_use_dict";
    public static string ACCOUNT_DAILY_TASK_FIGHT_END = "account_daily_task_fight_end";
    //非特殊
    public static string ACCOUNT_DAILY_TASK_REGULAR_START = "account_daily_task_regular_start";
    public static string ACCOUNT_DAILY_TASK_GATE_GAME_TIMES = "account_daily_task_gate_game_times";
    public static string ACCOUNT_DAILY_TASK_ENDLESS_GAME_TIMES = "account_daily_task_endless_game_times";
    public static string ACCOUNT_DAILY_TASK_UPGRADE_HERO_TIMES = "account_daily_task_upgrade_hero_times";
    public static string ACCOUNT_DAILY_TASK_UPGRADE_PET_TIMES = "account_daily_task_upgrade_pet_times";
    public static string ACCOUNT_DAILY_TASK_COST_GOLD = "account_daily_task_cost_gold";
    public static string ACCOUNT_DAILY_TASK_COST_DIAMOND = "account_daily_task_cost_diamond";
    public static string ACCOUNT_DAILY_TASK_BUY_MARKET_TOOLS = "account_daily_task_buy_market_tools";
    public static string ACCOUNT_DAILY_TASK_FINISH_GATE_TIMES = "account_daily_task_finish_gate_times";
    public static string ACCOUNT_DAILY_TASK_ARENA_TIMES = "account_daily_task_arena_times";
    public static string ACCOUNT_DAILY_TASK_INSTANCE_TIMES = "account_daily_task_instance_times";
    public static string ACCOUNT_DAILY_TASK_LOTTERY_TIMES = "account_daily_task_lottery_times";
    public static string ACCOUNT_DAILY_TASK_MONTH_CARD_LOGIN_TIMES = "account_daily_task_month_card_login_times";
    public static string ACCOUNT_DAILY_TASK_MONTH_FLAG = "account_daily_task_month_flag";
    public static string ACCOUNT_DAILY_TASK_FINISH_DAILY_TASK_TIMES = "account_daily_task_finish_daily_task_times";
    public static string ACCOUNT_DAILY_TASK_REGULAR_END = "account_daily_task_regular_end";

    /// <summary>
    /// Closes the daily task range. The nine daily names after it are outside it.
    /// </summary>
    public static string ACCOUNT_DAILY_TASK_END = "account_daily_task_end";

    public static string ACCOUNT_DAILY_RECHARGE = "account_daily_recharge";
    public static string ACCOUNT_DAILY_SINGLE_ACTIVITY_RECHARGE_DICT = "account_daily_single_activity_recharge_dict";
    /// <summary>
    /// This name and ACCOUNT_DAILY_TASK_REFRESH_FLAG start with "account_daily_task" but come after
    /// ACCOUNT_DAILY_TASK_END. A prefix test includes them in the daily task names; a test by
    /// position between the markers does not.
    /// </summary>
    public static string ACCOUNT_DAILY_TASK_DICT = "account_daily_task_dict";
    public static string ACCOUNT_DAILY_LOGIN_FLAG = "account_daily_login_flag";
    public static string ACCOUNT_DAILY_LOTTERY_FREE_TIMES = "account_daily_lottery_free_times";
    public static string  ACCOUNT_DAILY_TASK_REFRESH_FLAG = "account_daily_task_refresh_flag";
    public static string ACCOUNT_DAILY_ARENA_RANKING_REWARD_FLAG = "account_daily_arena_ranking_reward_flag";
    public static string ACCOUNT_DAILY_CHANGE_MONTH_FLAG = "account_daily_change_month_flag";
    public static string ACCOUNT_DAILY_LIMITACTY_LIMIBUYDICT = "account_daily_limitacty_limibuydict";
    /// <summary>
    /// Closes the daily range. The month markers follow at once.
    /// </summary>
    public static string ACCOUNT_DAILY_END = "account_daily_end";

    /// <summary>
    /// Nothing is declared between this marker and ACCOUNT_MONTH_END, so the month range is empty.
    /// ACCOUNT_COOKIE_MONTH_FLAG, ACCOUNT_DAILY_CHANGE_MONTH_FLAG and the month card names all sit
    /// in other ranges.
    /// </summary>
    public static string ACCOUNT_MONTH_START = "account_month_start";
    public static string ACCOUNT_MONTH_END = "account_month_end";

    /// <summary>
    /// Opens the session range of 26 names. Several echo names elsewhere, such as the coupon
    /// dictionary, log source and log command, but every session string begins with
    /// "account_session_", so each is distinct from its cookie, passport or bare counterpart.
    /// </summary>
    public static string ACCOUNT_SESSION_START = "account_session_start";
    public static string ACCOUNT_SESSION_CUMULATE_ACTIVITY_STATE = "account_session_cumulate_activity_state";
    public static string ACCOUNT_SESSION_DAILY_ACTIVITY_STATE = "account_session_daily_activity_state";
    public static string ACCOUNT_SESSION_LOTTERY_ACTIVITY_STATE = "account_session_lottery_activity_state";
    public static string ACCOUNT_SESSION_LOAD_SERVER_FINISH = "account_session_load_server_finish";
    public static string ACCOUNT_SESSION_TRY_CONNECT_TIMES = "account_session_try_connect_times";
    public static string ACCOUNT_SESSION_REFULLUP_HERO_INDEX = "account_session_refullup_hero_index";
    public static string ACCOUNT_SESSION_MONTH_CARD_STATE = "account_session_month_card_state";
    public static string ACCOUNT_SESSION_ARENA_POPUP_GIFT_TIMES = "account_session_arena_popup_gift_times";
    public static string ACCOUNT_SESSION_LAST_FIGHT_INDEX = "account_session_last_fight_index";
    public static string ACCOUNT_SESSION_COOKIE_CHECK = "account_session_cookie_check";
    public static string ACCOUNT_SESSION_DAILY_CHECK = "account_session_daily_check";
    public static string ACCOUNT_SESSION_OBJECT_CHECK = "account_session_object_check";
    public static string ACCOUNT_SESSION_RECENT_GET_PET_INDEX = "account_session_recent_get_pet_index";
    public static string ACCOUNT_SESSION_REBUY_INDEX = "account_session_rebuy_index";
    public static string ACCOUNT_SESSION_PRE_ACHIEVE_POINT = "account_session_pre_achieve_point";
    public static string ACCOUNT_SESSION_PRE_CONNECT_LAYOUT = "account_session_pre_connect_layout";
    public static string ACCOUNT_SESSION_LOG_SOURCE = "account_session_log_source";
    public static string ACCOUNT_SESSION_LOG_CMD = "account_session_log_cmd";
    public static string ACCOUNT_SESSION_LOG_CMD_LIST = "account_session_log_cmd_list";
    public static string ACCOUNT_SESSION_IS_GM = "account_session_is_gm";
    public static string ACCOUNT_SESSION_SRC_HERO_STRENGHT_DICT = "account_session_src_hero_strenght_dict";
    public static string ACCOUNT_SESSION_MATCH_TIME_FLAG = "account_session_match_time_flag";
    public static string ACCOUNT_SESSION_LAST_FIGHT_MODE = "account_session_last_fight_mode";
    public static string ACCOUNT_SESSION_COUPON_DICT = "account_session_coupon_dict";
    public static string ACCOUNT_SESSION_LIMITACTIVITY_DIAMOND_FLAG = "account_session_limitactivity_diamond_flag";
    public static string ACCOUNT_SESSION_ACTIVITY_OVERFLOW_BUY_GOODS_ID = "account_session_activity_overflow_buy_goods_id";
    public static string ACCOUNT_SESSION_END = "account_session_end";

    /// <summary>
    /// The three fight model names start with ACCOUNT_ but follow ACCOUNT_SESSION_END and sit
    /// inside no marker pair. A test by position against the account ranges never includes them.
    /// </summary>
    public static string ACCOUNT_FIGHT_ENDLESS_MODEL = "account_fight_endless_model";
    public static string ACCOUNT_FIGHT_ARENA_MODEL = "account_fight_arena_model";
    public static string ACCOUNT_FIGHT_SOUTH_SEA_MODEL = "account_fight_south_sea_model";

    /// <summary>
    /// The activity index and its start and end times, and the names after them up to the fight
    /// names, are not enclosed by any marker pair.
    /// </summary>
    public static string ACTIVITY_INDEX = "activity_index";
    public static string ACTIVITY_START_TIME = "activity_start_time";
    public static string ACTIVITY_END_TIME = "activity_end_time";
    ///活动配置文件的静态字段
    public static string ACTIVITY_DOWRY_REWARD = "activity_dowry_reward";
    public static string PRE_MARKET_ID = "pre_market_id";
    public static string TASK_CARD_REWARD = "task_card_reward";
    ///变量名
    public static string LOTTERY_DATA_LIST = "lottery_data_list";
    /// <summary>
    /// LOTTERY_COST further down is a prefix of both "lottery_cost_count" and "lottery_cost_style".
    /// A StartsWith("lottery_cost") test therefore matches all three names, not only the lottery
    /// section's own cost name.
    /// </summary>
    public static string LOTTERY_COST_COUNT = "lottery_cost_count";
    public static string LOTTERY_COST_STYLE = "lottery_cost_style";
    public static string DOUBLE_REWARD = "double_reward";
    public static string TIME_DESCRIBE = "time_describe";
    public static string MONTH_CARD_DAY_COUNT = "month_card_day_count";
    public static string ATTR_KEY = "attr_key";
    public static string ATTR_VALUE = "attr_value";
    public static string CMD_CODE = "cmd_code";
    public static string CMD_CONTENT = "cmd_content";
    ///////////////////////////////////////////////////////////
    ///////////////////////fight///////////////////////////////
    public static string FIGHT_INDEX = "fight_index";
    public static string IS_WINNER = "is_winner";
    public static string FIGHT_MAP_INDEX = "fight_map_index";
    /// <summary>
    /// FIGHT_GATE_INDEX, GATE_INDEX and ACCOUNT_CUR_GATE_INDEX are three distinct strings that all
    /// end in "gate_index". The same holds for FIGHT_INDEX beside ACCOUNT_SESSION_LAST_FIGHT_INDEX.
    /// </summary>
    public static string FIGHT_GATE_INDEX = "fight_gate_index";
    public static string FIGHT_INSTANCE_INDEX = "fight_instance_index";
    /// <summary>
    /// Opens the per-fight statistics range. Its 25 names up to FIGHT_TASK_END line up by position
    /// with the cookie task, achievement and daily task fight ranges. For example, the 17th name
    /// after this marker is FIGHT_KILL_BOSS, and the 17th after ACCOUNT_COOKIE_TASK_FIGHT_START is
    /// ACCOUNT_COOKIE_TASK_FIGHT_KILL_BOSS_TIMES. Its string "fight_task_start" reverses the word
    /// order of TASK_FIGHT_START, "task_fight_start".
    /// </summary>
    public static string FIGHT_TASK_START = "fight_task_start";
    public static string FIGHT_SCORE = "fight_score";
    public static string FIGHT_TOOLS_RELIVE_TIMES = "fight_tools_relive_times";
    public static string FIGHT_DIAMOND_RELIVE_TIMES = "fight_diamond_relive_times";
    public static string FIGHT_STRENGTH_RELIVE_TIMES = "fight_strength_relive_times";
    public static string FIGHT_USE_TOOLS_LIST = "fight_use_tools_list";
    public static string FIGHT_REWARD_TOOLS = "fight_reward_tools";
    public static string FIGHT_DISTANCE = "fight_distance";
    public static string FIGHT_DROP_TIMES = "fight_drop_times";
    public static string FIGHT_COLLISION_TIMES = "fight_collision_times";
    public static string FIGHT_DESTROY_TIMES = "fight_destroy_times";
    public static string FIGHT_JUMP_TIMES = "fight_jump_times";
    public static string FIGHT_REWARD_GOLD = "fight_reward_gold";
    public static string FIGHT_REWARD_DIAMOND = "fight_reward_diamond";
    public static string FIGHT_USE_SKILL_TIMES = "fight_use_skill_times";
    public static string FIGHT_BOSS_CARNIVAL_TIMES = "fight_boss_carnival_times";
    public static string FIGHT_PLUNGE_TIMES = "fight_plunge_times";
    public static string FIGHT_KILL_BOSS = "fight_kill_boss";
    public static string FIGHT_CARNIVAL_TIMES = "fight_carnival_times";
    public static string FIGHT_COMBO_TIMES = "fight_combo_times";
    public static string FIGHT_DROP_JUMP_TIMES = "fight_drop_jump_times";
    public static string FIGHT_DROP_DESTORY_TIMES = "fight_drop_destory_times";
    public static string FIGHT_DOUBLE_JUMP_TIMES = "fight_double_jump_times";
    /// <summary>
    /// This name ends in _LIST where the account ranges have _DICT at the same position, and
    /// FIGHT_HERO_USE and FIGHT_PET_USE have no _DICT suffix, as FIGHT_KILL_BOSS has no _TIMES.
    /// Mapping these names to account names by adding a prefix would miss these four; mapping by
    /// position does not.
    /// </summary>
    public static string FIGHT_KILL_MONSTER_LIST = "fight_kill_monster_list";
    public static string FIGHT_HERO_USE = "fight_hero_use";
    public static string FIGHT_PET_USE = "fight_pet_use";
    public static string FIGHT_TASK_END = "fight_task_end";
    //////////////////////////////
    public static string FIGHT_DISTANCE_LIST = "fight_distance_list";
    /// <summary>
    /// From FIGHT_DISTANCE_LIST on, the fight names lie outside the statistics range. None of them
    /// has a counterpart in the task, achievement or daily task fight ranges.
    /// </summary>
    public static string FIGHT_DISTANCE_REWARD_DATA = "fight_distance_reward_data";
    public static string FIGHT_IS_DISTANCE_REWARD = "fight_is_distance_reward";
    public static string FIGHT_HURT_TIMES = "fight_hurt_times";
    public static string FIGHT_SHIELD_COUNT = "fight_shield_count";
    public static string FIGHT_SPURT_TIME = "fight_spurt_time";
    public static string FIGHT_TOOLS_FOLD_TIME = "fight_tools_fold_time";
    public static string FIGHT_GOLD_FOLD_PERCENT = "fight_gold_fold_percent";
    public static string FIGHT_GLOVES_COUNT = "fight_gloves_count";
    public static string FIGHT_GLOVES_USE_UPPER = "fight_gloves_use_upper";
    public static string FIGHT_GLOVES_USE_COUNT = "fight_gloves_use_count";

    /// <summary>
    /// FIGHT_USE_RELIVE_GIFT_FLAG, FIGHT_BUY_RELIVE_GIFT_FLAG and the cookie name
    /// ACCOUNT_COOKIE_BUY_RELIVE_GIFT_FLAG are three separate strings. Setting a value under one
    /// says nothing about the others.
    /// </summary>
    public static string FIGHT_USE_RELIVE_GIFT_FLAG = "fight_use_relive_gift_flag";
    public static string FIGHT_BUY_RELIVE_GIFT_FLAG = "fight_buy_relive_gift_flag";

    public static string FIGHT_DROP_JUMP_STATE = "fight_drop_jump_state";
    /// <summary>
    /// FIGHT_MODE and ACCOUNT_SESSION_LAST_FIGHT_MODE are different strings. FIGHT_RELIVE_STRENGTH
    /// likewise differs from SKILL_RELIVE_STRENGTH and from the strength relive counters in the
    /// statistics range.
    /// </summary>
    public static string FIGHT_MODE = "fight_mode";
    public static string FIGHT_RELIVE_DIAMOND = "fight_relive_diamond";
    public static string FIGHT_RELIVE_STRENGTH = "fight_relive_strength";
    public static string FIGHT_FLUENCY_STATE = "fight_fluency_state";
    public static string FIGHT_MUSIC_STATE = "fight_music_state";
    public static string FIGHT_MUSIC_EFFECT_STATE = "fight_music_effect_state";
    public static string FIGHT_RIGHT_JUMP_STATE = "fight_right_jump_state";
    public static string FIGHT_DATA = "fight_data";
    public static string FIGHT_SHOW_BUTTON = "fight_show_button";
    public static string FIGHT_TIME = "fight_time";
    public static string FIGHT_CARNIVAL_UPPER = "fight_carnival_upper";
    public static string FIGHT_KILL_BOSS_LIST = "fight_kill_boss_list";
    /// <summary>
    /// The carnival percent and cumulation names here carry a fight prefix. The carnival section
    /// has CARNIVAL_PERCENT and CARNIVAL_PERCENT_CUMULATION without it, so "fight_carnival_percent"
    /// and "carnival_percent" are two distinct names.
    /// </summary>
    public static string FIGHT_CARNIVAL_PERCENT = "fight_carnival_percent";
    public static string FIGHT_CARNIVAL_PERCENT_CUMULATION = "fight_carnival_percent_cumulation";
    public static string FIGHT_REWARD_ARENA_POINT = "fight_reward_arena_point";
    public static string FIGHT_BOSS_PERCENT = "fight_boss_percent";
    public static string INCREASE_FIGHT_ATTR = "increase_fight_attr";

    /// <summary>
    /// GATE_FREE_RELIVE_FLAG in the gate section ends with the same words but starts with gate, so
    /// it is a different name from this one.
    /// </summary>
    public static string FIGHT_FREE_RELIVE_FLAG = "fight_free_relive_flag";

    public static string INCREASE_FIGHT_PERCENT_ATTR = "increase_fight_percent_attr";
    public static string INCREASE_CARNIVAL_ATTR = "increase_carnival_attr";
    public static string FIGHT_POWER_FLAG = "fight_power_flag";
    public static string FIGHT_LOSS_INFO = "fight_loss_info";
    public static string IS_FIRST_PASS = "is_first_pass";
    /// <summary>
    /// The five FIGHT_POST_ names lie between START_FIGHT_POST_ACTION and END_FIGHT_POST_ACTION. In
    /// these two markers, START and END lead the name instead of trailing it, so a search for the
    /// "_start" suffix does not find them.
    /// </summary>
    public static string START_FIGHT_POST_ACTION = "start_fight_post_action";
    public static string FIGHT_POST_POWER_ACTION = "fight_post_power_action";
    public static string FIGHT_POST_HERO_GIFT_ACTION = "fight_post_hero_gift_action";
    public static string FIGHT_POST_PET_GIFT_ACTION = "fight_post_pet_gift_action";
    public static string FIGHT_POST_NORMAL_GIFT_ACTION = "fight_post_normal_gift_action";
    public static string FIGHT_POST_FIGHT_POWER_ACTION = "fight_post_fight_power_action";
    public static string END_FIGHT_POST_ACTION = "end_fight_post_action";
    public static string WIN_ACTION = "win_action";
    public static string LOSS_ACTION = "loss_action";
    ///////////////////////////////////////////////////////////
    public static string GATE_INDEX = "gate_index";
    public static string GATE_NAME = "gate_name";
    /// <summary>
    /// The gate purpose names come in two parallel sets, FIRST and SECOND. Each set uses the same
    /// six forms: the bare purpose, then KEY, VALUE, VALUE_EX, COMPARE and SHOW_FLAG, in that
    /// order.
    /// </summary>
    public static string GATE_FIRST_PURPOSE = "gate_first_purpose";
    public static string GATE_FIRST_PURPOSE_KEY = "gate_first_purpose_key";
    public static string GATE_FIRST_PURPOSE_VALUE = "gate_first_purpose_value";
    public static string GATE_FIRST_PURPOSE_VALUE_EX = "gate_first_purpose_value_ex";
    public static string GATE_FIRST_PURPOSE_COMPARE = "gate_first_purpose_compare";
    public static string GATE_FIRST_PURPOSE_SHOW_FLAG = "gate_first_purpose_show_flag";
    public static string GATE_SECOND_PURPOSE = "gate_second_purpose";
    public static string GATE_SECOND_PURPOSE_KEY = "gate_second_purpose_key";
    public static string GATE_SECOND_PURPOSE_VALUE = "gate_second_purpose_value";
    public static string GATE_SECOND_PURPOSE_VALUE_EX = "gate_second_purpose_value_ex";
    public static string GATE_SECOND_PURPOSE_COMPARE = "gate_second_purpose_compare";
    public static string GATE_SECOND_PURPOSE_SHOW_FLAG = "gate_second_purpose_show_flag";
    public static string GATE_ICON = "gate_icon";
    public static string GATE_ENTRY = "gate_entry";
    public static string GATE_COST = "gate_cost";
    public static string GATE_COST_KEY = "gate_cost_key";
    public static string GATE_MAP = "gate_map";
    public static string GATE_CONDITION = "gate_condition";
    /// <summary>
    /// FIRST_GATE_REWARD puts FIRST before GATE, unlike GATE_FIRST_PURPOSE above, so a search for
    /// the "gate_" prefix does not find it while GATE_REWARD is found.
    /// </summary>
    public static string FIRST_GATE_REWARD = "first_gate_reward";
    public static string GATE_REWARD = "gate_reward";
    public static string GATE_DEFINE = "gate_define";
    public static string GATE_X = "gate_x";
    public static string GATE_Y = "gate_y";
    public static string NEXT_GATE_INDEX = "next_gate_index";
    public static string GATE_FAIL_TIP = "gate_fail_tip";
    public static string GATE_FREE_RELIVE_FLAG = "gate_free_relive_flag";

    public static string GATE_BEZIER_X = "gate_bezier_x";
    public static string GATE_BEZIER_Y = "gate_bezier_y";

    public static string GATE_HANGDROP_SPRITE = "gate_hangdrop_sprite";
    public static string GATE_HANGDROP_X = "gate_hangdrop_x";
    public static string GATE_HANGDROP_Y = "gate_hangdrop_y";
    public static string GATE_HERO_INDEX = "gate_hero_index";

    public static string GATE_HERO_SKILL_LEVEL = "gate_hero_skill_level";
    public static string GATE_WIN_ACTION_TABLE = "gate_win_action_table";
    /////////////////////////////////////////////////////////////////
    public static string HERO_RULER = "hero_ruler";
    /// <summary>
    /// The hero, item and pet sections share one outline: RULER, DEFINE, INDEX, SORT_INDEX, NAME,
    /// INTRODUCE and small and big icons. Hero and pet add LEVEL and SIN_FILE. Each string starts
    /// with its section word, so matching names across sections means swapping that word.
    /// </summary>
    public static string HERO_DEFINE = "hero_define";
    public static string HERO_INDEX = "hero_index";
    public static string HERO_LEVEL = "hero_level";
    public static string HERO_SORT_INDEX = "hero_sort_index";
    public static string HERO_BIG_ICON = "hero_big_icon";
    public static string HERO_SMALL_ICON = "hero_small_icon";

    public static string HERO_SIN_FILE = "hero_sin_file";
    public static string HERO_NAME = "hero_name";
    public static string HERO_INTRODUCE = "hero_introduce";

    public static string HERO_SKILL_INDEX = "hero_skill_index";
    public static string HERO_HP = "hero_hp";
    public static string HERO_STRENGTH = "hero_strength";
    public static string HERO_REC_PET_INDEX = "hero_rec_pet_index";
    public static string HERO_DISTANCE = "hero_distance";
    public static string HERO_COLOR_SKILL = "hero_color_skill";

    public static string HERO_SESSION = "hero_session";
    public static string HERO_SESSION_CHECK = "hero_session_check";
    public static string HERO_FREE_GAIN_CONDITION = "hero_free_gain_condition";
    /////////////////////////////////////////////////////////////////
    public static string ITEM_RULER = "item_ruler";
    public static string ITEM_DEFINE = "item_define";
    public static string ITEM_INDEX = "item_index";
    public static string ITEM_NAME = "item_name";
    public static string ITEM_INTRODUCE = "item_introduce";
    public static string ITEM_DIAMOND_PRICE = "item_diamond_price";
    public static string ITEM_GOLD_PRICE = "item_gold_price";
    public static string ITEM_MAX_OVERLYING = "item_max_overlying";
    public static string ITEM_OVERLYING_COUNT = "item_overlying_count";
    public static string ITEM_SMALL_ICON = "item_small_icon";
    public static string ITEM_BIG_ICON = "item_big_icon";
    /// <summary>
    /// Four handler names sit in the item section: HERO_HANDLER, ACCOUNT_HANDLER,
    /// TARGET_ITEM_HANDLER and, later, ITEM_HANDLER. Only the last begins with "item_", so a prefix
    /// search on the item section finds one of the four.
    /// </summary>
    public static string HERO_HANDLER = "hero_handler";
    public static string ACCOUNT_HANDLER = "account_handler";
    public static string TARGET_ITEM_HANDLER = "target_item_handler";
    public static string ITEM_SORT_INDEX = "item_sort_index";
    /// <summary>
    /// "item_reward_action" here and "reward_item_action" in the reward action range have the same
    /// words in a different order. They are two distinct names, as are ITEM_ACTION and
    /// RANDOM_ITEM_ACTION.
    /// </summary>
    public static string ITEM_REWARD_ACTION = "item_reward_action";
    public static string ITEM_ACTION = "item_action";
    public static string RANDOM_ITEM_ACTION = "random_item_action";
    public static string ITEM_WEIGHT_LIST = "item_weight_list";
    public static string ITEM_COUNT = "item_count";
    public static string ITEM_FIGHT_SCORE = "item_fight_score";
    public static string ITEM_FIGHT_GOLD = "item_fight_gold";
    public static string ITEM_FIGHT_DIAMOND = "item_fight_diamond";
    public static string ITEM_HANDLER = "item_handler";
    public static string ITEM_TERM_ORDER = "item_term_order";
    /////////////////////////////////////////////////////////////////
    public static string LOTTERY_INDEX = "lottery_index";
    public static string LOTTERY_ENTRY = "lottery_entry";
    public static string LOTTERY_COST = "lottery_cost";
    public static string LOTTERY_CONDITION = "lottery_condition";
    public static string LOTTERY_EXCHANGE = "lottery_exchange";
    public static string EXCHANGE_GROUP = "exchange_group";
    public static string LOTTERY_WEIGHT = "lottery_weight";
    public static string LOTTERY_INCREASE_WEIGHT = "lottery_increase_weight";
    public static string LOTTERY_INCREASE_INTERVAL = "lottery_increase_interval";
    /// <summary>
    /// DECREASE_ACCOUNT_ATTR and DECREASE_ACCOUNT_ATTR_REWARD in the reward action range differ
    /// only by the trailing _reward. The shorter string is a prefix of the longer.
    /// </summary>
    public static string DECREASE_ACCOUNT_ATTR = "decrease_account_attr";
    /////////////////////////////////////////////////////////////////
    public static string MARCOS_DEFINE = "marcos_define";
    public static string MARCOS_NAME = "marcos_name";
    public static string MARCOS_VALUE = "marcos_value";
    public static string MARCOS_ALIAS = "marcos_alias";
    public static string MODULE_DEFINE = "module_define";
    public static string TARGET_ACCOUNT_ID = "target_account_id";
    public static string HOTWEEN_CALL_LAYOUT_OBJECT_NAME = "hotween_call_layout_object_name";
    /////////////////////////////////////////////////////////////////
    public static string PET_DEFINE = "pet_define";
    public static string PET_RULER = "pet_ruler";
    public static string PET_INDEX = "pet_index";
    public static string PET_LEVEL = "pet_level";
    public static string PET_SORT_INDEX = "pet_sort_index";

    public static string PET_SIN_FILE = "pet_sin_file";
    public static string PET_SMALL_ICON = "pet_small_icon";
    public static string PET_BIG_ICON = "pet_big_icon";
    public static string PET_STYLE = "pet_style";
    public static string PET_SKILL_ENTRY = "pet_skill_entry";
    public static string PET_NAME = "pet_name";
    public static string PET_QUALITY = "pet_quality";
    public static string PET_SKILL_INDEX = "pet_skill_index";
    public static string PET_INTRODUCE = "pet_introduce";

    /// <summary>
    /// All five PET_STYLE_ strings begin with PET_STYLE's own text, "pet_style". A
    /// StartsWith("pet_style") test matches six names, including PET_STYLE_ALL. An equality test
    /// matches one.
    /// </summary>
    public static string PET_STYLE_XIAOFU = "pet_style_xiaofu";
    public static string PET_STYLE_DAXIONG = "pet_style_daxiong";
    public static string PET_STYLE_PANGHU = "pet_style_panghu";
    public static string PET_STYLE_JINGXIANG = "pet_style_jingxiang";
    public static string PET_STYLE_ALL = "pet_style_all";

    /// <summary>
    /// The three PET_QUALITY_ names share the "pet_quality" prefix with PET_QUALITY. The QUALITY_
    /// section further down starts with "quality_" and does not overlap them.
    /// </summary>
    public static string PET_QUALITY_A = "pet_quality_a";
    public static string PET_QUALITY_B = "pet_quality_b";
    public static string PET_QUALITY_C = "pet_quality_c";
    /////////////////////////////////////////////////////////////////
    public static string QUALITY_DEFINE = "quality_define";
    public static string QUALITY_LEVEL = "quality_level";
    public static string QUALITY_INDEX = "quality_index";
    public static string QUALITY_BG_IMAGE = "quality_bg_image";
    public static string QUALITY_FG_IMAGE = "quality_fg_image";
    public static string QUALITY_DATA = "quality_data";

    /////////////////////////////////////////////////////////////////
    public static string REWARD_DEFINE = "reward_define";
    public static string REWARD_INDEX = "reward_index";
    /// <summary>
    /// REWRAD_DESCRIBE here and REWARD_DESCRIBE further down are two fields with different strings,
    /// "rewrad_describe" and "reward_describe". Text matched against one never equals the other, so
    /// the choice between them has to stay consistent.
    /// </summary>
    public static string REWRAD_DESCRIBE = "rewrad_describe";
    public static string REWARD_ACTION = "reward_action";
    public static string REWARD_DATA = "reward_data";
    /////////////////////////////////////////////////////////////////
    public static string REWARD_ACTION_START = "reward_action_start";
    /// <summary>
    /// Twelve reward action names lie between REWARD_ACTION_START and REWARD_ACTION_END. They begin
    /// with seven different leading words: account, increase, reward, set, decrease, use and
    /// lottery. So no shared prefix picks them out; only the marker pair groups them.
    /// </summary>
    public static string ACCOUNT_RANDOM_REWARD = "account_random_reward";
    public static string INCREASE_ACCOUNT_ATTR_REWARD = "increase_account_attr_reward";
    public static string ACCOUNT_HERO_ATTR_REWARD = "account_hero_attr_reward";
    public static string REWARD_HERO_ACTION = "reward_hero_action";
    public static string REWARD_ITEM_ACTION = "reward_item_action";
    public static string REWARD_PET_ACTION = "reward_pet_action";
    public static string ACCOUNT_NONE_REWARD = "account_none_reward";
    public static string INCREASE_ACCOUNT_FORMULA_ATTR_REWARD = "increase_account_formula_attr_reward";
    public static string SET_ACCOUNT_ATTR_REWARD = "set_account_attr_reward";
    public static string DECREASE_ACCOUNT_ATTR_REWARD = "decrease_account_attr_reward";
    public static string USE_OTHER_REWARD = "use_other_reward";
    public static string LOTTERY_REWARD = "lottery_reward";
    public static string REWARD_ACTION_END = "reward_action_end";
    /////////////////////////////////////////////////////////////////
    public static string ITEM_DATA_LIST = "item_data_list";
    public static string HERO_ENTRY_LIST = "hero_entry_list";
    public static string PET_DATA_LIST = "pet_data_list";
    /////////////////////////////////////////////////////////////////
    public static string REWARD_PRICE = "reward_price";
    public static string REWARD_TITLE = "reward_title";
    public static string REWARD_DESCRIBE = "reward_describe";
    public static string REWARD_WEIGHT_LIST = "reward_weight_list";
    public static string REWARD_TOTAL_WEIGHT = "reward_total_weight";
    /////////////////////////////////////////////////////////////////
    public static string SKILL_DEFINE = "skill_define";
    public static string SKILL_INDEX = "skill_index";
    public static string SKILL_LEVEL = "skill_level";
    public static string SKILL_NAME = "skill_name";
    public static string SKILL_TIPS = "skill_tips";
    public static string SKILL_TIPS_EX = "skill_tips_ex";
    public static string SKILL_TIPS_ANI = "skill_tips_ani";
    public static string SKILL_INTRODUCE = "skill_introduce";
    public static string SKILL_CD_TIME_DESCRIBE = "skill_cd_time_describe";
    public static string SKILL_CD_TIME_DESCRIBE_EX = "skill_cd_time_describe_ex";
    public static string SKILL_LEVEL_INTRODUCE = "skill_level_introduce";
    public static string SKILL_LEVEL_INFO = "skill_level_info";
    public static string SKILL_HP = "skill_hp";
    /// <summary>
    /// The three skill values are numbered one to three, and there is no bare SKILL_VALUE string,
    /// so each must be named with its digit.
    /// </summary>
    public static string SKILL_VALUE1 = "skill_value1";
    public static string SKILL_VALUE2 = "skill_value2";
    public static string SKILL_VALUE3 = "skill_value3";
    public static string SKILL_UPGRADE_COST_DIAMOND = "skill_upgrade_cost_diamond";
    public static string SKILL_UPGRADE_COST_GOLD = "skill_upgrade_cost_gold";
    public static string SKILL_STRENGTH_UPPER = "skill_strength_upper";
    public static string SKILL_BOSS_CHALLENGE_VALUE = "skill_boss_challenge_value";
    public static string SKILL_SPEED_VALUE = "skill_speed_value";
    public static string SKILL_DROP_JUMP_FLAG = "skill_drop_jump_flag";
    public static string SKILL_INFO_UNIT = "skill_info_unit";
    public static string SKILL_POST_ACTION = "skill_post_action";
    public static string SKILL_JUMP_NUM = "skill_jump_num";
    public static string SKILL_OUT_HURT = "skill_out_hurt";
    public static string SKILL_RELIVE_STRENGTH = "skill_relive_strength";
    public static string SKILL_SHOW_INDEX = "skill_show_index";
    public static string SKILL_SHOW_POSITION = "skill_show_position";
    /// <summary>
    /// "skill_tip_ani" here and SKILL_TIPS_ANI, "skill_tips_ani", differ by one letter and are
    /// separate names. The same is true of SKILL_TIPS beside SKILL_TIPS_EX.
    /// </summary>
    public static string SKILL_TIP_ANI = "skill_tip_ani";
    /////////////////////////////////
    public static string TASK_DEFINE = "task_define";
    public static string TASK_INDEX = "task_index";
    public static string TASK_NAME = "task_name";
    public static string TASK_SORT = "task_sort";
    public static string NEXT_TASK_INDEX = "next_task_index";
    public static string TASK_RULER = "task_ruler";
    public static string TASK_CHECKER = "task_checker";
    public static string TASK_REWARD = "task_reward";
    /// <summary>
    /// This range holds 13 names and is a different list from the 25-name fight ranges. It has
    /// REWARD_SPECIAL_GOLD and lacks strength relive, destroy, reward diamond and the later
    /// counters. The lists do not line up by position: the 4th name here is
    /// TASK_FIGHT_USE_TOOLS_LIST, while the 4th in the others is strength relive times.
    /// </summary>
    public static string TASK_FIGHT_START = "task_fight_start";
    public static string TASK_FIGHT_SCORE = "task_fight_score";
    public static string TASK_FIGHT_TOOLS_RELIVE_TIMES = "task_fight_tools_relive_times";
    public static string TASK_FIGHT_DIAMOND_RELIVE_TIMES = "task_fight_diamond_relive_times";
    public static string TASK_FIGHT_USE_TOOLS_LIST = "task_fight_use_tools_list";
    public static string TASK_FIGHT_REWARD_TOOLS = "task_fight_reward_tools";
    public static string TASK_FIGHT_DISTANCE = "task_fight_distance";
    public static string TASK_FIGHT_DROP_TIMES = "task_fight_drop_times";
    public static string TASK_FIGHT_COLLISION_TIMES = "task_fight_collision_times";
    public static string TASK_FIGHT_JUMP_TIMES = "task_fight_jump_times";
    public static string TASK_FIGHT_REWARD_GOLD = "task_fight_reward_gold";
    public static string TASK_FIGHT_REWARD_SPECIAL_GOLD = "task_fight_reward_special_gold";
    public static string TASK_FIGHT_USE_SKILL_TIMES = "task_fight_use_skill_times";
    public static string TASK_FIGHT_BOSS_CARNIVAL_TIMES = "task_fight_boss_carnival_times";
    public static string TASK_FIGHT_END = "task_fight_end";
    /// <summary>
    /// Seven regular names follow. The first is TASK_FOREVER_GAME_TIMES, where the account regular
    /// ranges begin with gate game and endless game counts, so these do not line up with the
    /// 14-name ranges either.
    /// </summary>
    public static string TASK_REGULAR_START = "task_regular_start";
    public static string TASK_FOREVER_GAME_TIMES = "task_forever_game_times";
    public static string TASK_UPGRADE_HERO_TIMES = "task_upgrade_hero_times";
    public static string TASK_UPGRADE_PET_TIMES = "task_upgrade_pet_times";
    public static string TASK_COST_GOLD = "task_cost_gold";
    public static string TASK_COST_DIAMOND = "task_cost_diamond";
    public static string TASK_BUY_MARKET_TOOLS = "task_buy_market_tools";
    public static string TASK_FINISH_GATE_TIMES = "task_finish_gate_times";
    public static string TASK_REGULAR_END = "task_regular_end";
    /////////////////
    public static string TASK_STYLE = "task_style";
    /// <summary>
    /// Unlike the pet styles, these style names do not extend TASK_STYLE's text:
    /// "random_task_style" and "regular_task_style" end with "task_style" rather than starting with
    /// it. A StartsWith("task_style") test matches only TASK_STYLE.
    /// </summary>
    public static string RANDOM_TASK_STYLE = "random_task_style";

    public static string REGULAR_TASK_STYLE = "regular_task_style";
    /////////////////////////////////////////////////////////////////
    public static string MARKET_DEFINE = "market_define";
    public static string MARKET_STYLE = "market_style";
    public static string MARKET_ENTRY_LIST = "market_entry_list";
    public static string MARKET_ENTRY = "market_entry";
    public static string MARKET_HANDLER = "market_handler";
    public static string MARKET_COIN = "market_coin";
    public static string MARKET_PRICE = "market_price";
    public static string MARKET_ICON = "market_icon";
    public static string MARKET_NAME = "market_name";
    public static string GOODS_ID = "goods_id";
    /////////////////////////////////////////////////////////////////
    //常量定义
    public static string LEVEL_DEFINE = "level_define";
    public static string LEVEL_KEY = "level_key";
    public static string LEVEL_INFO = "level_info";
    /////////////////////////////////////////////////////////////////
    public static string MAIL_TITLE = "mail_title";
    public static string MAIL_DESCRIBE = "mail_describe";
    public static string MAIL_STYLE = "mail_style";
    /////////////////////////////////////////////////////////////////
    public static string DAY_INDEX = "day_index";
    public static string LOGIN_REWARD = "login_reward";

    public static string NOTICE_NAME = "notice_name";
    public static string NOTICE_VALUE = "notice_value";
    /////////////////////////////////////////////////////////////////
    public static string GUIDE_INDEX = "guide_index";
    /// <summary>
    /// The guide names mix coordinate and size pairs (POS, CONTENT and CURSOR), _STYLE names and
    /// _ACTION names. START_GAME_ACTION, FIGHT_GUIDE_ACTION and CLOSE_FIRST_GUIDE_ACTION belong to
    /// this group rather than to the fight post or reward action ranges.
    /// </summary>
    public static string NEXT_GUIDE_INDEX = "next_guide_index";
    public static string GUIDE_CONTENT = "guide_content";
    public static string GUIDE_POS_X = "guide_pos_x";
    public static string GUIDE_POS_Y = "guide_pos_y";
    public static string PRE_GUIDE_ACTION = "pre_guide_action";
    public static string POST_GUIDE_ACTION = "post_guide_action";
    public static string GUIDE_STYLE = "guide_style";
    public static string LEFT_GUIDE_STYLE = "left_guide_style";
    public static string DOWN_GUIDE_STYLE = "down_guide_style";
    public static string SHOW_LAYOUT_ACTION = "show_layout_action";
    public static string CLICK_TARGET_ACTION = "click_target_action";
    public static string GUIDE_CONTENT_X = "guide_content_x";
    public static string GUIDE_CONTENT_Y = "guide_content_y";
    public static string HIDE_LAYOUT_ACTION = "hide_layout_action";
    public static string FIGHT_GUIDE_ACTION = "fight_guide_action";
    public static string START_GAME_ACTION = "start_game_action";
    public static string GUIDE_CLICK_ANYWHERE = "guide_click_anywhere";
    public static string GUIDE_CONTENT_STYLE = "guide_content_style";
    public static string CLOSE_FIRST_GUIDE_ACTION = "close_first_guide_action";
    public static string GUIDE_DULA_FRAME = "guide_dula_frame";//第一次引导的动画效果数
    public static string GUIDE_CURSOR_W = "guide_cursor_w";
    public static string GUIDE_CURSOR_H = "guide_cursor_h";
    /////////////////////////////////////////////////////////////////
    public static string LOADING_ACTIVITY_CONFIG_FLAG = "loading_activity_config_flag";
    /// <summary>
    /// The seven LOADING_ names before LOADING_INDEX all end in _FLAG. LOADING_INDEX shares the
    /// prefix but not the suffix.
    /// </summary>
    public static string LOADING_ACTIVITY_TIME_FLAG = "loading_activity_time_flag";
    public static string LOADING_MARKET_CONFIG_FLAG = "loading_market_config_flag";
    public static string LOADING_BILLBOARD_FLAG = "loading_billboard_flag";
    public static string LOADING_GLOBALS_FLAG = "loading_globals_flag";
    public static string LOADING_LIMIT_ACTIVITY_CONFIG_FLAG = "loading_limit_activity_config_flag";
    public static string LOADING_LIMIT_ACTIVITY_TIME_FLAG = "loading_limit_activity_time_flag";

    public static string LOADING_INDEX = "loading_index";
    /////////////////////////////////////////////////////////////////
    public static string PASSPORT_COOKIE = "passport_cookie";
    /// <summary>
    /// The passport names follow the account layout on a smaller scale. Cookie, daily and session
    /// ranges each sit between their own _START and _END pair, while PASSPORT_ACCOUNT and
    /// PLATFORM_NAME lie outside them. Unlike cookie and daily, session has no bare
    /// PASSPORT_SESSION name.
    /// </summary>
    public static string PASSPORT_DAILY = "passport_daily";
    public static string PASSPORT_ACCOUNT = "passport_account";
    public static string PLATFORM_NAME = "platform_name";

    /// <summary>
    /// Seven names lie inside the passport cookie range. PASSPORT_COOKIE_LOG_SERIAL_NUMBER_UPPER is
    /// distinct from ACCOUNT_COOKIE_LOG_SERIAL_NUMBER, and PASSPORT_COOKIE_COUPON_DICT from
    /// ACCOUNT_SESSION_COUPON_DICT.
    /// </summary>
    public static string PASSPORT_COOKIE_START = "passport_cookie_start";
    public static string PASSPORT_COOKIE_LAST_RESET_DAILY_TIME = "passport_cookie_last_reset_daily_time";
    public static string PASSPORT_COOKIE_MONTH_CARD_FLAG = "passport_cookie_month_card_flag";
    public static string PASSPORT_COOKIE_COUPON_DICT = "passport_cookie_coupon_dict";
    public static string PASSPORT_COOKIE_LOG_DICT = "passport_cookie_log_dict";
    public static string PASSPORT_COOKIE_LOG_SERIAL_NUMBER_UPPER = "passport_cookie_log_serial_number_upper";
    public static string PASSPORT_COOKIE_LOTTERY_POINT_DICT = "passport_cookie_lottery_point_dict";
    public static string PASSPORT_COOKIE_LOTTERY_ROUND_DICT = "passport_cookie_lottery_round_dict";
    public static string PASSPORT_COOKIE_END = "passport_cookie_end";

    /// <summary>
    /// No names lie between the passport daily markers, so this range is empty, like the account
    /// month range.
    /// </summary>
    public static string PASSPORT_DAILY_START = "passport_daily_start";
    public static string PASSPORT_DAILY_END = "passport_daily_end";

    /// <summary>
    /// The passport session range holds one name, the freeze check time. The names after
    /// PASSPORT_SESSION_END are outside every passport range.
    /// </summary>
    public static string PASSPORT_SESSION_START = "passport_session_start";
    public static string PASSPORT_SESSION_FREEZE_CHECK_TIME = "passport_session_freeze_check_time";
    public static string PASSPORT_SESSION_END = "passport_session_end";
    /// <summary>
    /// The OVERALL_ names repeat the daily, cookie and session container words with an "overall_"
    /// lead, so they never equal the account or passport names. The returning names after them also
    /// sit inside no marker pair.
    /// </summary>
    public static string OVERALL_LAST_REFRESH_TIME = "overall_last_refresh_time";
    public static string OVERALL_DATA = "overall_data";
    public static string OVERALL_DAILY = "overall_daily";
    public static string OVERALL_COOKIE = "overall_cookie";
    public static string OVERALL_SESSION = "overall_session";
    public static string RETURNING_DATA = "returning_data";
    public static string RETURNING_INDEX = "returning_index";
    /////////////////////////////////////////////////////////////////
    public static string INSTANCE_INDEX = "instance_index";
    public static string INSTANCE_NAME = "instance_name";
    public static string INSTANCE_X = "instance_x";
    public static string INSTANCE_Y = "instance_y";
    public static string INSTANCE_REWARD = "instance_reward";
    public static string INSTANCE_ICON = "instance_icon";
    public static string INSTANCE_COST = "instance_cost";
    public static string INSTANCE_COST_ITEM = "instance_cost_item";
    /// <summary>
    /// Five numbered checker names plus INSTANCE_CHECKER_INDEX. All six strings begin with
    /// "instance_checker", so a prefix test on it also matches the index name.
    /// </summary>
    public static string INSTANCE_CHECKER1 = "instance_checker1";
    public static string INSTANCE_CHECKER2 = "instance_checker2";
    public static string INSTANCE_CHECKER3 = "instance_checker3";
    public static string INSTANCE_CHECKER4 = "instance_checker4";
    public static string INSTANCE_CHECKER5 = "instance_checker5";
    public static string INSTANCE_CHECKER_INDEX = "instance_checker_index";

    /////////////////////////////////////////////////////////////////
    public static string CARNIVAL_INDEX = "carnival_index";
    public static string CARNIVAL_WEIGHT_LIST = "carnival_weight_list";
    public static string CARNIVAL_CHECK_LIST = "carnival_check_list";
    /// <summary>
    /// Twelve numbered weight names, CARNIVAL_WEIGHT1 to CARNIVAL_WEIGHT12, lie between
    /// CARNIVAL_WEIGHT_START and CARNIVAL_WEIGHT_END. A StartsWith("carnival_weight") test also
    /// matches both markers and CARNIVAL_WEIGHT_LIST, which gives 15 strings, of which only 12 are
    /// numbered.
    /// </summary>
    public static string CARNIVAL_WEIGHT_START = "carnival_weight_start";
    public static string CARNIVAL_WEIGHT1 = "carnival_weight1";
    public static string CARNIVAL_WEIGHT2 = "carnival_weight2";
    public static string CARNIVAL_WEIGHT3 = "carnival_weight3";
    public static string CARNIVAL_WEIGHT4 = "carnival_weight4";
    public static string CARNIVAL_WEIGHT5 = "carnival_weight5";
    public static string CARNIVAL_WEIGHT6 = "carnival_weight6";
    public static string CARNIVAL_WEIGHT7 = "carnival_weight7";
    public static string CARNIVAL_WEIGHT8 = "carnival_weight8";
    public static string CARNIVAL_WEIGHT9 = "carnival_weight9";
    /// <summary>
    /// Sorted by ordinal string comparison, "carnival_weight10" comes before "carnival_weight2",
    /// and "carnival_weight10".StartsWith("carnival_weight1") is true. Numbered names therefore
    /// need their digits compared as numbers, or the order runs 1, 10, 11, 12, 2 and so on.
    /// </summary>
    public static string CARNIVAL_WEIGHT10 = "carnival_weight10";
    public static string CARNIVAL_WEIGHT11 = "carnival_weight11";
    public static string CARNIVAL_WEIGHT12 = "carnival_weight12";
    public static string CARNIVAL_WEIGHT_END = "carnival_weight_end";
    public static string CARNIVAL_PERCENT = "carnival_percent";
    public static string CARNIVAL_PERCENT_CUMULATION = "carnival_percent_cumulation";
    /// <summary>
    /// CARNIVAL_TIMES, "carnival_times", and CARNIVAL_TIME, two lines below as "carnival_time",
    /// differ by one final letter. The shorter one is a prefix of the longer, so a prefix match on
    /// the shorter also takes the other.
    /// </summary>
    public static string CARNIVAL_TIMES = "carnival_times";
    public static string CARNIVAL_BOSS_PERCENT = "carnival_boss_percent";
    public static string CARNIVAL_TIME = "carnival_time";
    public static string CARNIVAL_GROUP_INDEX = "carnival_group_index";
    //关卡狂欢等级文件中的字段
    public static string CHECK_HERO_LEVEL1 = "check_hero_level1";
    public static string CHECK_HERO_LEVEL2 = "check_hero_level2";
    public static string CHECK_HERO_LEVEL3 = "check_hero_level3";
    public static string CHECK_HERO_LEVEL4 = "check_hero_level4";
    public static string CHECK_HERO_LEVEL5 = "check_hero_level5";
    public static string CHECK_HERO_LEVEL6 = "check_hero_level6";
    public static string CHECK_HERO_LEVEL7 = "check_hero_level7";
    public static string CHECK_HERO_LEVEL8 = "check_hero_level8";
    public static string CHECK_HERO_LEVEL9 = "check_hero_level9";
    /// <summary>
    /// The ten hero level checks have the same ordering trap as the carnival weights:
    /// "check_hero_level10" sorts between "check_hero_level1" and "check_hero_level2" by ordinal
    /// comparison.
    /// </summary>
    public static string CHECK_HERO_LEVEL10 = "check_hero_level10";
    /////////////////////////////////////////////////////////////////
    public static string CARNIVAL_LEVEL = "carnival_level";
    public static string CARNIVAL_GROUP = "carnival_group";
    /////////////////////////////////////////////////////////
    public static string ARENA_RANKING = "arena_ranking";
    /// <summary>
    /// Four numbered arena hero slots. ARENA_RANKING and ARENA_POINT here are distinct from
    /// ACCOUNT_COOKIE_ARENA_RANKING and ACCOUNT_COOKIE_ARENA_POINT in the cookie range.
    /// </summary>
    public static string ARENA_HERO_INDEX1 = "arena_hero_index1";
    public static string ARENA_HERO_INDEX2 = "arena_hero_index2";
    public static string ARENA_HERO_INDEX3 = "arena_hero_index3";
    public static string ARENA_HERO_INDEX4 = "arena_hero_index4";
    public static string ARENA_POINT = "arena_point";
    public static string ARENA_REWARD = "arena_reward";
    /// <summary>
    /// The first arena reward uses the KEY and VALUE pairing seen in the gate purpose names, plus
    /// the bare ARENA_FIRST_REWARD after them.
    /// </summary>
    public static string ARENA_FIRST_REWARD_KEY = "arena_first_reward_key";
    public static string ARENA_FIRST_REWARD_VALUE = "arena_first_reward_value";
    public static string ARENA_FIRST_REWARD = "arena_first_reward";
    /////////////////////////////////////////////////////////
    public static string ACHIEVE_DEFINE = "achieve_define";
    public static string ACHIEVE_INDEX = "achieve_index";
    public static string ACHIEVE_NAME = "achieve_name";
    public static string ACHIEVE_RULER = "achieve_ruler";
    public static string ACHIEVE_CHECKER = "achieve_checker";
    public static string ACHIEVE_REWARD = "achieve_reward";
    /// <summary>
    /// ACHIEVE_POINT and ACHIEVE_LEVEL are distinct from the cookie names
    /// ACCOUNT_COOKIE_ACHIEVE_POINT and ACCOUNT_COOKIE_ACHIEVE_LEVEL, and from
    /// ACCOUNT_SESSION_PRE_ACHIEVE_POINT.
    /// </summary>
    public static string ACHIEVE_POINT = "achieve_point";
    public static string ACHIEVE_INTRODUCE = "achieve_introduce";
    public static string ACHIEVE_LEVEL = "achieve_level";
    public static string PRE_ACHIEVE_INDEX = "pre_achieve_index";
    /////////////////////////////////////////////////////////
    public static string BUY_INDEX = "buy_index";
    /// <summary>
    /// The buy checker, reward and gift share BUY_INDEX's prefix. BUY_ID, declared with the gift
    /// paths further down, shares it as well, although it sits in a different group.
    /// </summary>
    public static string BUY_CHECKER = "buy_checker";
    public static string BUY_REWARD = "buy_reward";
    public static string BUY_GIFT = "buy_gift";
    /////////////////////////////////////////////////////////
    public static string IS_SUCCESS = "is_success";
    /////////////////////////////////////////////////////////
    public static string SERVER_TIME = "server_time";
    /////////////////////////////////////////////////////////
    public static string POWER_FLAG = "power_flag";
    /// <summary>
    /// POWER_FLAG, ACCOUNT_COOKIE_POWER_FLAG, FIGHT_POWER_FLAG and ACCOUNT_COOKIE_FIGHT_POWER_FLAG
    /// are four distinct strings that all end in "power_flag". Picking among them by suffix alone
    /// is ambiguous.
    /// </summary>
    public static string POWER_LOCK_ICON = "power_lock_icon";
    public static string POWER_UNLOCK_ICON = "power_unlock_icon";
    /////////////////////////////////////////////////////////
    public static string LAYOUT_FILE = "layout_file";
    public static string LAYOUT_INDEX = "layout_index";
    public static string LAYOUT_STYLE = "layout_style";
    public static string LAYOUT_NAME = "layout_name";
    /// <summary>
    /// WIDGET and PROPERTY have no section prefix. "widget" is a prefix of all eight WIDGET_
    /// strings, so StartsWith("widget") matches nine names. LAYOUT_DISPLAY_WIDGET and
    /// TRIGGER_GUIDE_WIDGET end with the word and are not matched.
    /// </summary>
    public static string WIDGET = "widget";
    public static string WIDGET_SKIN = "widget_skin";
    public static string WIDGET_NAME = "widget_name";
    public static string WIDGET_STYLE = "widget_style";
    public static string PROPERTY = "property";
    public static string PROPERTY_NAME = "property_name";
    public static string PROPERTY_VALUE = "property_value";
    public static string LAYOUT_SOUND = "layout_sound";
    public static string WIDGET_ROTATION = "widget_rotation";
    public static string WIDGET_X = "widget_x";
    public static string WIDGET_Y = "widget_y";
    public static string WIDGET_WIDTH = "widget_width";
    public static string WIDGET_HEIGHT = "widget_height";
    public static string LAYOUT_ZOOM_FLAG = "layout_zoom_flag";
    public static string LAYOUT_DISPLAY_TYPE = "layout_display_type";
    public static string LAYOUT_DISPLAY_WIDGET = "layout_display_widget";
    public static string EXECUTE_TIME = "execute_time";
    public static string LAYOUT_HOTWEEN_INIT_SCALE = "layout_hotween_init_scale";
    public static string LAYOUT_HOTWEEN_OFFSET_POSITION = "layout_hotween_offset_position";
    public static string LAYOUT_DISPLAY_DELAY_TIME = "layout_display_delay_time";

    ////////////////////////////////////////////////////////
    public static string SMALL_GIFT_PATH = "small_gift_path";
    public static string BIG_GIFT_PATH = "big_gift_path";
    public static string GIFT_SHADER_PATH = "gift_shader_path";
    public static string BUY_ID = "buy_id";
    public static string PRIORITY = "priority";
    //////////////////////////////////////////////////////
    public static string TRIGGER_GUIDE_WIDGET = "trigger_guide_widget";
    /// <summary>
    /// PLATFORM_ID here and PLATFORM_NAME in the passport names are separate strings; only the
    /// platform word is shared.
    /// </summary>
    public static string PLATFORM_ID = "platform_id";
    ///////////////////////////////////////
    public static string ACTION_LOG = "action_log";
    /// <summary>
    /// The log names LOG_SOURCE and LOG_CMD are bare forms of ACCOUNT_SESSION_LOG_SOURCE and
    /// ACCOUNT_SESSION_LOG_CMD, with different strings. HERO_LEVEL_LIST, HERO_PET_DICT and
    /// HERO_INDEX_LIST belong to this group, not the hero section, though they share its prefix.
    /// </summary>
    public static string LOG_DATE_TIME = "log_date_time";
    public static string LOG_SOURCE = "log_source";
    public static string COST_ATTR_KEY = "cost_attr_key";
    public static string COST_ATTR_VALUE = "cost_attr_value";
    public static string GOODS_PRICE = "goods_price";
    public static string HERO_LEVEL_LIST = "hero_level_list";
    public static string HERO_PET_DICT = "hero_pet_dict";
    public static string PRE_LAYOUT_INDEX = "pre_layout_index";
    public static string GOODS_NAME = "goods_name";
    public static string LOG_CMD = "log_cmd";
    public static string HERO_INDEX_LIST = "hero_index_list";
    public static string LOG_STYLE_DICT = "log_style_dict";

    /// <summary>
    /// Five names begin with "exchange_goods": the four with suffixes and the bare EXCHANGE_GOODS
    /// below them. EXCHANGE_GROUP in the lottery section does not, and neither does
    /// GIFT_EXCHANGE_GOODS.
    /// </summary>
    public static string EXCHANGE_GOODS_INDEX = "exchange_goods_index";
    public static string EXCHANGE_GOODS_INTERDUCE = "exchange_goods_interduce";
    public static string EXCHANGE_GOODS_NAME = "exchange_goods_name";
    public static string EXCHANGE_GOODS_ICON = "exchange_goods_icon";
    public static string EXCHANGE_GOODS = "exchange_goods";

    /// <summary>
    /// GIFT_EXCHANGE_GOODS stands alone at the end. The cookie gift exchange start time, state and
    /// ticket names begin with "account_cookie_gift_exchange", so none of them equals this string.
    /// </summary>
    public static string GIFT_EXCHANGE_GOODS = "gift_exchange_goods";
}
