/*
 * Builds the results screen for a finished run and applies its rewards. initWithData takes the
 * run's values in parma. It sets the background frame, fills the labels, and spends items and
 * energy. It also stores per-mode results in result_value_list, up_coin and up_score. Start
 * registers this component as spriteBG's frame event receiver and Update keeps spriteBG on
 * bg_spr_frame, so the sprite's callback reaches OnTrigger, which grants rewards, writes records
 * and saves. BackToMenu calls OnTrigger itself when the sprite has not yet done so, so
 * initWithData must run before either of them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Results screen for a finished run. Score and coin bonuses are computed in initWithData, and
/// rewards and records are written once in OnTrigger.
/// </summary>
public class GameResult : MonoBehaviour, IState, IFrameEvent
{
	/// <summary>
	/// The value 3 matches the coinUpID that initWithData uses for the 20% coin bonus item.
	/// </summary>
	public enum ONCE_ITEM
	{
		COIN_UP_PERCEN20 = 3
	}

	private enum SpriteID
	{
		ID_TutorialsBG = 44,
		ID_NormalBG = 38,
		ID_MissionMode_WinBG = 44,
		ID_MissionMode_LoseBG = 45
	}

	/// <summary>
	/// Member values line up with parma indices: initWithData reads SCORE at 2, DISTANCE at 12 and
	/// KILLBOSS at 23.
	/// </summary>
	public enum VALUE
	{
		MODE,
		SUCCESS,
		SCORE,
		COIN,
		DIAMOND,
		ITEM_RESURRECT,
		DIAMOND_RESURRECT,
		RECHARGE_RESURRECT,
		USE_ONCE_ITEM,
		STAGE_ITEM,
		STAGE_OBJECT,
		SRCEEN_CLIP_IMAGE,
		DISTANCE,
		WITCH_STAGE,
		IN_TO_DEEP,
		HIT_COUNT,
		BORKEN_COUNT,
		JUMP_COUNT,
		GOLD_COUNT,
		COLOR_COIN_COUNT,
		PET_SKILL_COUNT,
		PET_UPGRADE,
		BOUNS_COUNT,
		KILLBOSS,
		IN_SKYMODE,
		TOTAL
	}

	private int[] taskID = new int[3];
	private int[] taskValue = new int[3];
	public XNSprite spriteBG;
	public XNSprite effectLight;
	public GameObject CoinUp;
	public GameObject[] star_efs;
	public GameObject SureBtnObj;
	public GameObject FailBtns;
	[SerializeField]
	public UILabel labelScore;
	[SerializeField]
	public XNSprite spriteHistoryHighScore;
	[SerializeField]
	public UILabel labelHistoryHighScore;
	[SerializeField]
	public UILabel labelDistance;
	private MGameType gameType;
	private bool gameWin;
	/// <summary>
	/// Stays null after a tutorial or a lost mission; OnTrigger reads it only for Normal mode and
	/// won missions.
	/// </summary>
	private List<object> result_value_list;
	/// <summary>
	/// initWithData adds to this with +=, so it holds the run total only when it starts at 0, as on
	/// a fresh component.
	/// </summary>
	private int result_coin;
	private List<Vector2> up_score;
	private List<Vector2> up_coin;
	[SerializeField]
	private Transform transNormalModeMsg;
	[SerializeField]
	private Transform transLevelModeMsg;
	[SerializeField]
	private UILabel labelCollectCoinValue;
	[SerializeField]
	private XNSprite spriteCollectCoinFinish;
	[SerializeField]
	private UILabel labelKillBossValue;
	[SerializeField]
	private XNSprite spriteKillBossFinish;
	[SerializeField]
	private Transform transRewardItemRoot;
	[SerializeField]
	private ResultRewardItem Prefab_RewardItem;
	[SerializeField]
	private DailyMissionResult[] dailyMission;
	/// <summary>
	/// Frame group that Update pushes onto spriteBG: 44 for tutorials, 1 for Normal, 0 for a lost
	/// mission and resultStar + 4 for a won one.
	/// </summary>
	[HideInInspector]
	private int bg_spr_frame;
	/// <summary>
	/// Becomes true on the first OnTrigger call and is not reset anywhere in this class.
	/// </summary>
	private bool anima_last_frame;
	/// <summary>
	/// True until the first Normal-mode BackToMenu press; that press only shows the push, and the
	/// callback given to Sales.Instance.Push changes the state.
	/// </summary>
	private bool push_infinity_gift;
	private WindowManager wMgr;
	private void Start()
	{
		WindowSettings.GetInstance().setPlanPosition(base.transform, Config.ViewAlign.CENTER);
		spriteBG.frameEvent = this;
		anima_last_frame = false;
		push_infinity_gift = true;
	}

	/// <summary>
	/// Re-applies bg_spr_frame on every frame, so the sprite follows it whenever initWithData sets
	/// it.
	/// </summary>
	private void Update()
	{
		if (spriteBG.Action != bg_spr_frame)
		{
			spriteBG.Action = bg_spr_frame;
		}
	}

	public void BackToMenu()
	{
		// Leaving before the background animation ends would skip the reward and record writes, so
		// they are forced here first. OnTrigger's guard keeps them from running twice.
		if (!anima_last_frame)
		{
			OnTrigger(null);
		}
		if (push_infinity_gift && gameType == MGameType.Normal)
		{
			PushInfinityGift();
			push_infinity_gift = false;
		}
		else if (Config.Instance.run_need_net)
		{
			// Online, the press does nothing while the window manager is loading. wMgr is assigned
			// in initWithData, so it must have run first.
			if (!wMgr.IsLoading())
			{
				StateManager.GetInstance().ChangeStateWithData((!Config.Instance.run_on_oge_tv && !Config.Instance.only_run) ? Config.State.MAIN_MENU : Config.State.MAIN_MENU, new ArrayList
				{
					gameType
				});
			}
		}
		else
		{
			StateManager.GetInstance().ChangeStateWithData((!Config.Instance.run_on_oge_tv && !Config.Instance.only_run) ? Config.State.MAIN_MENU : Config.State.MAIN_MENU, new ArrayList
			{
				gameType
			});
		}
	}

	/// <summary>
	/// Unlike BackToMenu, this neither forces OnTrigger nor shows the gift push before leaving.
	/// </summary>
	public void WillbeStronger()
	{
		ActionTrace.instance.upLoadData(string.Format("我要变强", new object[0]), string.Empty);
		StateManager.GetInstance().ChangeStateWithData(Config.State.MAIN_MENU, new ArrayList
		{
			gameType,
			Config.WindowKey.ROLE
		});
	}

	/// <summary>
	/// Acts only when the current state is not GAME_CORE and only in offline mode. It reloads the
	/// level from MissionList.currentSelectLevel() through the new state's MGameStageCreater.
	/// </summary>
	public void RedoMission()
	{
		StateManager stateMgr = StateManager.GetInstance();
		if (stateMgr.GetCurrentState() != (int)Config.State.GAME_CORE)
		{
			ActionTrace.instance.upLoadData(string.Format("重玩本关", new object[0]), string.Empty);
			if (Config.Instance.off_line)
			{
				stateMgr.ChangeState(Config.State.GAME_CORE);
				GameObject currentStateContent = stateMgr.GetCurrentStateContent();
				MGameStageCreater stageCreater = currentStateContent.GetComponent<MGameStageCreater>();
				new GameLoader().BeginLoad(stageCreater, MGameType.MissionMode, MissionList.currentSelectLevel());
				WindowSettings.GetInstance().setPlanPosition(stageCreater.transform, Config.ViewAlign.BOTTOM_LEFT);
			}
		}
	}

	public void NextMission()
	{
	}

	/// <summary>
	/// Every read unboxes a fixed parma slot, so each slot must hold exactly the cast type; an int
	/// slot holding a float throws InvalidCastException.
	/// </summary>
	public void initWithData(ArrayList parma)
	{
		SourcesManager sMgr = SourcesManager.Instance;
		wMgr = WindowManager.GetInstance();
		up_score = new List<Vector2>();
		up_coin = new List<Vector2>();
		gameType = (MGameType)(int)parma[0];
		bool success = (bool)parma[1];
		int score = (int)parma[2];
		float distance = (float)parma[12];
		int coins = (int)parma[3];
		int jumpCount = (int)parma[17];
		int carnivalCount = (int)parma[22];
		int destroyCount = (int)parma[16];
		int hitCount = (int)parma[15];
		string usedItemInfo = (string)parma[8];
		// A missing once-item list is treated as empty, so the parsing below sees no id.
		if (string.IsNullOrEmpty(usedItemInfo))
		{
			usedItemInfo = string.Empty;
		}
		int killBossCount = (int)parma[23];
		int skyModeCount = (int)parma[24];
		int petUpgradeCount = (int)parma[21];
		string[] itemUsedTimers = null;
		string usedPetInfo = (string)parma[9];
		// itemUsedTimers is filled only when a comma appears after the first character.
		if (usedPetInfo.IndexOf(',') > 0)
		{
			itemUsedTimers = usedPetInfo.Split(new char[1]
			{
				','
			});
		}
		int missionIndex = (int)parma[13];
		int weekTopScore = sMgr.GetRankWeekTopScore();
		string[] array2 = new string[3];
		switch (gameType)
		{
		case MGameType.Tutorials:
			bg_spr_frame = 44;
			break;
		case MGameType.Normal:
		{
			bg_spr_frame = 1;
			SureBtnObj.transform.localPosition = new Vector3(0f, -230f);
			labelScore.text = TextFormat.ToMoneyNum(score);
			labelDistance.text = distance.ToString();
			// OnTrigger later replaces this weekly value with the stored all-time high score.
			labelHistoryHighScore.text = weekTopScore.ToString();
			bool coinUpUsed = false;
			// usedItemInfo is a comma list of shop item ids. Each id other than 3 and 4 takes one
			// from its stock when that stock is above 0, and id 4 is never spent here. For "1,3",
			// item 1 loses one, and item 3 loses one and sets coinUpUsed only if its stock is
			// above 0.
			if (usedItemInfo.Length > 0)
			{
				int coinUpID = 3;
				string coinUpKey = "dr_商城物品_" + sMgr.shop_item_name[coinUpID] + "_个数";
				if (usedItemInfo.IndexOf(',') >= 0)
				{
					string[] itemIDs = usedItemInfo.Split(new char[1]
					{
						','
					});
					int itemIDCount = itemIDs.Length;
					for (int i = 0; i < itemIDCount; i++)
					{
						// int.Parse throws FormatException on a part that is not a number,
						// including an empty part as in "1,,3".
						int itemID = int.Parse(itemIDs[i]);
						if (itemID != coinUpID && itemID != coinUpID + 1)
						{
							string countKey = "dr_商城物品_" + sMgr.shop_item_name[itemID] + "_个数";
							// The (short) cast unboxes, so the stored count must be a boxed short;
							// the write keeps the same type.
							short stock = (short)DataRWiter.GetData(countKey);
							if (stock > 0)
							{
								DataRWiter.SetData(countKey, (short)(stock - 1));
							}
						}
					}
					short coinUpStock = (short)DataRWiter.GetData(coinUpKey);
					// A repeated id other than 3 is spent once for each time it appears, while id
					// 3 is spent at most once.
					if (coinUpStock > 0 && Array.Exists(itemIDs, s => int.Parse(s) == coinUpID))
					{
						coinUpUsed = true;
						DataRWiter.SetData(coinUpKey, (short)(coinUpStock - 1));
					}
				}
				else
				{
					// In the single-id path, id 3 goes through the general decrement and sets
					// coinUpUsed even when its stock was 0.
					int itemID = int.Parse(usedItemInfo);
					if (itemID != coinUpID + 1)
					{
						string countKey = "dr_商城物品_" + sMgr.shop_item_name[itemID] + "_个数";
						short stock = (short)DataRWiter.GetData(countKey);
						if (stock > 0)
						{
							DataRWiter.SetData(countKey, (short)(stock - 1));
						}
						if (itemID == coinUpID)
						{
							coinUpUsed = true;
						}
					}
				}
			}
			// Entry 0 of each list holds the base value, with x = -1. Later entries use x as an
			// icon index (0 role, 1 coin pet, 2 coin-up) that OnTrigger reads, so the order of
			// adds matters.
			up_coin.Add(new Vector2(-1f, coins));
			up_score.Add(new Vector2(-1f, score));
			int selectedRole = sMgr.GetSelectedRole();
			// Only one role adds a coin bonus, with x = 0. The bonus is coins times the level's
			// skill percent, truncated: 199 coins at 15 gives 29.85, stored as 29.
			if (sMgr.char_name[selectedRole].Equals("小夫"))
			{
				int roleLevel = sMgr.GetRoleLevel((ushort)selectedRole);
				float skillPercent = (float)Configer.GetConfig("data_人物_" + sMgr.char_name[selectedRole] + "_" + roleLevel + "级_技能参数.f");
				int coinBonus = (int)((float)coins * (skillPercent * 0.01f));
				up_coin.Add(new Vector2(0f, coinBonus));
			}
			int selectedDoraemon = sMgr.GetSelectedDoraemon();
			// A negative selection means no pet. One pet adds a coin bonus with x = 1, and another
			// adds a score bonus to up_score instead.
			if (selectedDoraemon >= 0)
			{
				if (sMgr.himi_item_name[selectedDoraemon].Equals("采钱蜂"))
				{
					int doraemonLevel = sMgr.GetDoraemonLevel((ushort)selectedDoraemon);
					float abilityPercent = (float)Configer.GetConfig("data_秘密道具_" + sMgr.himi_item_name[selectedDoraemon] + "_" + doraemonLevel + "级_能力参数.f");
					int coinBonus = (int)((float)coins * (abilityPercent * 0.01f));
					up_coin.Add(new Vector2(1f, coinBonus));
				}
				else if (sMgr.himi_item_name[selectedDoraemon].Equals("幸运月"))
				{
					int doraemonLevel = sMgr.GetDoraemonLevel((ushort)selectedDoraemon);
					float abilityPercent = (float)Configer.GetConfig("data_秘密道具_" + sMgr.himi_item_name[selectedDoraemon] + "_" + doraemonLevel + "级_能力参数.f");
					int scoreBonus = (int)((float)score * (abilityPercent * 0.01f));
					up_score.Add(new Vector2(0f, scoreBonus));
				}
			}
			if (coinUpUsed)
			{
				// The coin-up bonus is 20% of the base coins, truncated: 199 coins gives 39.8,
				// stored as 39 with x = 2.
				int coinBonus = (int)((float)coins * 0.2f);
				up_coin.Add(new Vector2(2f, coinBonus));
			}
			// The totals include entry 0, the base value: 200 base + 30 role + 40 coin-up gives
			// result_coin 270.
			for (int j = 0; j < up_coin.Count; j++)
			{
				result_coin += (int)up_coin[j].y;
			}
			int totalScore = 0;
			for (int k = 0; k < up_score.Count; k++)
			{
				totalScore += (int)up_score[k].y;
			}
			// The Normal-mode layout is score, distance, coins, item string, role. OnTrigger
			// reads indices 0 and 2.
			result_value_list = new List<object>
			{
				totalScore,
				distance,
				result_coin,
				usedItemInfo,
				sMgr.GetSelectedRole()
			};
			// Normal mode always uses one unit of energy, whereas missions use energy only on a
			// win.
			sMgr.UseEnergy(1f);
			break;
		}
		case MGameType.MissionMode:
		{
			// gameWin keeps the success flag for OnTrigger, which does not get parma.
			gameWin = success;
			if (gameWin)
			{
				SureBtnObj.transform.localPosition = new Vector3(0f, -248f);
			}
			else
			{
				SureBtnObj.SetActive(false);
			}
			labelScore.text = TextFormat.ToMoneyNum(score);
			transLevelModeMsg.localPosition = new Vector3(0f, (!success) ? (-58f) : 0f, 0f);
			byte resultStar = 1;
			int mapIndex = (int)MissionData.indexs[missionIndex].x;
			int levelIndex = (int)MissionData.indexs[missionIndex].y;
			MissionItemInfo missionItemInfo = MissionConfig.Single.mission_maps[mapIndex].item_info[levelIndex];
			// The unconditional increment makes resultStar at least 2, and OnTrigger shows
			// resultStar - 1 stars, so any win shows at least one star.
			resultStar = (byte)(resultStar + 1);
			int twoStarType = (int)missionItemInfo.target[0].x;
			int threeStarType = (int)missionItemInfo.target[1].x;
			// Indexed by a target's type: 0 hits, 1 always 0, 2 boss kills, 3 score, 4 destroyed
			// objects, 5 coins. Any other type throws IndexOutOfRangeException. For example,
			// target[0] = (3, 5000) with a score of 6000 adds a star.
			int[] targetValues = new int[6]
			{
				hitCount,
				0,
				killBossCount,
				score,
				destroyCount,
				coins
			};
			if (targetValues[twoStarType] >= (int)missionItemInfo.target[0].y)
			{
				resultStar = (byte)(resultStar + 1);
			}
			if (targetValues[threeStarType] >= (int)missionItemInfo.target[1].y)
			{
				resultStar = (byte)(resultStar + 1);
			}
			int threeStarValue = targetValues[threeStarType];
			int threeStarGoal = (int)missionItemInfo.target[1].y;
			// Boss missions show kills against a fixed goal of 1. Other missions show progress
			// toward the three-star target, such as 120/150 on the unfinished frame.
			if (missionItemInfo.type == MissionItemInfo.Type.BOSS)
			{
				labelKillBossValue.text = killBossCount + "/" + 1;
				spriteKillBossFinish.Action = 36;
				spriteKillBossFinish.SequenceFrame = ((killBossCount >= 1) ? 1 : 0);
			}
			else
			{
				labelCollectCoinValue.text = threeStarValue + "/" + threeStarGoal;
				spriteCollectCoinFinish.Action = 36;
				spriteCollectCoinFinish.SequenceFrame = ((threeStarValue >= threeStarGoal) ? 1 : 0);
			}
			if (success)
			{
				int selectedRole = sMgr.GetSelectedRole();
				// With resultStar from 2 to 4, the background frame is 6 to 8.
				bg_spr_frame = resultStar + 4;
				// The mission layout is mission index then star byte. OnTrigger unboxes index 1
				// as byte, so it must stay a byte.
				result_value_list = new List<object>
				{
					missionIndex,
					resultStar
				};
				result_coin = coins;
				// The config key uses the 1-based mission number, so index 0 reads the key for
				// mission 1.
				sMgr.UseEnergy((int)Configer.GetConfig("mission_关卡" + (missionIndex + 1) + "_所需豆沙包.i"));
			}
			else
			{
				effectLight.gameObject.SetActive(false);
				bg_spr_frame = 0;
				// On a loss no energy is used and result_value_list stays null.
				PushMissionGift(missionIndex);
			}
			break;
		}
		}
		// musicType is 0 when gameType's underlying value is 0; otherwise it is 1 on failure and 2
		// on success.
		int musicType = (gameType != 0) ? ((!success) ? 1 : 2) : 0;
		SoundManager soundMgr = SoundManager.Instance;
		soundMgr.StopMusic();
		soundMgr.InitMusicSound(soundMgr.result_music);
		soundMgr.PlayMusic(soundMgr.result_music[musicType], 1f, false);
		soundMgr.OpenMusic((!sMgr.GetEnableMusic()) ? false : true);
	}

	/// <summary>
	/// Both shows a reward icon and adds the reward to saved data. Slot x is -172 + 100 × index, so
	/// index 2 sits at 28. Ids 0–1 add to an int resource, id 2 to a float resource and ids 10–49
	/// to shop item id - 10. Other ids are only shown.
	/// </summary>
	private Transform CreateRewardItem(int itemID, int itemCount, int index, float posy)
	{
		ResultRewardItem resultRewardItem = Instantiate(Prefab_RewardItem) as ResultRewardItem;
		resultRewardItem.Init(itemID, "x" + itemCount.ToString());
		Transform transform = resultRewardItem.transform;
		transform.parent = transRewardItemRoot;
		transform.localPosition = new Vector3(-172f + (float)index * 100f, posy, 0f);
		transform.localScale = Vector3.one * 0.8f;
		if (itemID < 2)
		{
			string resourceKey = "dr_资源_" + SourcesManager.Instance.source_name[itemID];
			DataRWiter.SetData(resourceKey, (int)DataRWiter.GetData(resourceKey) + itemCount);
		}
		else if (itemID == 2)
		{
			string resourceKey = "dr_资源_" + SourcesManager.Instance.source_name[itemID];
			DataRWiter.SetData(resourceKey, (float)DataRWiter.GetData(resourceKey) + (float)itemCount);
		}
		else if (itemID >= 10 && itemID < 50)
		{
			// Id 14 overwrites the kind value with itemCount instead of adding to it.
			if (itemID == 14)
			{
				string typeKey = "dr_商城物品_" + SourcesManager.Instance.shop_item_name[itemID - 10] + "_种类";
				DataRWiter.SetData(typeKey, (short)itemCount);
			}
			else
			{
				string countKey = "dr_商城物品_" + SourcesManager.Instance.shop_item_name[itemID - 10] + "_个数";
				// The short sum wraps if it goes past 32767, because the cast is unchecked.
				DataRWiter.SetData(countKey, (short)((short)DataRWiter.GetData(countKey) + (short)itemCount));
			}
		}
		return transform;
	}

	/// <summary>
	/// Runs at most once per component because of the guard below. For tutorials it only sets the
	/// guard.
	/// </summary>
	public void OnTrigger(object o)
	{
		if (anima_last_frame)
		{
			return;
		}
		anima_last_frame = true;
		SourcesManager sMgr = SourcesManager.Instance;
		switch (gameType)
		{
		case MGameType.Tutorials:
			break;
		case MGameType.Normal:
		{
			labelScore.transform.localPosition = new Vector3(25f, 104f);
			labelScore.fontSize = 25;
			transNormalModeMsg.gameObject.SetActive(true);
			transLevelModeMsg.gameObject.SetActive(false);
			Transform coinItem = CreateRewardItem(1, (int)result_value_list[2], 0, 17f);
			string[] iconPaths = new string[3]
			{
				"perfab/result_ui_element/suneo_icon",
				"perfab/result_ui_element/been_coin_icon",
				"perfab/result_ui_element/coin_up_icon"
			};
			// Entry 0 of up_coin is the base, so only bonus entries get an icon. Icons sit 90
			// units apart to the right of the coin item, each starts i seconds later, and each
			// moves back to the coin item's origin. The middle path point keeps the prefab's
			// value.
			int bonusCount = up_coin.Count - 1;
			for (int i = 0; i < bonusCount; i++)
			{
				ScaleAnima scaleAnima = (Instantiate(Resources.Load<ScaleAnima>(iconPaths[(int)up_coin[i + 1].x])) as ScaleAnima);
				Transform iconTransform = scaleAnima.transform;
				iconTransform.parent = coinItem;
				iconTransform.localPosition = Vector3.right * 90f * (float)(i + 1);
				scaleAnima.delay = i;
				scaleAnima.Begin();
				MovingAnima movingAnima = scaleAnima.GetComponent<MovingAnima>();
				movingAnima.path[0] = iconTransform.localPosition;
				movingAnima.path[2] = Vector3.zero;
				movingAnima.delay = i;
				movingAnima.Begin();
			}
			// CoinUp appears when up_score has any bonus entry beyond the base.
			if (up_score.Count > 1)
			{
				CoinUp.SetActive(true);
			}
			int highScore = (int)DataRWiter.GetData("dr_无尽模式_历史最高分");
			// A score equal to the record writes nothing.
			if ((int)result_value_list[0] > highScore)
			{
				highScore = (int)result_value_list[0];
				DataRWiter.SetData("dr_无尽模式_历史最高分", (int)result_value_list[0]);
			}
			labelHistoryHighScore.text = highScore.ToString();
			int challengeCount = (int)DataRWiter.GetData("dr_无尽模式_挑战次数");
			DataRWiter.SetData("dr_无尽模式_挑战次数", challengeCount + 1);
			DataRWiter.instance.SaveData("dr");
			ActionTrace.instance.upLoadData(string.Format("完成{0}", gameType.ToString()), string.Empty);
			break;
		}
		case MGameType.MissionMode:
			if (gameWin)
			{
				labelScore.transform.localPosition = new Vector3(25f, 42f);
				labelScore.fontSize = 20;
				transNormalModeMsg.gameObject.SetActive(false);
				transLevelModeMsg.gameObject.SetActive(true);
				float posy = -7.5f;
				int rewardIndex = 0;
				CreateRewardItem(1, result_coin, rewardIndex, posy);
				rewardIndex++;
				int missionIndex = (int)result_value_list[0];
				byte resultStar = (byte)result_value_list[1];
				// shownStars is the number of stars shown, 1 to 3.
				int shownStars = resultStar - 1;
				byte missionState = sMgr.GetMissionState(missionIndex);
				int starTotal = sMgr.GetMissionStar();
				string missionLabel = "mission_关卡" + (missionIndex + 1);
				DataRWiter.SetData("dr_挑战模式_通关次数", (int)DataRWiter.GetData("dr_挑战模式_通关次数") + 1);
				int maxUnlocked = (int)DataRWiter.GetData("dr_挑战模式_最大开启");
				// With maxUnlocked 5, clearing index 4 or higher raises it to 6, while index 3
				// leaves it unchanged.
				if (missionIndex > maxUnlocked - 2)
				{
					DataRWiter.SetData("dr_挑战模式_最大开启", maxUnlocked + 1);
				}
				// State 1 marks a mission that is open but not yet cleared, as the next-mission
				// write below shows. First-clear rewards come only from this state. Each of the
				// two configured rewards is added when its type config exists and is not negative.
				if (missionState == 1)
				{
					object firstTypeConfig = Configer.GetConfig(missionLabel + "_首通奖励类型.b");
					if (firstTypeConfig != null)
					{
						int firstType = (int)firstTypeConfig;
						if (firstType >= 0)
						{
							int firstCount = (int)Configer.GetConfig(missionLabel + "_首通奖励数量.i");
							CreateRewardItem(firstType, firstCount, rewardIndex, posy);
							rewardIndex++;
							object secondTypeConfig = Configer.GetConfig(missionLabel + "_首通奖励2类型.b");
							if (secondTypeConfig != null)
							{
								int secondType = (int)secondTypeConfig;
								if (secondType >= 0)
								{
									int secondCount = (int)Configer.GetConfig(missionLabel + "_首通奖励2数量.i");
									CreateRewardItem(secondType, secondCount, rewardIndex, posy);
									rewardIndex++;
								}
							}
						}
					}
					// Stars from an uncleared mission are added once here. If resultStar is greater than 1,
					// the block below then writes the total again using resultStar minus state 1, which
					// gives the same value.
					DataRWiter.SetData("dr_挑战模式_闯关星数", starTotal + resultStar - 1);
				}
				else if (shownStars > 1)
				{
					object twoStarTypeConfig = Configer.GetConfig(missionLabel + "_2星奖励类型.b");
					if (twoStarTypeConfig != null)
					{
						int twoStarType = (int)twoStarTypeConfig;
						if (twoStarType >= 0)
						{
							float twoStarChance = (float)Configer.GetConfig(missionLabel + "_2星奖励几率.f");
							// Random.Range(0, 100) gives 0 to 99, so a chance of 0.3 passes for 30
							// of the 100 values, 0 never passes and 1 always does.
							if ((float)UnityEngine.Random.Range(0, 100) * 0.01f < twoStarChance)
							{
								int twoStarCount = (int)Configer.GetConfig(missionLabel + "_2星奖励数量.i");
								CreateRewardItem(twoStarType, twoStarCount, rewardIndex, posy);
								rewardIndex++;
							}
						}
					}
					// The three-star reward needs three shown stars and rolls separately from the
					// two-star reward.
					if (shownStars > 2)
					{
						object threeStarTypeConfig = Configer.GetConfig(missionLabel + "_3星奖励类型.b");
						if (threeStarTypeConfig != null)
						{
							int threeStarType = (int)threeStarTypeConfig;
							if (threeStarType >= 0)
							{
								float threeStarChance = (float)Configer.GetConfig(missionLabel + "_3星奖励几率.f");
								if ((float)UnityEngine.Random.Range(0, 100) * 0.01f < threeStarChance)
								{
									int threeStarCount = (int)Configer.GetConfig(missionLabel + "_3星奖励数量.i");
									CreateRewardItem(threeStarType, threeStarCount, rewardIndex, posy);
									rewardIndex++;
								}
							}
						}
					}
				}
				// Replacing state 3 (two stars) with resultStar 4 adds 1 to the star total; an
				// equal or lower result writes nothing.
				if (resultStar > missionState)
				{
					DataRWiter.SetData("dr_挑战模式_第_" + missionIndex + "_关", resultStar);
					DataRWiter.SetData("dr_挑战模式_闯关星数", starTotal + resultStar - missionState);
				}
				// The next mission is opened only while its state is still 0, so a next mission
				// that is already cleared keeps its stars.
				if (missionIndex < sMgr.GetMissionTotal() - 1 && sMgr.GetMissionState(missionIndex + 1) == 0)
				{
					DataRWiter.SetData("dr_挑战模式_第_" + (missionIndex + 1) + "_关", (byte)1);
				}
				// star_efs needs at least three elements for a three-star win.
				for (int l = 0; l < shownStars; l++)
				{
					star_efs[l].SetActive(true);
				}
				DataRWiter.instance.SaveData("dr");
				ActionTrace.instance.upLoadData(string.Format("完成{0}", gameType.ToString()), shownStars.ToString());
			}
			else
			{
				// A loss writes and saves nothing.
				FailBtns.SetActive(true);
				ActionTrace.instance.upLoadData(string.Format("失败{0}", gameType.ToString()), string.Empty);
			}
			break;
		}
	}

	public void PushInfinityGift()
	{
		Sales.Instance.Push("无尽模式结算推送", delegate
		{
			StateManager.GetInstance().ChangeStateWithData(Config.State.MAIN_MENU, new ArrayList
			{
				MGameType.Normal
			});
		});
	}

	/// <summary>
	/// The push is skipped for mission index 3 when GetDoraemonHold(3) is true; otherwise it sends
	/// the 1-based mission number.
	/// </summary>
	public void PushMissionGift(int missionID)
	{
		if (missionID == 3 && SourcesManager.Instance.GetDoraemonHold(3))
		{
			return;
		}
		Sales.Instance.Push("闯关模式失败推送", (missionID + 1).ToString(), null);
	}
}
