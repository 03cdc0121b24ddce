/*
 * Drives the fight through the test engine, starting each test by clearing the GameData and
 * GameEventCanter singletons and pointing DllApi at the test folders. LauncherJson writes a save
 * file and calls NewMainTest's private GetGameJson by reflection, so the fight JSON fed to
 * GameData.InitOnceGameData is the one the launcher builds. Tests then check how each mode is
 * parsed, the result JSON, the HP and bonus rules, pickups, jump physics, falls and the object
 * pool. Several tests build MGameMain, and sometimes MGameFlow, by hand before loading data,
 * because those readers take units and state from them.
 */
using System;
using System.IO;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;

// The fight: its start from GameManager.startGame, the fight JSON each mode sends, the result JSON,
// and the rules of a run that work without the fight's prefabs.
public class FightTests : TestWorld
{
	/// <summary>
	/// Shared GameData singleton, taken after the constructor clears it; every test writes to it,
	/// so the reset below is what keeps tests apart.
	/// </summary>
	GameData data;

	public FightTests()
	{
		// Both singletons outlive a test in the same process, so clearing values and event
		// subscribers here stops one test's handlers and numbers from reaching the next.
		GameData.GetInstance().ClearData();
		GameEventCanter.GetInstance().Clear();
		// Runs before any test reads game files, so file lookups resolve against the test world's
		// streaming and persistent folders.
		DllApi.initialize(Application.streamingAssetsPath, Application.persistentDataPath, Application.dataPath, "1.0");
		data = GameData.GetInstance();
	}

	// The fight JSON as the developer launcher builds it from its saved choices.
	string LauncherJson(string save)
	{
		// The file name is fixed, so each call overwrites the previous choices and the last call
		// wins.
		File.WriteAllText(Path.Combine(PersistentPath, "testsave.json"), save);
		NewMainTest launcher = new GameObject("launcher").AddComponent<NewMainTest>();
		// GetGameJson is private, hence reflection; if it is renamed, GetMethod returns null and
		// Invoke throws NullReferenceException.
		MethodInfo get = typeof(NewMainTest).GetMethod("GetGameJson", BindingFlags.NonPublic | BindingFlags.Instance);
		return (string)get.Invoke(launcher, null);
	}

	// What the GameFight scene would hold: the ILoaderOnScene that VLoading hands the JSON to.
	class FightLoader : MonoBehaviour, ILoaderOnScene
	{
		/// <summary>
		/// Set by StartLoad; the test polls it to know that VLoading has handed over the JSON.
		/// </summary>
		public string json;
		/// <summary>
		/// Stays false until the test sets it, so the loading screen stays up; GetProgress and
		/// IsDone both read it.
		/// </summary>
		public bool done;
		public void StartLoad(string dataJson) { json = dataJson; }
		public float GetProgress() { return done ? 1 : 0; }
		public bool IsDone() { return done; }
	}

	[Fact]
	public void LuaStartsTheFight_LoadingShowsAPictureAndTip_TheFightGetsTheJson_StopGameHandsTheResultBack()
	{
		Engine.RegisterScene("game", () => {});
		Engine.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<VLoading>());
		FightLoader loader = null;
		Engine.RegisterScene("GameFight", () => loader = new GameObject("MGameMain").AddComponent<FightLoader>());
		// fight_mode 1 is the normal mode, as InitOnceGameData_ReadsWhatEachModeSends shows.
		string json = LauncherJson("{\"fight_mode\":1}");
		Engine.LoadScene("game");
		GameObject client = new GameObject("Client");
		// Client survives the scene changes, so the AudioSource handed to SoundManager stays alive
		// through Loading and GameFight.
		UnityEngine.Object.DontDestroyOnLoad(client);
		SoundManager.Instance.InitMusicPlayer(client.AddComponent<AudioSource>());
		GameManager.unfullGame = false;
		Directory.CreateDirectory(Path.Combine(PersistentPath, "script"));
		// stop_game stores the result the game calls back with, and the launcher JSON sits in a
		// level-2 long bracket so its quotes need no escaping.
		File.WriteAllText(Path.Combine(PersistentPath, "script", "fight.lua"),
			"function stop_game(r) result = r end\nfunction get_result() return result end\nGameManager.startGame([==[" + json + "]==], 0)\n");
		LuaScriptMgr lua = new LuaScriptMgr();

		lua.DoFile("fight.lua");
		// Running the file calls startGame; the loop then steps up to 10 frames until the
		// GameFight factory has built the loader and VLoading has passed it the JSON.
		Assert.True(Engine.StepUntil(() => loader != null && loader.json != null, 10));
		// The loaded level name is still Loading while the fight's loader runs.
		Assert.Equal("Loading", Application.loadedLevelName);
		// A Lua long string reads each CR LF as LF.
		Assert.Equal(json.Replace("\r\n", "\n"), loader.json);
		// The loading screen shows its label text and a sprite whose texture has a width above
		// zero.
		Assert.Equal("正在加载...", UnityEngine.Object.FindObjectOfType<UILabel>().text);
		Assert.True(UnityEngine.Object.FindObjectOfType<SpriteRenderer>().sprite.texture.width > 0);
		VLoading screen = UnityEngine.Object.FindObjectOfType<VLoading>();
		// Finishing the loader lets VLoading close: within two frames its object is destroyed,
		// which Unity's overloaded == reports as null, while the loader lives on.
		loader.done = true;
		Engine.Step(2);
		Assert.True(screen == null);
		Assert.True(loader != null);

		// stopGame returns to the game scene within 10 frames, and one more step lets the result
		// reach Lua's stop_game, read back through get_result.
		GameManager.stopGame("{\"fight_data\":{\"fight_score\":5}}");
		Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "game", 10));
		Engine.Step();
		Assert.Equal("{\"fight_data\":{\"fight_score\":5}}", lua.CallLuaFunction("get_result")[0]);
		lua.Destroy();
	}

	[Fact]
	public void InitOnceGameData_ReadsWhatEachModeSends()
	{
		// Shop slots 0 (shield) and 5 (carnival percent 1); powers 0 and 2.
		string shield = ",\"use_shop_item_0\":1,\"use_shop_item_5\":1,\"power_switch_0\":1,\"power_switch_2\":1";

		// Mission mode (0) on map 0 reads the items but leaves the shield off, and carnival gets a
		// count of 1 and 12 weights.
		data.InitOnceGameData(LauncherJson("{\"fight_mode\":0,\"map_index\":0" + shield + "}"));
		Assert.Equal(GameData.GAME_MODE_MISSION, data.gameMode);
		Assert.Equal(0, data.missionIndex);
		Assert.False(data.haveShield);
		Assert.Equal(1, data.carnivalCount);
		Assert.Equal(12, data.carnivalWeightList.Length);

		// Normal mode with the same choices turns the shield on and shows tips for slots 0 and 5
		// as ids 10 and 19. Carnival becomes a percent of 1, and powers 0 and 2 set quick fall and
		// mutilJump while quick-fall jump stays off.
		data.InitOnceGameData(LauncherJson("{\"fight_mode\":1" + shield + "}"));
		Assert.Equal(GameData.GAME_MODE_NORMAL, data.gameMode);
		Assert.True(data.haveShield);
		Assert.Equal(new[] { "10", "19" }, data.needShowTipShopItemIds);
		Assert.Equal(1f, data.carnivalPercent);
		Assert.True(data.quickFallSwitch);
		Assert.False(data.quickFallJumpSwitch);
		Assert.True(data.mutilJumpSwitch);
		// Defaults the launcher fills in for normal mode: role 50 with revive costs 1 and 2, 100
		// HP, pet 20000 with skill 1, and no time limit.
		Assert.Equal("50", data.GetCurrentRoleID());
		Assert.Equal(new[] { 1, 2 }, data.GetCurrectRoleData().reviveNeeded);
		Assert.Equal(100, data.MaxHP);
		Assert.Equal(100f, data.Once_hp);
		Assert.Equal("1", data.petDatas["20000"].petSkillId);
		Assert.Equal(0, data.fightMaxTime);
		// a slot before the last leaves a comma at the end of the item list: "[10,]"
		data.InitOnceGameData(LauncherJson("{\"fight_mode\":1,\"use_shop_item_0\":1}"));
		// The trailing comma yields no empty id.
		Assert.Equal(new[] { "10" }, data.needShowTipShopItemIds);

		// Doko mode (2) takes its time limit from doko_time and gets no carnival weights.
		data.InitOnceGameData(LauncherJson("{\"fight_mode\":2,\"doko_time\":45}"));
		Assert.Equal(GameData.GAME_MODE_DOKODEMO_DOOR, data.gameMode);
		Assert.Equal(45, data.fightMaxTime);
		Assert.Equal(0, data.carnivalCount);
		Assert.Empty(data.carnivalWeightList);

		data.InitOnceGameData(LauncherJson("{\"fight_mode\":3,\"pvp_mode_role_pet\":[" +
			"{\"role\":0,\"role_level\":0,\"pet\":0,\"pet_level\":0},{\"role\":0,\"role_level\":0,\"pet\":0,\"pet_level\":0}]}"));
		// PvP mode (3) with two role and pet pairs keeps both roles, each with a distance, folds
		// the identical pets into one entry and starts on the first role.
		Assert.Equal(GameData.GAME_MODE_PVP, data.gameMode);
		Assert.Equal(2, data.roleDatas.Length);
		Assert.Equal(2, data.roleRunDistances.Length);
		Assert.Single(data.petDatas);
		Assert.Equal(0, data.currectUsedRoleSuffix);
	}

	[Fact]
	public void InitOnceGameData_FailsOnTextThatIsNotAFightJson()
	{
		data.InitOnceGameData(LauncherJson("{\"fight_mode\":2,\"doko_time\":45}"));
		// A truncated JSON throws FormatException and leaves the earlier mode in place, so
		// gameMode is not written before parsing fails; a well-formed fight_data missing the rest
		// throws IndexOutOfRangeException.
		Assert.Throws<FormatException>(() => data.InitOnceGameData("{\"fight_data\":{\"fight_mode\":1,"));
		Assert.Equal(GameData.GAME_MODE_DOKODEMO_DOOR, data.gameMode);
		Assert.Throws<IndexOutOfRangeException>(() => data.InitOnceGameData("{\"fight_data\":{\"fight_mode\":1}}"));
	}

	[Fact]
	public void GameResultJson_ReportsTheRunsCounters()
	{
		// Distances below are set in main.oneMetrePixel units, and the result reports them in
		// metres.
		MGameMain main = new GameObject("MGameMain").AddComponent<MGameMain>();
		data.InitGlobalData();
		// Item 3 and obstacles 1 and 2 start at zero; obstacle 1 stays at zero and is left out of
		// the kill list, which holds only obstacle 2.
		data.saveInfo_ItemUsedTimers.Add("3", 0);
		data.saveInfo_ObstacleDetroyTimers.Add("1", 0);
		data.saveInfo_ObstacleDetroyTimers.Add("2", 0);
		data.InitOnceGameData(LauncherJson("{\"fight_mode\":1}"));

		// 1234.6 rounds to 1235 in fight_score.
		data.Once_score = 1234.6f;
		data.Once_coin = 56;
		data.Once_Diamond = 7;
		// Ten metres in pixel units, reported back as fight_distance 10.
		data.RunedDistanceAll = 10 * main.oneMetrePixel;
		data.roleRunDistances[0] = 10 * main.oneMetrePixel;
		data.saveInfo_ItemUsedTimers["3"] = 4;
		data.saveInfo_ObstacleDetroyTimers["2"] = 3;
		data.saveInfo_JumpCount = 9;
		data.saveInfo_KILL_BOSS_List.Add(true);
		data.saveInfo_RoleLoseInfo.Add(new RoleLosePosition("1", 300));
		// Reported as is_winner 1.
		data.overMission = true;

		JSONNode result = JSON.Parse(data.GetGameResultJson())["fight_data"];
		Assert.Equal(1, result["fight_mode"].AsInt);
		Assert.Equal(1, result["is_winner"].AsInt);
		Assert.Equal(1235, result["fight_score"].AsInt);
		Assert.Equal(56, result["fight_reward_gold"].AsInt);
		Assert.Equal(7, result["fight_reward_diamond"].AsInt);
		Assert.Equal(4, result["fight_reward_tools"]["3"].AsInt);
		Assert.Equal(10, result["fight_distance"].AsInt);
		Assert.Equal("10000", result["fight_gate_index"].Value);
		Assert.Equal(9, result["fight_jump_times"].AsInt);
		Assert.Equal(1, result["fight_kill_monster_list"].Count);
		Assert.Equal(3, result["fight_kill_monster_list"]["2"].AsInt);
		Assert.Equal(1, result["fight_kill_boss_list"][0].AsInt);
		Assert.Equal(10, result["hero_define"][0]["hero_distance"].AsInt);
		// The loss entry is written as a pair whose second element is the position 300.
		Assert.Equal(300, result["fight_loss_info"][0][1].AsInt);
		// No distance reward was reached, so the list is empty.
		Assert.Equal(0, result["fight_distance_list"].Count);

		// a coin count with a fraction, on a device whose locale writes a decimal comma
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// Under de-DE a float prints with a decimal comma; the result must still parse back as
		// 2.5, so its number text does not follow the current culture, and the finally restores
		// the culture for later tests.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			data.Once_coin = 2.5f;
			Assert.Equal(2.5f, JSON.Parse(data.GetGameResultJson())["fight_data"]["fight_reward_gold"].AsFloat);
		}
		finally
		{
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void DistanceRewards_AreReadFromTheTablesAndReachedOneKillEventAtATime()
	{
		MGameMain main = new GameObject("MGameMain").AddComponent<MGameMain>();
		data.InitGlobalData();
		data.InitOnceGameData(LauncherJson("{\"fight_mode\":1}"));

		// Normal mode's distance rewards come from the tables: type 2, thresholds every 100 up to
		// 600, and a name, count and icon keyed by threshold.
		Assert.Equal(2, data.disReward_type);
		Assert.Equal(new[] { 100, 200, 300, 400, 500, 600 }, data.disReward_dis_list);
		Assert.Equal("铜锣烧", data.disReward_reward_names[100]);
		Assert.Equal("钻石", data.disReward_reward_names[500]);
		Assert.Equal("coin", data.disReward_reward_names[600]);
		Assert.Equal(4, data.disReward_reward_count[600]);
		Assert.Equal("fight/sprite", data.disReward_icon_path[600]);
		Assert.Equal("default", data.disReward_icon_id[600]);
		Assert.Equal("default", data.disReward_icon_id[100]);

		PguiDistanceRewardPanel panel = new GameObject("panel").AddComponent<PguiDistanceRewardPanel>();
		main.distanceReward = new DistanceReward(data.disReward_dis_list, panel);
		int next = 0;
		// The handler records each threshold the reward announces as the next one.
		GameEventCanter.GetInstance().Event_MGame_ChangeNextDistanceReward += d => next = d;
		// Each change to the destroy count reaches at most one threshold. At 250 only 100 is
		// reached and 200 is announced, even though 250 is past 200; at 251, 200 is reached and
		// 300 announced, so the list holds two entries, the second being 200.
		data.saveInfo_ObstacleDetroyCount = 250;
		Assert.Equal(200, next);
		data.saveInfo_ObstacleDetroyCount = 251;
		Assert.Equal(300, next);
		JSONNode reached = JSON.Parse(data.GetGameResultJson())["fight_data"]["fight_distance_list"];
		Assert.Equal(2, reached.Count);
		Assert.Equal("200", reached[1].Value);
	}

	[Fact]
	public void DistanceRewardIcon_IsTheOneOfTheHighestThresholdReached()
	{
		Directory.CreateDirectory(Path.Combine(PersistentPath, "level"));
		// Written before InitOnceGameData so this table is in place when the rewards are built.
		File.WriteAllText(Path.Combine(PersistentPath, "level/account_diamond.json"),
			"{\"level_define\":{\"level_info\":[[0,\"x\"],[5,\"icon_reward\"],[100,\"y\"]]}}");
		data.InitOnceGameData(LauncherJson("{\"fight_mode\":1}"));
		// the reward at 500 is 10 diamonds
		Assert.Equal("fight/sprite", data.disReward_icon_path[500]);
	}

	[Fact]
	public void Hp_IsClampedDrainsTheBoostFirstAndTellsLowAndZeroOnce_AndALauncherRevivePaysAtOnce()
	{
		data.InitOnceGameData(LauncherJson("{\"fight_mode\":1}"));
		GameEventCanter events = GameEventCanter.GetInstance();
		int low = 0, zero = 0;
		events.Event_MGame_GUI_ShowHpHelo += () => low++;
		events.Event_MGame_GUI_HideHpHelo += () => low--;
		data.Event_Hp_Zero += () => zero++;

		// HP is clamped to MaxHP, 100.
		data.Once_hp = 150;
		Assert.Equal(100f, data.Once_hp);
		// Boost HP sits above the cap: 100 + 20 = 120, so 130 is clamped to 120.
		data.SetBoostHP(20);
		Assert.Equal(120f, data.Once_hp);
		data.Once_hp = 130;
		Assert.Equal(120f, data.Once_hp);
		// Losses drain the boost first, so 110 leaves 10 of boost.
		data.Once_hp = 110;
		Assert.Equal(10f, data.BoostHP);
		// Dropping to 20 empties the boost and shows the low-HP warning once; rising to 30 hides
		// it again.
		data.Once_hp = 20;
		Assert.Equal(0f, data.BoostHP);
		Assert.Equal(1, low);
		data.Once_hp = 30;
		Assert.Equal(0, low);
		// -5 clamps to 0 and raises Event_Hp_Zero, and setting 0 again does not raise it a second
		// time.
		data.Once_hp = -5;
		data.Once_hp = 0;
		Assert.Equal(0f, data.Once_hp);
		Assert.Equal(1, zero);

		bool? revived = null;
		events.Event_MGame_OnStrengthReliveHandle += ok => revived = ok;
		// With unfullGame true, tryCostReliveStrength answers within the call, reporting success
		// through Event_MGame_OnStrengthReliveHandle.
		GameManager.unfullGame = true;
		GameManager.tryCostReliveStrength(data.GetCurrectRoleData().reviveNeeded[0], 50);
		Assert.True(revived);
	}

	[Fact]
	public void BonusTime_CollectsFiveDifferentPickupsAndClears()
	{
		int changes = 0, clears = 0;
		data.Event_Bonustime_Change += id => changes++;
		data.Event_Bonustime_Clear += () => clears++;

		// Seven adds (5, then 0 to 4, then 2 again) raise six changes, so one of them is not
		// reported.
		data.AddBonustimeVaule(5);
		for (int id = 0; id < 5; id++)
			data.AddBonustimeVaule(id);
		data.AddBonustimeVaule(2);
		Assert.Equal(6, changes);

		// After the clear, an add raises a change again.
		data.ClearBonustimeVaule();
		Assert.Equal(1, clears);
		data.AddBonustimeVaule(3);
		Assert.Equal(7, changes);
	}

	[Fact]
	public void PickedItem_AddsItsTableScoreGoldAndDiamondAndCountsItsUse()
	{
		new GameObject("MGameMain").AddComponent<MGameMain>();
		new GameObject("audio").AddComponent<AudioManager>();
		data.InitGlobalData();
		data.saveInfo_ItemUsedTimers.Add("3", 0);
		// The fight item table from streaming assets supplies each item's score, gold and diamond.
		data.InitItemData(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "item/item_fight.json")));

		GameObject go = new GameObject("food");
		go.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero, 1);
		Item_Food food = go.AddComponent<Item_Food>();
		// With no itemID the score is 0; item 3 scores 10.
		Assert.Equal(0, food.GetItemScore());
		food.itemID = "3";
		Assert.Equal(10, food.GetItemScore());
		// Two picks add 2 × 10 score and 2 × 1 gold, add no diamond, and count two uses of item 3.
		food.PickItem();
		food.PickItem();

		Assert.Equal(20f, data.Once_score);
		Assert.Equal(2f, data.Once_coin);
		Assert.Equal(0, data.Once_Diamond);
		Assert.Equal(2, data.saveInfo_ItemUsedTimers["3"]);
	}

	[Fact]
	public void Jump_PeaksAtTheConfiguredHeightOrTakesTheConfiguredSpeeds()
	{
		MGameMain main = new GameObject("MGameMain").AddComponent<MGameMain>();
		main.InitGravityAndJumpSpeed(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "fight/fight_role_global.json")));
		// From the global role table, speed v and gravity g give a peak of v² / (2g) = 200 and a
		// rise time of v / g = 200, and the kill bounce speed is 300/400 of the jump speed.
		float peak = main.RoleJumpSpeed * main.RoleJumpSpeed / (2 * -main.RoleGravity);
		Assert.Equal(200f, peak, 3);
		Assert.Equal(200f, main.RoleJumpSpeed / -main.RoleGravity, 3);
		Assert.Equal(main.RoleJumpSpeed * 300 / 400, main.RoleKillUpSpeed, 3);

		// The fixed-time jump type takes its gravity and speed straight from its own keys.
		main.InitGravityAndJumpSpeed("{\"跳跃类型\":\"锁时间\",\"跳跃-锁时间-重力加速度\":-3,\"跳跃-锁时间-起跳速度\":12}");
		Assert.Equal(MGameMain.JumpType.FixedTime, main.jumpType);
		Assert.Equal(-3f, main.RoleGravity);
		Assert.Equal(12f, main.RoleJumpSpeed);
	}
	// The fight's scene object (MGameMain and its MGameFlow), as far as MGameFlow.Init gets without prefabs.
	MGameFlow FightFlow(MGameMain main)
	{
		// The flow is wired to main before Init.
		MGameFlow flow = main.gameObject.AddComponent<MGameFlow>();
		main.gameFlow = flow;
		// Init is asserted to throw NullReferenceException, so a change that lets it finish, or
		// fail elsewhere, breaks every test that uses this helper.
		Assert.Throws<NullReferenceException>(() => flow.Init(main));
		return flow;
	}

	[Fact]
	public void AFallIsRescuedOnceByChance_ThenByACharge_ThenKills()
	{
		MGameMain main = new GameObject("MGameMain").AddComponent<MGameMain>();
		data.InitOnceGameData(LauncherJson("{\"fight_mode\":1}"));
		MGameFlow flow = FightFlow(main);
		GameObject pet = new GameObject("pet");
		pet.AddComponent<MagnetObject>();
		main.currentPet = pet.AddComponent<PetBase>();
		GameObject roleObject = new GameObject("role");
		// The object is inactive while its components are added, so their Awake runs only on
		// activation, when all of them are present.
		roleObject.SetActive(false);
		roleObject.AddComponent<XSprite>();
		roleObject.AddComponent<MagnetObject>();
		roleObject.AddComponent<BuffableObject>();
		GameCharacter role = roleObject.AddComponent<GameCharacter>();
		roleObject.SetActive(true);
		role.banChangAction = true;

		// With a drop-save chance of 1 the first fall is rescued, and dropSave stays 0.
		data.probDropSaveOnceProb = 1;
		flow.RoleDropOutScreen(role);
		Assert.Equal(0, data.dropSave);
		// A charge of 1 rescues the second fall and is used up, with HP still 100.
		data.dropSave = 1;
		flow.RoleDropOutScreen(role);
		Assert.Equal(0, data.dropSave);
		Assert.Equal(100f, data.Once_hp);
		// A third fall with neither chance nor charge kills: HP drops to 0.
		flow.RoleDropOutScreen(role);
		Assert.Equal(0f, data.Once_hp);
	}
	[Fact]
	public void ACopyReturnedToThePoolIsReused_AndAReturnedPortalLeavesTheFlowsList()
	{
		MGameMain main = new GameObject("MGameMain").AddComponent<MGameMain>();
		main.guiPanel = new GameObject("gui").AddComponent<UIPanel>();
		MGameFlow flow = FightFlow(main);
		ObjectFactory.InitFactory();

		GameObject portalObject = new GameObject("portal");
		// The prefab is inactive while its fields are set, so DokodemoTransfer's Awake sees them
		// on activation.
		portalObject.SetActive(false);
		DokodemoTransfer portalPrefab = portalObject.AddComponent<DokodemoTransfer>();
		portalPrefab.maskCamera = new GameObject("mask").AddComponent<Camera>();
		portalPrefab.unusedPauseComponents = new Behaviour[0];
		portalObject.SetActive(true);
		DokodemoTransfer portal = (DokodemoTransfer)ObjectFactory.CreateObject(portalPrefab, main.transform);
		// The flow's private portal list is read by reflection; creating a portal from the factory
		// adds it.
		var portals = (System.Collections.Generic.List<DokodemoTransfer>)typeof(MGameFlow)
			.GetField("onSceneDokodemoTransfer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(flow);
		Assert.Equal(new[] { portal }, portals);
		// Deleting returns the portal to the pool and removes it from the flow's list.
		ObjectFactory.DeteleObject(portal);
		Assert.Empty(portals);

		UISprite ring = new GameObject("ring").AddComponent<UISprite>();
		new GameObject("Helo").transform.parent = ring.transform;
		GameObject clockObject = new GameObject("clock");
		// Same inactive setup, so Effect_Clock's Awake sees its ring prefab.
		clockObject.SetActive(false);
		clockObject.AddComponent<Effect_Clock>().ringSpritePrefab = ring;
		Effect_Clock clock = (Effect_Clock)ObjectFactory.CreateObject(clockObject, main.transform);
		// A copy deleted into the pool comes back as the same instance on the next create from the
		// same prefab.
		ObjectFactory.DeteleObject(clock);
		Assert.Same(clock, ObjectFactory.CreateObject(clockObject, main.transform));
	}
}
