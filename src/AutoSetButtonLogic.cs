/*
 * Turns a clicked UI button into a game action chosen by the cmd field and its integer arg. Click
 * switches on cmd. Several spending actions first offer a sales push through Sales.Instance.Push.
 * That callback either applies what the push granted (result 0, with ids decoded by CheckPush) or
 * falls back to paying with in-game currency. The currency path goes through sourceEnough, which
 * runs the action when SourcesManager reports enough funds and otherwise offers a top-up push
 * before showing a shortage alert. sourceBuy and sureSourceBuy handle currency-tier purchases and
 * open their alerts one frame later through a coroutine started on the window manager.
 */
using UnityEngine;
using System.Collections;

public class AutoSetButtonLogic : MonoBehaviour {
	/// <summary>
	/// Values are numbered from 0 in declaration order. DIAMOND_BUY, COIN_BUY and ENERGY_BUY must
	/// stay at 8, 9 and 10, because Click subtracts 8 from them to get currency indexes 0, 1 and 2.
	/// </summary>
	public enum COMMAND{ 
		ROLE_UNLOCK, //角色解锁
		ROLE_TO_UPGRADE, //进入角色升级
		ROLE_SELECT, //角色选择
		DORA_UNLOCK, //秘密道具解锁
		DORA_UPGRADE, //秘密道具升级
		DORA_SELECT, //秘密道具选择
		ITEM_BUY, //道具购买
		STAGE_ITEM_UPGRADE,//关卡道具升级
		DIAMOND_BUY, //钻石档购买
		COIN_BUY, //金币档购买
		ENERGY_BUY, //体力档购买
		ROLE_UPGRADE, //角色梯级
		ROLE_ONEC_FULL_LEVEL, //角色一键满级
		SETTING, //某个选项的开关设置
		UP_GRADE_DORA_POWER,
		SKIP_BEGIN_ANIMA,
		DORA_TO_UPGRADE, //进入秘密道具升级
		GET_TASK_REWORD, //领取任务奖励
		SHOW_PREV_ROLE, //切换上一个角色显示
		SHOW_NEXT_ROLE, //切换下一个角色显示
		SHOW_SELECT_ROLE, //显示指定的角色
		GET_LOGIN_REWORD, //领取登陆奖励
		GET_GIFT, //某个礼物按钮被点击
		TOUCH_GIFT_ICON, //礼物的图标
		ROLE_SKILL_SHOW, //显示角色技能tip
		DORA_SKILL_SHOW, //显示秘密道具技能tip
		SHOW_GIFT, //显示礼物
	}
	
	public COMMAND cmd;
	/// <summary>
	/// Its meaning depends on cmd: a role, item, task or gift index, a zero-based price tier (shown
	/// to config keys as arg+1), or a setting number from 0 to 4.
	/// </summary>
	public int arg;

	void Start(){
		// Assigning onClick replaces any handler already set on this GameObject's listener rather
		// than adding to it.
		UIEventListener.Get(gameObject).onClick = Click;
          
	}

    public void Click(GameObject go)
    {
        // Every click is recorded with the command name and arg before dispatch, including clicks
        // that end up doing nothing.
        ActionTrace.instance.upLoadData("点击" + cmd.ToString() + "按钮", arg.ToString());
        // These locals are captured by the lambdas below, which assign them only when the push
        // callback runs.
        ArrayList parmas = null;
        SourcesManager sMgr = SourcesManager.Instance;
        int currlv = 0;
        int need = 0;
        byte gain_way = 0;
        
        switch (cmd)
        {
            case COMMAND.DORA_UNLOCK:
            // UP_GRADE_DORA_POWER follows the same unlock path, always priced at level 0.
            case COMMAND.UP_GRADE_DORA_POWER:
                { 
                    ushort temparg = (ushort)arg;
                    // The push id is arg offset by 100, so arg 3 sends "103". A nonzero result
                    // means nothing was granted, so the level-0 cost is charged in the currency
                    // GetDoraemonUpgradeWay returns (1 coins, 0 diamonds).
                    Sales.Instance.Push("秘密道具解锁推送", (100 + arg).ToString(), (result, code) =>
                    {
                        if (result != 0)
                        {
                            parmas = new ArrayList();
                            need = sMgr.GetDoraemonUpgradeNeed(temparg, 0);
                            gain_way = sMgr.GetDoraemonUpgradeWay(temparg, 0);
                            sourceEnough(gain_way == 1, need, 
                            () =>
                            {
                                new DoraCmd(cmd, temparg).unlock();
                            }, 
                            () =>
                            {
                                parmas.Add(string.Format("你不够{0}购入", sMgr.source_name[gain_way]));
                                // The alert carries a BuySource for the missing currency:
                                // DIAMOND_BUY when gain_way is 0, COIN_BUY otherwise.
                                parmas.Add(new BuySource(this, gain_way == 0 ? AutoSetButtonLogic.COMMAND.DIAMOND_BUY : AutoSetButtonLogic.COMMAND.COIN_BUY));
                                WindowManager.GetInstance().OpenWindow(Config.WindowKey.ALERT, parmas, false);
                            });
                        }
                        else
                        {
                            // On result 0, a single granted id unlocks the clicked doraemon. With
                            // several ids, each has 100 removed, so {103, 105} unlocks 3 and 5.
                            int[] codes = Sales.Instance.CheckPush(code);
                            int len = codes.Length;
                            if (len == 1)
                            {
                                RoleWindow.UnlockDoraemon(temparg);
                            }
                            else
                            {
                                for (int i = 0; i < len; ++i)
                                {
                                    RoleWindow.UnlockDoraemon(codes[i] - 100);
                                }
                            }
                             
                        }
                    });
                }
                break;
            case COMMAND.DORA_SELECT:
                RoleWindow.SelectDoraemon(arg);
                break;
            case COMMAND.DORA_UPGRADE:
                {
                    // The roster counts as full when the stored owned count equals
                    // himi_item_name.Length, and that choice picks which push is offered.
                    bool full = (short)DataRWiter.GetData("dr_秘密道具_拥有_数量") == sMgr.himi_item_name.Length;
                    string push_name = full ? "秘密道具升级满员推送" : "秘密道具升级未满员推送";
                    ushort temparg = (ushort)arg;
                    Sales.Instance.Push(push_name, (100 + arg).ToString(), (result, code) =>
                    {
                        if (result != 0)
                        {
                            parmas = new ArrayList();
                            // Level, cost and currency are read when the callback runs, not at
                            // click time, so the price is for the next level from the current one.
                            currlv = sMgr.GetDoraemonLevel(temparg);
                            need = sMgr.GetDoraemonUpgradeNeed(temparg, currlv);
                            gain_way = sMgr.GetDoraemonUpgradeWay(temparg, currlv);
                            sourceEnough(gain_way == 1, need,
                            () =>
                            {
                                new DoraCmd(COMMAND.DORA_UPGRADE, temparg).upgrade();
                            },
                            () =>
                            {
                                parmas.Add(string.Format("你不够{0}升级{1}", sMgr.source_name[gain_way], sMgr.GetDoraemonHimiItem(temparg)));
                                parmas.Add(new BuySource(this, gain_way == 0 ? COMMAND.DIAMOND_BUY : COMMAND.COIN_BUY));
                                WindowManager.GetInstance().OpenWindow(Config.WindowKey.ALERT, parmas, false);
                            });
                        }
                        else
                        {
                            // Granted ids give full levels rather than unlocks, using the same
                            // single-id and minus-100 rules as DORA_UNLOCK.
                            int[] codes = Sales.Instance.CheckPush(code);
                            int len = codes.Length;
                            if (len == 1)
                            {
                                RoleWindow.DoraFullLevel(temparg);
                            }
                            else
                            {
                                for (int i = 0; i < len; ++i)
                                {
                                    RoleWindow.DoraFullLevel(codes[i] - 100);
                                }
                            }
                            
                        }
                    });
                }
                break;
            case COMMAND.DORA_TO_UPGRADE:
                RoleWindow.ToUpgradeDoraemon(arg);
                break;
            case COMMAND.DORA_SKILL_SHOW:
                RoleWindow.ShowSkillDoraemon(arg);
                break;
            case COMMAND.SHOW_NEXT_ROLE:
                {
                    int current = (int)WindowManager.GetInstance().GetParama("showing_role_id");
                    int count = sMgr.GetRoleCount();
                    // Moves forward only while the next id is below GetRoleCount, so with 4 roles
                    // id 3 stays at 3 and nothing wraps around.
                    if ((current + 1) < count)
                    {
                        WindowManager.GetInstance().SetParama("showing_role_id", current + 1);
                    }
                } 
                break;
            case COMMAND.SHOW_PREV_ROLE:
                {
                    int current = (int)WindowManager.GetInstance().GetParama("showing_role_id");
                    int count = sMgr.GetRoleCount();
                    // Stops at id 0; there is no wrap to the last role.
                    if ((current - 1) >= 0)
                    {
                        WindowManager.GetInstance().SetParama("showing_role_id", current - 1);
                    }
                }
                break;
            case COMMAND.SHOW_SELECT_ROLE:
                {
                    WindowManager.GetInstance().SetParama("showing_role_id", arg);
                }
                break;
            case COMMAND.ROLE_SKILL_SHOW:
                RoleWindow.ShowSkillChar(arg);
                break;
            case COMMAND.ROLE_UNLOCK:
                {
                    ushort temp_arg = (ushort)arg;
                    // Unlike the doraemon push, no id is passed here. Granted ids are offset by 50
                    // instead of 100, so code 52 unlocks role 2.
                    Sales.Instance.Push("角色解锁推送", (result, code) =>
                    {
                        if (result != 0)
                        {
                            parmas = new ArrayList();
                            need = sMgr.GetRoleUpgradeNeed(temp_arg, 0);
                            gain_way = sMgr.GetRoleUpgradeWay(temp_arg, 0);
                            sourceEnough(gain_way == 1, need,
                            () =>
                            {
                                new CharCmd(COMMAND.ROLE_UNLOCK, temp_arg).unlock();
                                // A paid unlock also selects the new role.
                                RoleWindow.SelectChar(arg);
                            },
                            () =>
                            {
                                parmas.Add(string.Format("你不够{0}邀请{1}加入", sMgr.source_name[gain_way], sMgr.char_name[temp_arg]));
                                parmas.Add(new BuySource(this, gain_way == 0 ? COMMAND.DIAMOND_BUY : COMMAND.COIN_BUY));
                                WindowManager.GetInstance().OpenWindow(Config.WindowKey.ALERT, parmas, false);
                            });
                        }
                        else
                        {
                            int[] codes = Sales.Instance.CheckPush(code);
                            int len = codes.Length;
                            if (len == 1)
                            {
                                RoleWindow.UnlockChar(temp_arg);
                            }
                            else
                            {
                                for (int i = 0; i < len; ++i)
                                {
                                    RoleWindow.UnlockChar(codes[i] - 50);
                                }
                            }
                             
                        }
                    });
                }
                break;
            case COMMAND.ROLE_SELECT:
                RoleWindow.SelectChar(arg);
                // Frame 1 marks this button as the selected role's button, frame 0 any other.
                GetComponent<XNSprite>().SequenceFrame = sMgr.GetSelectedRole() == arg ? 1 : 0;
                break;
            case COMMAND.ROLE_ONEC_FULL_LEVEL:
                {
                    ushort temp_arg = (ushort)arg;
                    Sales.Instance.Push("角色一键满级推送", (result, code) =>
                    {
                        // Only a zero result acts, handing result and code to onecFullLevel. A
                        // nonzero result has no currency fallback here.
                        if (result == 0) 
                        {
                            new CharCmd(COMMAND.ROLE_ONEC_FULL_LEVEL, temp_arg).onecFullLevel(result, code);
 
                        }
                    });
                }
                break;
            case COMMAND.ROLE_UPGRADE:
                {
                    // Uses the same full-roster test as DORA_UPGRADE, comparing against
                    // char_name.Length.
                    bool full = (short)DataRWiter.GetData("dr_人物_拥有_数量") == sMgr.char_name.Length;
                    string push_name = full ? "角色升级满员推送" : "角色升级未满员推送";
                    ushort temp_arg = (ushort)arg;
                    Sales.Instance.Push(push_name, (result, code) =>
                    {
                        if (result != 0)
                        {
                            // The manager instance is fetched again inside the callback before
                            // pricing the next level.
                            sMgr = SourcesManager.Instance;
                            parmas = new ArrayList();
                            currlv = sMgr.GetRoleLevel(temp_arg);
                            need = sMgr.GetRoleUpgradeNeed(temp_arg, currlv);
                            gain_way = sMgr.GetRoleUpgradeWay(temp_arg, currlv);
                            sourceEnough(gain_way == 1, need,
                            () =>
                            {
                                new CharCmd(COMMAND.ROLE_UPGRADE, temp_arg).upgrade();
                            },
                            () =>
                            {
                                parmas.Add(string.Format("你不够{0}升级{1}", sMgr.source_name[gain_way], sMgr.char_name[temp_arg]));
                                parmas.Add(new BuySource(this, gain_way == 0 ? AutoSetButtonLogic.COMMAND.DIAMOND_BUY : AutoSetButtonLogic.COMMAND.COIN_BUY));
                                WindowManager.GetInstance().OpenWindow(Config.WindowKey.ALERT, parmas, false);
                            });
                        }
                        else
                        {
                            // Granted ids give full levels: one id uses the clicked role, and
                            // several each lose 50.
                            int[] codes = Sales.Instance.CheckPush(code);
                            int len = codes.Length;
                            if (len == 1)
                            {
                                RoleWindow.OnceFullLevel(temp_arg);
                            }
                            else
                            {
                                for (int i = 0; i < len; ++i)
                                {
                                    RoleWindow.OnceFullLevel(codes[i] - 50);
                                }
                            }
                            
                        }
                    });
                }
                break;
            case COMMAND.ROLE_TO_UPGRADE:
                RoleWindow.ToUpgradeChar(arg);
                break;
            case COMMAND.STAGE_ITEM_UPGRADE:
                parmas = new ArrayList();
                // Level 5 is the ceiling, so an alert is shown instead of spending.
                if (sMgr.GetStageItemLevel((ushort)arg) == 5)
                {
                    parmas.Add(string.Format("{0}级数己满", sMgr.source_name[1]));
                    WindowManager.GetInstance().OpenWindow(Config.WindowKey.ALERT, parmas, false);
                }
                else
                {
                    need = sMgr.GetUpgradeStageItemNeed((ushort)arg);
                    // Stage item upgrades are always paid in coins (usecoin true, source_name[1]),
                    // with no sale push offered first.
                    sourceEnough(true, need, ()=>
                    { 
                       new StageItemCmd((ushort)arg).upgrade();
                    }, ()=>
                    {
                       parmas.Add(string.Format("你不够{0}升级{1}", sMgr.source_name[1], sMgr.GetStageItemName((ushort)arg)));
                       WindowManager.GetInstance().OpenWindow(Config.WindowKey.ALERT, parmas, false);
                    });
                } 
                break;
            case COMMAND.ITEM_BUY:
                parmas = new ArrayList();
                // The price comes from GetShopItemPrice, also in coins. On a shortage,
                // sourceEnough still offers the coin top-up push before this alert.
                need = sMgr.GetShopItemPrice((ushort)arg);
                sourceEnough(true, need, () =>
                {
                    new OnceItemCmd((ushort)arg).buy();
                }, ()=>
                {
                    parmas.Add(string.Format("你不够{0}购买{1}", sMgr.source_name[1], sMgr.GetShopItemName((ushort)arg)));
                    WindowManager.GetInstance().OpenWindow(Config.WindowKey.ALERT, parmas, false);
                });
                break;
            case COMMAND.DIAMOND_BUY:
            	// Here (int)cmd - 8 is 0, so SourceCmd gets currency 0 and tier arg, and its dobuy
            	// is passed as the push callback. The push name uses the one-based tier, for
            	// example 2 when arg is 1.
            	Sales.Instance.Push(string.Format("钻石{0}档推送", arg+1), new SourceCmd((ushort)((int)cmd - 8), (ushort)arg).dobuy);
                break;
            case COMMAND.COIN_BUY:
            case COMMAND.ENERGY_BUY:
                {
                    // fundindex is 1 for COIN_BUY and 2 for ENERGY_BUY. Only coins first offer a
                    // tier-specific push.
                    int fundindex = (int)cmd - 8;
                    if (fundindex == 1)
                    {
                        Sales.Instance.Push("钱币购买推送"+(arg+1), (result, code)=>
                        {
                            if (result == 0)
                            {
                                // A granted push adds codes[0] to the stored coin total and saves
                                // the "dr" data. It refreshes the fund display only if the current
                                // state holds a Main component, then opens SHOW_GET after 0.5
                                // seconds with {1, currency index, amount}.
                                string key = "dr_资源_" + sMgr.source_name[fundindex];
                                int value = (int)DataRWiter.GetData(key);

                                int[] codes = Sales.Instance.CheckPush(code);
                                DataRWiter.SetData(key, value + codes[0]);//after getted
                                DataRWiter.instance.SaveData("dr");

                                Main main = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
                                if (main != null)
                                {
                                    main.RefreshFundUI();
                                }

                                WindowManager.GetInstance().OpenWindowWait(Config.WindowKey.SHOW_GET, new ArrayList {1, fundindex, codes[0]}, 0.5f);
                            }
                            else
                            {
                                // A declined coin push falls back to buying the tier with diamonds
                                // through sourceBuy.
                                sourceBuy(fundindex);
                            }
                        });
                    }
                    else
                    {
                        sourceBuy(fundindex);
                    }
                }
                break;
            case COMMAND.SKIP_BEGIN_ANIMA:
               XNSprite sp = GetComponent<XNSprite>();
               // The frame event is fired by hand before Stop, so its handler still runs even
               // though the animation is cut short.
               sp.frameEvent.OnTrigger(sp.gameObject);
               sp.Stop();
               break;
            case COMMAND.GET_TASK_REWORD:
                // Only tasks whose GetTaskState is false are handled; a true state makes the click
                // do nothing. Progress at or above GetTaskFinished claims the reward by task id;
                // otherwise an alert says the task is unfinished.
                if (!sMgr.GetTaskState(arg))
                {
                    if (sMgr.GetTaskProgress(arg) >= sMgr.GetTaskFinished(arg))
                    {
						new TaskReowrdCmd(sMgr.GetTaskID(arg)).Get();
                    }
                    else
                    {
                        WindowManager.GetInstance().OpenWindow(Config.WindowKey.ALERT, new ArrayList { "该项任务尚未完成,未能领取奖励" }, false);
                    }
                }
                break;
            case COMMAND.SETTING:
                // arg selects the option: 0 sound, 1 music, 2 fluency, 3 button visibility, 4
                // control placement. Any other value toggles nothing but still reaches the refresh
                // below.
                switch (arg)
                {
                    case 0:
                        sMgr.ChangeSoundState();//sound
                        // NGUI sound volume becomes 1 or 0 to match the new sound flag.
                        NGUITools.soundVolume = sMgr.GetEnableSound() ? 1 : 0;
                        break;
                    case 1:
                        sMgr.ChangeMusicState();//music
                        SoundManager.Instance.OpenMusic(sMgr.GetEnableMusic());
                        break;
                    case 2:
                        sMgr.ChangeFluencyState();//image
                        break;
                    case 3:
                        sMgr.ChangeButtonState(); //enable buttons;
                        break;
                    case 4:
                        sMgr.ChangeCtrlState();// enable ctrl butons always in right or not;
                        break;
                }
                
                // This needs an AutoSetFundButtonIcon on the same GameObject, whose Refresh
                // recomputes the icon frame from the new setting.
                GetComponent<AutoSetFundButtonIcon>().Refresh();//refresh sprite
                break;
            case COMMAND.GET_LOGIN_REWORD:
                Sales.Instance.Push("登陆奖励推送", (result, code)=>
                {
                    // A zero result claims the reward named by the first granted code, skipped
                    // when CheckPush returns null. Any other result asks for reward 1.
                    if (result == 0)
                    {
                        int[] codes = Sales.Instance.CheckPush(code);
                        if (codes != null)
                        {
                            LoginReword.AskGetAword(codes[0]);
                        } 
                    }
                    else
                    { 
                        LoginReword.AskGetAword(1);
                    }
                });
                break;
            case COMMAND.GET_GIFT:
                // When the current window is a PromotionWindow, its list's Refresh is passed to
                // GetGift; otherwise null is passed.
                PromotionWindow pw = WindowManager.GetInstance().GetCurrentWindowInstance() as PromotionWindow;
                if (pw != null)
                {
                    GiftWindow.GetGift(arg, pw.list.Refresh);
                }
                else
                {
                    GiftWindow.GetGift(arg, null);
                }
                break;
            case COMMAND.TOUCH_GIFT_ICON:
                // Opens the promotion window for the gift id held by GiftRefreshTimer, while
                // SHOW_GIFT below uses arg as the id.
                WindowManager.GetInstance().OpenWindow(Config.WindowKey.PROMOTION, new ArrayList { GiftRefreshTimer.GetInstance().GetGiftRefresh().gift_id }, true);
                break;
            case COMMAND.SHOW_GIFT:
                WindowManager.GetInstance().OpenWindow(Config.WindowKey.PROMOTION, new ArrayList { arg }, true);
                break;
        }
    }

    /// <summary>
    /// 资源是否足够
    /// </summary>
    void sourceEnough(bool usecoin, int need, System.Action enough, System.Action noenough)
    {
        // usecoin true checks coins and false checks diamonds. Enough funds run enough at once.
        // Otherwise a shortage push is offered: a zero result credits codes[0] to that currency
        // without running either callback, and any other result runs noenough.
        SourcesManager sMgr = SourcesManager.Instance;

        if (sMgr.Enough(usecoin, need))
        {
            enough.Invoke();
        }
        else
        {
            Sales.Instance.Push(usecoin ? "钱币不足推送" : "钻石不足推送", (result, code)=>
            {
                if (result == 0)
                {
                    // The storage key is the fixed coin or diamond name, matching the usecoin
                    // choice.
                    string key = "dr_资源_" + (usecoin ? "钱币" : "钻石");
                    int value = (int)DataRWiter.GetData(key);

                    int[] codes = Sales.Instance.CheckPush(code);
                    DataRWiter.SetData(key, value + codes[0]);
                    DataRWiter.instance.SaveData("dr");

                    Main main = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
                    if (main != null)
                    {
                        main.RefreshFundUI();
                    }

                    // The second entry is 1 for coins and 0 for diamonds, the same indexes
                    // source_name uses.
                    WindowManager.GetInstance().OpenWindowWait(Config.WindowKey.SHOW_GET, new ArrayList { 1, usecoin ? 1 : 0, codes[0] }, 0.5f);
                }
                else
                { 
                    noenough.Invoke();
                }
            });
        }
    }

    void sourceBuy(int fundindex)
    {
        // The tier cost is read from config for source_name[fundindex] at tier arg+1 and is always
        // charged in diamonds (usecoin false). For example, COIN_BUY with arg 0 reads the tier-1
        // coin cost.
        SourcesManager sMgr = SourcesManager.Instance;
        int value = (int)Configer.GetConfig(string.Format("data_资源_{0}_{1}档_花费.i", sMgr.source_name[fundindex], arg + 1));
        sourceEnough(false, value, ()=>
        {
            sureSourceBuy(fundindex);
        }, ()=>
                  {
            // On a shortage, the alert opens one frame later through a coroutine started on the
            // window manager, and it points to DIAMOND_BUY.
            WindowManager.GetInstance().StartCoroutine(DelayFunction.InvokeNextFrame(
            () =>
            {
                ArrayList parmas = new ArrayList();
                parmas.Add(string.Format("你不够{0}换取{1},马上领取{0}吧", sMgr.source_name[0], sMgr.source_name[fundindex]));
                parmas.Add(new BuySource(this, COMMAND.DIAMOND_BUY));
                WindowManager.GetInstance().OpenWindow(Config.WindowKey.ALERT, parmas, false);
            }));
        });
    }

    void sureSourceBuy(int fundindex)
    {
		// Opens the confirmation alert one frame later. It shows the tier's configured quantity
		// and description, with a SourceCmd for fundindex and arg attached to the alert.
		WindowManager.GetInstance().StartCoroutine(DelayFunction.InvokeNextFrame(
                () =>
                {
                    SourcesManager sMgr = SourcesManager.Instance;
            ArrayList parmas = new ArrayList();
            string sPrefix = "data_资源_" + sMgr.source_name[fundindex] + "_" + (arg + 1) + "档_";
            string num = Configer.GetConfig(sPrefix + "数量.i").ToString();
            string description = Configer.GetConfig(sPrefix + "说明.st").ToString();
            parmas.Add(string.Format("是否购买{0}个{1}?{2}", num, sMgr.source_name[fundindex], description));
            parmas.Add(new SourceCmd((ushort)fundindex, (ushort)arg)); 
            WindowManager.GetInstance().OpenWindow(Config.WindowKey.ALERT, parmas, false);
        }));
    }
}
