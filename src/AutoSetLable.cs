/*
 * Fills a UILabel with one value picked by the property setting. Saved player data comes from
 * DataRWiter, static settings from Configer, and name lists plus rank, task and mission queries
 * from SourcesManager. arg selects the tier, list entry or rank row. Start fills the label once,
 * and later changes show only when Refresh is called again.
 */
using System;
using static Config;
using UnityEngine;

public class AutoSetLable : MonoBehaviour
{
    public UILabel value;
    public LabelOfData property;
    /// <summary>
    /// Zero-based index. The tier cases add 1 when building config keys, so arg 0 reads the first
    /// tier's entries.
    /// </summary>
    public int arg;

    void Start()
    {
        Refresh();
    }

    public void Refresh()
    {
        SourcesManager mgr = SourcesManager.Instance;

        // Casts such as (short), (float) and (int) unbox the returned objects, so each stored
        // value must be boxed as exactly that type or the cast throws InvalidCastException.
        switch (property)
        {
            case LabelOfData.DIAMOND:
                value.text = DataRWiter.GetData("dr_资源_钻石").ToString();
                break;
            case LabelOfData.DIAMOND_PRODUCT:
                // The key is a fixed prefix, the tier number and a suffix. For arg 2 the tier
                // segment is 3, and the label shows "x" followed by the configured amount.
                value.text = String.Format("x{0}", Configer.GetConfig(
                    "data_资源_钻石_" + (arg + 1) + "档_数量.i").ToString());
                break;
            case LabelOfData.DIAMOND_PRODUCT_PRICE:
                value.text = Configer.GetConfig("data_资源_钻石_" + (arg + 1) + "档_花费.i").ToString();
                break;



            case LabelOfData.COIN:
                value.text = DataRWiter.GetData("dr_资源_钱币").ToString();
                break;
            case LabelOfData.COIN_PRODUCT:
                value.text = String.Format("x{0}", Configer.GetConfig(
                    "data_资源_钱币_" + (arg + 1) + "档_数量.i").ToString());
                break;
            case LabelOfData.COIN_PRODUCT_PRICE:
                value.text = Configer.GetConfig("data_资源_钱币_" + (arg + 1) + "档_花费.i").ToString();
                break;

            case LabelOfData.ENERGY:
                // The value is stored as a float and floored for display, so 4.7 shows as 4.
                float e = (float)DataRWiter.GetData("dr_资源_铜锣烧");
                int num_e = Mathf.FloorToInt(e);
                value.text = num_e.ToString();
                break;
            case LabelOfData.ENERGY_PRODUCT:
                value.text = String.Format("x{0}", Configer.GetConfig(
                    "data_资源_铜锣烧_" + (arg + 1) + "档_数量.i").ToString());
                break;
            case LabelOfData.ENERGY_PRODUCT_PRICE:
                value.text = Configer.GetConfig("data_资源_铜锣烧_" + (arg + 1) + "档_花费.i").ToString();
                break;
            case LabelOfData.ENERGY_BACK_COUNT_TIME:
                break;
            case LabelOfData.SHOP_ITEM_NAME:
                // All shop cases index shop_item_name by arg and build their keys from that name,
                // so an arg outside the array throws.
                value.text = mgr.shop_item_name[arg];
                break;
            case LabelOfData.SHOP_ITEM_PRICE:
                value.text = Configer.GetConfig("data_商城物品_" + mgr.shop_item_name[arg] + "_购买所需_数量.i").ToString();
                break;
            case LabelOfData.SHOP_ITEM_DESCRIPTION:
                string key = "data_商城物品_" + mgr.shop_item_name[arg];
                // The configured description is used as a format string, and the parameter value
                // fills {0}. A placeholder beyond the supplied argument makes String.Format throw
                // FormatException.
                value.text = String.Format(
                Configer.GetConfig(key + "_作用描述.st").ToString(), Configer.GetConfig(key + "_作用参数.f"));
                break;
            case LabelOfData.SHOP_ITEM_COUNT:
                value.text = DataRWiter.GetData("dr_商城物品_" + mgr.shop_item_name[arg] + "_个数").ToString();
                break;

            case LabelOfData.ROLE_LEVEL:
                value.text = string.Format("Lv.{0}",
                             DataRWiter.GetData("dr_人物_" + mgr.char_name[arg] + "_等级").ToString());
                break;

            case LabelOfData.ROLE_NAME:
                value.text = mgr.char_name[arg];
                break;

            case LabelOfData.ROLE_SKILL:
                value.text = Configer.GetConfig("data_人物_" + mgr.char_name[arg] + "_技能名.st").ToString();
                break;

            case LabelOfData.ROLE_SKILL_INFO:
                // Levels below 1, such as 0, are raised to 1, so the level-1 skill parameters
                // still fill the description.
                short sk_lv = (short)DataRWiter.GetData("dr_人物_" + mgr.char_name[arg] + "_等级");
                if (sk_lv < 1)
                {
                    sk_lv = 1;
                }

                // These two level-specific parameters fill {0} and {1} of the skill description
                // format string.
                object skill_name_1 = Configer.GetConfig("data_人物_" + mgr.char_name[arg] + "_" + sk_lv + "级_技能参数.f");
                object skill_name_2 = Configer.GetConfig("data_人物_" + mgr.char_name[arg] + "_" + sk_lv + "级_技能参数2.f");
                value.text = String.Format(
                    Configer.GetConfig("data_人物_" + mgr.char_name[arg] + "_技能描述.st").ToString(), skill_name_1, skill_name_2);
                break;

            case LabelOfData.ROLE_DESCRIPTION:
                value.text = Configer.GetConfig("data_人物_" + mgr.char_name[arg] + "_人物描述.st").ToString();
                break;

            case LabelOfData.ROLE_UNLOCK_NEED:
                value.text = Configer.GetConfig("data_人物_" + mgr.char_name[arg] + "_1级_购买所需_数量.i").ToString();
                break;

            case LabelOfData.ROLE_UPGADE_NEED:
                short now_lvup = (short)DataRWiter.GetData("dr_人物_" + mgr.char_name[arg] + "_等级");
                // The maximum level must be boxed as an int. At that level the label is cleared.
                // Otherwise it shows the cost for the next level, so level 3 reads the key with a
                // 4 segment.
                if ((int)Configer.GetConfig("data_人物_" + mgr.char_name[arg] + "_最高等级.b") == now_lvup)
                {
                    value.text = String.Empty;
                }
                else
                {
                    value.text = Configer.GetConfig("data_人物_" + mgr.char_name[arg] + "_" + (now_lvup + 1) + "级_升级所需_数量.i").ToString();
                }
                break;

            case LabelOfData.ROLE_FULL_LEVEL_NEED:
                value.text = "???";
                break;

            case LabelOfData.HIMI_ITEM:
                value.text = mgr.himi_item_name[arg];
                break;

            case LabelOfData.HIMI_ITEM_FEATURE:
                value.text =
                    Configer.GetConfig("data_秘密道具_" + mgr.himi_item_name[arg] + "_能力描述.st").ToString();
                break;

            case LabelOfData.HIMI_ITEM_INFO:
                // Uses the same lower clamp as the role skill info, so a level of 0 shows the
                // level-1 ability numbers.
                short now_himi_lv = (short)DataRWiter.GetData("dr_秘密道具_" + mgr.himi_item_name[arg] + "_等级");
                if (now_himi_lv < 1)
                {
                    now_himi_lv = 1;
                }
                float skill_mp_1 = (float)Configer.GetConfig("data_秘密道具_" + mgr.himi_item_name[arg] + "_" + now_himi_lv + "级_能力参数.f");
                float skill_mp_2 = (float)Configer.GetConfig("data_秘密道具_" + mgr.himi_item_name[arg] + "_" + now_himi_lv + "级_能力参数2.f");
                // The format string comes from the item's activation-time text and is filled with
                // the current level's two ability parameters.
                value.text = string.Format(Configer.GetConfig("data_秘密道具_" + mgr.himi_item_name[arg] + "_发动时间.st").ToString(),
                    skill_mp_1, skill_mp_2);
                break;

            case LabelOfData.HIMI_ITEM_INFO_NEXT_LV:
                now_himi_lv = (short)DataRWiter.GetData("dr_秘密道具_" + mgr.himi_item_name[arg] + "_等级");
                if (now_himi_lv < 1)
                {
                    now_himi_lv = 1;
                }

                // Previews the next level. The label is empty at the maximum level; otherwise the
                // level+1 parameters go into the same format string.
                if ((int)Configer.GetConfig("data_秘密道具_" + mgr.himi_item_name[arg] + "_最高等级.b") == now_himi_lv)
                {
                    value.text = string.Empty;
                }
                else
                {
                    float skill_mp_next_lv1 = (float)Configer.GetConfig("data_秘密道具_" + mgr.himi_item_name[arg] + "_" + (now_himi_lv + 1) + "级_能力参数.f");
                    float skill_mp_next_lv2 = (float)Configer.GetConfig("data_秘密道具_" + mgr.himi_item_name[arg] + "_" + (now_himi_lv + 1) + "级_能力参数2.f");
                    value.text = string.Format(Configer.GetConfig("data_秘密道具_" + mgr.himi_item_name[arg] + "_发动时间.st").ToString(),
                        skill_mp_next_lv1, skill_mp_next_lv2);
                }
                break;

            case LabelOfData.HIMI_ITEM_SHOW_ANIMA_TEXT:
                value.text =
                     Configer.GetConfig("data_秘密道具_" + mgr.himi_item_name[arg] + "_能力演示描述.st").ToString();
                break;

            case LabelOfData.HIMI_ITEM_DESCRIPTION:
                value.text =
                   Configer.GetConfig("data_秘密道具_" + mgr.himi_item_name[arg] + "_道具描述.st").ToString();
                break;

            case LabelOfData.HIMI_ITEM_UNLOCK_NEED:
                value.text =
                   Configer.GetConfig(
                   "data_秘密道具_" + mgr.himi_item_name[arg] + "_1级_购买所需_数量.i").ToString();
                break;

            case LabelOfData.HIMI_ITEM_UPGRADE_NEED:
                // The level is not clamped here, so a stored level of 0 reads the level-1 upgrade
                // cost key.
                now_himi_lv = (short)DataRWiter.GetData("dr_秘密道具_" + mgr.himi_item_name[arg] + "_等级");
                if ((int)Configer.GetConfig("data_秘密道具_" + mgr.himi_item_name[arg] + "_最高等级.b") == now_himi_lv)
                {
                    value.text = string.Empty;
                }
                else
                {
                    value.text =
                        Configer.GetConfig(
                        "data_秘密道具_" + mgr.himi_item_name[arg] + "_" + (now_himi_lv + 1) + "级_升级所需_数量.i").ToString();
                }

                break;

            case LabelOfData.HIMI_ITEM_LEVEL:
                // Shows the stored level as is, with no +1, unlike RANK_CHAR_LV.
                value.text = string.Format("Lv.{0}",
                    (short)DataRWiter.GetData("dr_秘密道具_" + mgr.himi_item_name[arg] + "_等级"));
                break;

            case LabelOfData.NEW_HIMI_ITEM_COUNT:
                short count = (short)DataRWiter.GetData("dr_秘密道具_新加入_个数");
                // A zero count hides the whole label object instead of showing 0. This method
                // never sets it active again, so once hidden it stays hidden until something else
                // activates it.
                if (count > 0)
                {
                    value.text = count.ToString();
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;


			case LabelOfData.RANK_NUM:
			{
                // Rows 0 to 2 get empty text, which matches RANK_CROWN in AutoSetXNSpriteOnIcon
                // showing a crown only for those args. Later rows show their one-based rank, so
                // arg 3 shows "4".
                if (arg > 2)
                {
                    value.text = (arg + 1).ToString();
                }
                else
                {
                    value.text = String.Empty;
                }
			}
                break;
			case LabelOfData.RANK_NAME:
			{
                value.text = String.Format("ID.{0}",mgr.GetRankerName(arg));
			}
				break;
			case LabelOfData.RANK_CHAR_LV:
			{
				// Adds 1 to the returned level, so a value of 0 displays as Lv.1.
				value.text = String.Format("Lv.{0}",(mgr.GetRankerLeveL(arg) + 1));
			}
				break;
			case LabelOfData.RANK_SCORE:
			{
                value.text = mgr.GetRankerScore(arg).ToString();
			}
				break;
			case LabelOfData.WEEK_TOP_RANK_SCORE:
			{
				value.text = mgr.GetRankWeekTopScore().ToString();
			}
				break;
			case LabelOfData.TASK:
			{
                value.text = mgr.GetTaskContent(arg);
			}
				break;
			case LabelOfData.TASK_PROGRESS:
			{
                // Shows current progress over the target, for example "3/5".
                value.text = String.Format("{0}/{1}",mgr.GetTaskProgress(arg),mgr.GetTaskFinished(arg));
			}
				break;
			case LabelOfData.TASK_REWORD_COUNT:
			{
                value.text =  String.Format("x{0}",mgr.GetTaskRewordCount(arg));
			}
				break;
			case LabelOfData.EVERY_DAY_TASK_REWORD_TOTAL:
			{
                short code = (short)DataRWiter.GetData("everyday_可领取_数量");
                // Follows the same rule as the new-item count: a count of zero or less hides the
                // object instead of showing a number.
                if (code > 0)
                {
                    value.text = code.ToString();
                }
                else
                {
                    gameObject.SetActive(false);
                }
			}
				break;
			case LabelOfData.MISSION_STAR_TOTAL:
			{
                value.text = String.Format("x{0}",mgr.GetMissionStar());
			}
				break;
            
        }
    }
}
