/*
 * Runs the main menu state, which shows currencies and roles, opens the feature windows and starts
 * a game run. initWithData records the mode the player came back from and an optional window to
 * open. Start reads both, so they only take effect when initWithData runs before Start. Start also
 * chooses the one-off popups, sets up the gift countdown and starts the title music. Once
 * GameStart schedules a load, lock_press stays set and every menu handler returns early.
 */
using Holoville.HOTween;
using System.Collections;
using UnityEngine;
public class Main : UnityEngine.MonoBehaviour, IState
{
	public AutoSetLable energy;
	public AutoSetLable coin;
	public AutoSetLable diamond;
	public AutoSetLable task_red_mark;
	public AutoSetLable doraemon_red_mark;
	public AutoSetXNSpriteOnLevel energy_bar;
	public AutoSetXNSpriteOnSelectedRole role;
	public AutoSetXNSpriteOnSelectedRole doraemon;
	/// <summary>
	/// Shop hides entry 1 while it is shown and shows it again on hide.
	/// </summary>
	public UnityEngine.GameObject[] gift_icon;
	public Shop shop;
	public GiftIcon gift;
	private UnityEngine.Transform trans;
	/// <summary>
	/// Mode the player returned from; Start reads it to realign the mission-mode window.
	/// </summary>
	private MGameType prev_type;
	public BackCount energy_back_count;
	/// <summary>
	/// Window to open at the end of Start; NONE opens nothing.
	/// </summary>
	private Config.WindowKey will_be_open_win;
	private WindowSettings winSet;
	private WindowManager winMgr;
	private bool current_visible;
	/// <summary>
	/// Set once a game load is scheduled; nothing in this class clears it.
	/// </summary>
	private bool lock_press;
	private void Awake()
	{
		this.winMgr = WindowManager.GetInstance();
		this.winSet = WindowSettings.GetInstance();
		this.current_visible = true;
		this.lock_press = false;
		this.trans = base.transform;
		this.will_be_open_win = Config.WindowKey.NONE;
	}
	private void Start()
	{
		this.winSet.setPlanPosition(base.transform, Config.ViewAlign.LEFT);
		// Popups, rewards and the gift countdown only run once the tutorial is finished; otherwise
		// the tutorial is shown and the gift is hidden.
		if (Tutorials.isFinished())
		{
			ComBoDay comBoDay = new ComBoDay();
			bool flag = comBoDay.todayCanReword();
			// The login reward takes precedence, and the notice is only considered on days with no
			// reward to claim.
			if (flag)
			{
				this.winMgr.OpenWindow(Config.WindowKey.LOGIN_REWORD, null, true, null, null, null);
				LoginReword component = this.winMgr.GetCurrentWindowInstance().GetComponent<LoginReword>();
				LoginReword.day_num = comBoDay.Reworded();
				component.can_get_aword = flag;
				component.reword_list = comBoDay.getRewordList();
			}
			else
			{
				// The notice flag is one-shot: a stored 1 opens NOTICE and is reset to 0, so it
				// does not reopen next time.
				int num = DataBase.Instance.ReadCustom("notice");
				if (num == 1)
				{
					DataBase.Instance.SaveCustom("notice", 0);
					this.winMgr.OpenWindow(Config.WindowKey.NOTICE, null, true, null, null, null);
				}
			}
			GiftRefresh giftRefresh = GiftRefreshTimer.GetInstance().GetGiftRefresh();
			// A gift_id of -1 means no gift is pending and the icon is hidden. Otherwise a
			// countdown component is attached and fed the icon, label and refresh data.
			if (giftRefresh.gift_id != -1)
			{
				GiftRefreshCountBack giftRefreshCountBack = this.gift.gameObject.AddComponent<GiftRefreshCountBack>();
				giftRefreshCountBack.gift_icon = this.gift.icon;
				giftRefreshCountBack.time_label = this.gift.time;
				giftRefreshCountBack.Init(giftRefresh);
				this.gift.gameObject.SetActive(true);
			}
			else
			{
				this.gift.gameObject.SetActive(false);
			}
		}
		else
		{
			Tutorials.ShowTutorials();
			this.gift.gameObject.SetActive(false);
		}
		if (this.prev_type == MGameType.MissionMode)
		{
			// When the player comes back from mission mode, initWithData has already opened the
			// MISSION_MODE window, and it is moved to this menu's position.
			UnityEngine.Transform transform = this.winMgr.GetCurrentWindowInstance().transform;
			transform.localPosition = this.trans.localPosition;
		}
		if (this.will_be_open_win != Config.WindowKey.NONE)
		{
			this.winMgr.OpenWindow(this.will_be_open_win, null, true, null, null, null);
		}
		this.energy_back_count.CheckHeartCount();
		this.RefreshEnergyVisi();
		SoundManager instance = SoundManager.Instance;
		instance.StopMusic();
		instance.InitMusicSound(instance.title_music);
		instance.PlayMusic(instance.title_music[0], 1f, true);
		instance.OpenMusic(SourcesManager.Instance.GetEnableMusic());
	}
	/// <summary>
	/// Needs at least one energy unit but spends none here. Off-line, after a 0.2 s delay it shows
	/// the loading screen, switches the state to GAME_CORE and starts a GameLoader with that
	/// state's stage creator. lock_press is set at once, so taps during the delay are ignored.
	/// </summary>
	public void GameStart(MGameType mode, int arg = 0)
	{
		if (this.lock_press)
		{
			return;
		}
		if (SourcesManager.Instance.GetEnergy() >= 1)
		{
			if (Config.Instance.off_line)
			{
				this.winMgr.StartCoroutine(DelayFunction.Invoke(0.2f, delegate
				{
					if (mode == MGameType.MissionMode)
					{
						// Mission mode starts from its own window, which is closed first.
						WindowManager.GetInstance().CloseWindow(true, null, null, 0f);
					}
					this.winMgr.ShowLoading();
					this.winMgr.SetLoadingProgress(0);
					StateManager instance = StateManager.GetInstance();
					instance.ChangeState(Config.State.GAME_CORE);
					UnityEngine.GameObject currentStateContent = instance.GetCurrentStateContent();
					MGameStageCreater component = currentStateContent.GetComponent<MGameStageCreater>();
					GameLoader gameLoader = new GameLoader();
					gameLoader.BeginLoad(component, mode, arg);
					this.winSet.setPlanPosition(component.transform, Config.ViewAlign.BOTTOM_LEFT);
				}));
				this.lock_press = true;
			}
		}
		else
		{
			// Without energy, an alert opens carrying the message and a BuySource for the energy
			// purchase command.
			ArrayList arrayList = new ArrayList();
			arrayList.Add("不够能量了,去购买豆沙包吧!");
			arrayList.Add(new BuySource(this, AutoSetButtonLogic.COMMAND.ENERGY_BUY));
			this.winMgr.OpenWindow(Config.WindowKey.ALERT, arrayList, false, null, null, null);
		}
	}
	public void ShowRole()
	{
		if (this.lock_press)
		{
			return;
		}
		this.winMgr.OpenWindow(Config.WindowKey.ROLE, null, true, null, null, null);
	}
	public void ShowCosplay()
	{
		if (this.lock_press)
		{
			return;
		}
		this.winMgr.OpenWindow(Config.WindowKey.DORAEMOND, null, true, null, null, null);
	}
	public void ShowItem()
	{
		if (this.lock_press)
		{
			return;
		}
		this.winMgr.OpenWindow(Config.WindowKey.STAGE_ITEM, null, true, null, null, null);
	}
	public void ShowEnergy()
	{
		if (this.lock_press)
		{
			return;
		}
		ArrayList arrayList = new ArrayList();
		// The SOURCE window gets 2 here, 1 from ShowCoin and 0 from ShowDiamond, so what it shows
		// follows that first argument.
		arrayList.Add(2);
		this.winMgr.OpenWindow(Config.WindowKey.SOURCE, arrayList, true, null, null, null);
		Sales.Instance.Push("铜锣烧商店推送", null);
	}
	public void ShowCoin()
	{
		if (this.lock_press)
		{
			return;
		}
		ArrayList arrayList = new ArrayList();
		arrayList.Add(1);
		this.winMgr.OpenWindow(Config.WindowKey.SOURCE, arrayList, true, null, null, null);
		Sales.Instance.Push("钱币商店推送", null);
	}
	public void ShowDiamond()
	{
		if (this.lock_press)
		{
			return;
		}
		ArrayList arrayList = new ArrayList();
		arrayList.Add(0);
		this.winMgr.OpenWindow(Config.WindowKey.SOURCE, arrayList, true, null, null, null);
		Sales.Instance.Push("钻石商店推送", null);
	}
	public void InfinityMode()
	{
		if (this.lock_press)
		{
			return;
		}
		// Opens the shop with its begin button; ShowShop passes false instead.
		this.shop.Show(true);
	}
	public void MoreMode()
	{
		if (this.lock_press)
		{
			return;
		}
		this.winMgr.OpenWindow(Config.WindowKey.MORE_MODE, null, false, null, null, null);
	}
	public void ShowTask()
	{
		if (this.lock_press)
		{
			return;
		}
		this.winMgr.OpenWindow(Config.WindowKey.TASK, null, true, null, null, null);
	}
	public void ShowLoginReword()
	{
		if (this.lock_press)
		{
			return;
		}
		this.winMgr.OpenWindow(Config.WindowKey.GIFT_CDKEY, null, true, null, null, null);
	}
	public void ShowMail()
	{
		if (this.lock_press)
		{
			return;
		}
		this.winMgr.OpenWindow(Config.WindowKey.MAIL, null, true, null, null, null);
	}
	public void ShowPromotion()
	{
		if (this.lock_press)
		{
			return;
		}
		this.winMgr.OpenWindow(Config.WindowKey.PROMOTION, null, true, null, null, null);
		Sales.Instance.Push("活动中心推送", null);
	}
	public void ShowRank()
	{
		if (this.lock_press)
		{
			return;
		}
		this.winMgr.OpenWindow(Config.WindowKey.RANK, null, true, null, null, null);
	}
	public void ShowSetting()
	{
		if (this.lock_press)
		{
			return;
		}
		this.winMgr.OpenWindow(Config.WindowKey.SETTINGS, null, true, null, null, null);
	}
	public void ShowMissionMode()
	{
		if (this.lock_press)
		{
			return;
		}
		this.winMgr.OpenWindow(Config.WindowKey.MISSION_MODE, null, false, null, null, null);
	}
	public void ShowShop()
	{
		if (this.lock_press)
		{
			return;
		}
		this.shop.Show(false);
	}
	public void HiedGift(int index)
	{
		// Clears the gift refresh timer and ends the countdown if one was attached.
		GiftRefreshTimer.GetInstance().Clear();
		GiftRefreshCountBack component = this.gift.GetComponent<GiftRefreshCountBack>();
		if (component != null)
		{
			component.Over();
		}
	}
	public void HideMissionMode(float org_y)
	{
		// Tweens back to org_y over 0.1 s after a 0.2 s delay and keeps x. The
		// time-scale-independent update lets it run while the time scale is zero.
		HOTween.To(this.trans, 0.1f, new TweenParms().Prop("localPosition", new Vector3(this.trans.localPosition.x, org_y)).UpdateType(UpdateType.TimeScaleIndependentUpdate).Delay(0.2f));
	}
	public void RefreshRole()
	{
		this.role.Refresh();
		this.doraemon.Refresh();
	}
	public void RefreshFundUI()
	{
		this.coin.Refresh();
		this.diamond.Refresh();
	}
	public void RefreshEnergyVisi()
	{
		this.energy.Refresh();
	}
	public void RefreshShop()
	{
		this.shop.RefreshItems();
	}
	public void initWithData(ArrayList parma)
	{
		// parma[0] must hold an MGameType. An optional parma[1] holds a window key as an int,
		// which Start opens at its end.
		this.prev_type = (MGameType)parma[0];
		MGameType prev_type = this.prev_type;
		if (prev_type == MGameType.MissionMode)
		{
			this.winMgr.OpenWindow(Config.WindowKey.MISSION_MODE, null, false, null, null, null);
		}
		if (parma.Count > 1)
		{
			this.will_be_open_win = (Config.WindowKey)((int)parma[1]);
		}
	}
}
