/*
 * Tests the lobby's save data, config tables, daily tasks, login streak and purchases by driving
 * the real components over engine frames. LoadTables re-initializes the native plug-in and runs
 * ExtendsLoader as a coroutine until its callback fires. Each test calls it first, and calls it
 * again to act as a restart that re-reads whatever was saved. Listeners are plain IDataTrigger
 * objects on DataRWiter.instance.trigger, which LoadTables clears, so a listener has to be added
 * again after each reload.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Xunit;

// The earlier version's C# lobby: its save data (DataRWiter), its tables (Configer), the daily
// tasks that listen to the save data, and SourcesManager's purchase rules.
public class LobbyTests : TestWorld
{
	/// <summary>
	/// It has no members; it exists only so a GameObject can run the coroutines that ExtendsLoader
	/// and ABManager take.
	/// </summary>
	class Runner : MonoBehaviour {}

	class Heard : IDataTrigger
	{
		public List<string> changes = new List<string>();
		public void onDataChange(string key, object before, object after)
		{
			// Each change is one string holding the key and the old and new values, so one assert
			// checks the order of notifications and both values.
			changes.Add(key + ":" + before + ">" + after);
		}
	}

	class Answer : INetWorkEvent
	{
		/// <summary>
		/// Only the last code is kept, so each ContinueRun result has to be asserted before the
		/// next call overwrites it.
		/// </summary>
		public Config.Code code;
		public void OnEvent(Config.Code code, object data) { this.code = code; }
	}

	// Loads the tables as Login does: ExtendsLoader over package/dlsjs.json, started as a
	// coroutine of a screen.
	static void LoadTables()
	{
		DllApi.initialize(Application.streamingAssetsPath, Application.persistentDataPath, Application.dataPath, "1.0");
		// Without this, a Task or Heard added before a reload would still hear the next test
		// step's changes.
		DataRWiter.instance.trigger.Clear();
		bool done = false;
		Runner screen = new GameObject("login").AddComponent<Runner>();
		// The lambda sets done when InitLoad finishes; StepUntil then advances frames until done
		// or 30 frames, and the assert fails if loading takes longer.
		screen.StartCoroutine(new ExtendsLoader().InitLoad("dlsjs.json", screen, () => done = true));
		Assert.True(Engine.StepUntil(() => done, 30));
	}

	// The lobby's screen manager showing an empty main menu, as Task and the purchases expect.
	static void ShowMainMenu()
	{
		GameObject root = new GameObject("ui");
		// A component added to an inactive object gets no Awake or OnEnable until activation, so
		// both run only after winMgr and root are assigned below.
		root.SetActive(false);
		StateManager states = root.AddComponent<StateManager>();
		states.winMgr = root.AddComponent<WindowManager>();
		states.root = root.transform;
		root.SetActive(true);
		states.ChangeState(Config.State.MAIN_MENU, new GameObject("main"));
	}

	[Fact]
	public void SavedDataKeepsEachTypeAcrossAReloadAndTriggersHearChanges()
	{
		LoadTables();
		Heard heard = new Heard();
		DataRWiter.instance.trigger.Add(heard);
		// Each value uses a different stored type, and the reload casts each back to the same
		// type, so a type lost in saving fails the unbox.
		DataRWiter.SetData("dr_人物_拥有_数量", (short)3);
		DataRWiter.SetData("dr_教程_步骤", (byte)2);
		DataRWiter.SetData("dr_设置_音效", false);
		DataRWiter.SetData("dr_资源_钻石", 1234);
		DataRWiter.SetData("dr_资源_铜锣烧", 2.75f);
		DataRWiter.SetData("dr_测试_名字", "a \"b\"");
		DataRWiter.SetData("bctdr_回复", 638712345678901234L);
		DataRWiter.SetData("active_登录_周", 9);
		// SaveData writes one key group, named by its prefix; the active group is never saved,
		// which is why active_登录_周 reads 0 after the reload.
		DataRWiter.instance.SaveData("dr");
		DataRWiter.instance.SaveData("bctdr");
		// Index 3 is the fourth SetData above, so this assert depends on each call raising exactly
		// one notification; 100 is the value before this test's own write.
		Assert.Equal("dr_资源_钻石:100>1234", heard.changes[3]);

		LoadTables();
		Assert.Equal((short)3, (short)DataRWiter.GetData("dr_人物_拥有_数量"));
		Assert.Equal((byte)2, (byte)DataRWiter.GetData("dr_教程_步骤"));
		Assert.False((bool)DataRWiter.GetData("dr_设置_音效"));
		Assert.Equal(1234, (int)DataRWiter.GetData("dr_资源_钻石"));
		Assert.Equal(2.75f, (float)DataRWiter.GetData("dr_资源_铜锣烧"));
		Assert.Equal("a \"b\"", (string)DataRWiter.GetData("dr_测试_名字"));
		Assert.Equal(638712345678901234L, (long)DataRWiter.GetData("bctdr_回复"));
		// The active group was not saved, so it is back to its default.
		Assert.Equal(0, (int)DataRWiter.GetData("active_登录_周"));
		// A key that no group holds reads as null rather than throwing.
		Assert.Null(DataRWiter.GetData("dr_没有"));
	}

	[Fact]
	public void ConfigKeysGiveTheTypeTheirSuffixNames()
	{
		LoadTables();
		// The suffix after the last dot picks the parsed type. Both .i and .b come back as a boxed
		// int, because the unbox to int would throw otherwise; .f gives a float, .bl a bool, .st a
		// string and .arr a JSONArray.
		Assert.Equal(7, (int)Configer.GetConfig("data_系统_连续登录周期.i"));
		Assert.Equal(3, (int)Configer.GetConfig("data_系统_每日任务最大数.b"));
		Assert.Equal(300f, (float)Configer.GetConfig("data_系统_豆沙包回复时间.f"));
		Assert.False((bool)Configer.GetConfig("tutorials_步骤0_蒙板.bl"));
		Assert.Equal("钱币", (string)Configer.GetConfig("data_人物_小夫_1级_购买所需_资源.st"));
		Assert.Equal(20, ((JSONArray)Configer.GetConfig("data_无尽模式_接力钻石消耗.arr"))[1].AsInt);
		Assert.Equal(9, (int)Configer.GetConfig("task_count"));
		// A key that is absent from the tables reads as null.
		Assert.Null(Configer.GetConfig("mission_关卡1_首通奖励3类型.b"));
	}

	[Fact]
	public void DailyTaskReachesItsGoalThroughDataChanges()
	{
		LoadTables();
		ShowMainMenu();
		Task task = new Task();
		task.LoadEveryData();
		DataRWiter.instance.trigger.Add(task);
		SourcesManager sources = SourcesManager.Instance;

		// Task 21: gain 500 coins; only rises count.
		DataRWiter.SetData("dr_资源_钱币", 1300);
		// Starting from 1000 coins, the set to 1300 added 300; this drop back to 1000 adds
		// nothing, so progress stays at 300 and nothing is claimable.
		DataRWiter.SetData("dr_资源_钱币", 1000);
		Assert.Equal(300, sources.GetTaskProgress(1));
		Assert.Equal((short)0, (short)DataRWiter.GetData("everyday_可领取_数量"));
		// A rise of 200 brings progress to 500, the goal, so the claimable count goes from 0 to 1.
		DataRWiter.SetData("dr_资源_钱币", 1200);
		Assert.Equal(500, sources.GetTaskProgress(1));
		Assert.Equal((short)1, (short)DataRWiter.GetData("everyday_可领取_数量"));

		// Task 11: play one endless run; the progress is saved with the everyday group.
		DataRWiter.SetData("dr_无尽模式_挑战次数", 1);
		// One endless run reaches slot 0's goal, which makes two claimable tasks.
		Assert.Equal((short)2, (short)DataRWiter.GetData("everyday_可领取_数量"));
		// No SaveData call was made, yet the progress below survives the reload, so the everyday
		// group is saved as it changes.
		LoadTables();
		Assert.Equal(1, (int)DataRWiter.GetData("everyday_每日任务_0_内容_进度"));
		Assert.Equal(500, (int)DataRWiter.GetData("everyday_每日任务_1_内容_进度"));
		// Reloaded, the two reached goals still count as claimable.
		new Task().LoadEveryData();
		Assert.Equal((short)2, (short)DataRWiter.GetData("everyday_可领取_数量"));
	}

	[Fact]
	public void LoginStreakReachesTheCycleEndStartsANewWeekAndRestartsAfterAMissedDay()
	{
		LoadTables();
		// The 7th straight day of the 7-day cycle gives its last slot.
		SaveLastLogin(System.DateTime.Now.AddDays(-1), 6);
		Assert.True(new ComBoDay().aNewDay());
		// A fresh ComBoDay answers here, so aNewDay's decision reaches it only through saved data.
		// A streak of 6 ending yesterday makes today day 7, slot 6, the last of 0 to 6.
		Assert.Equal(6, new ComBoDay().Reworded());

		// A streak already at the cycle length of 7 wraps today to slot 0 and moves active_登录_周
		// from 0 to 1.
		SaveLastLogin(System.DateTime.Now.AddDays(-1), 7);
		Assert.True(new ComBoDay().aNewDay());
		Assert.Equal(0, new ComBoDay().Reworded());
		Assert.Equal(1, (int)DataRWiter.GetData("active_登录_周"));

		// A three-day gap breaks the streak, so the count starts again at slot 0.
		SaveLastLogin(System.DateTime.Now.AddDays(-3), 3);
		Assert.True(new ComBoDay().aNewDay());
		Assert.Equal(0, new ComBoDay().Reworded());
	}

	/// <summary>
	/// The year is stored as a short and the other fields as bytes, the types ComBoDay reads them
	/// back as.
	/// </summary>
	static void SaveLastLogin(System.DateTime day, byte streak)
	{
		DataRWiter.SetData("active_登录_年", (short)day.Year);
		DataRWiter.SetData("active_登录_月", (byte)day.Month);
		DataRWiter.SetData("active_登录_日", (byte)day.Day);
		DataRWiter.SetData("active_登录_连续日", streak);
	}

	[Fact]
	public void AFirstRunWithNoPackageInfoReportsEveryPackageFailed()
	{
		Runner screen = new GameObject("login").AddComponent<Runner>();
		List<int> failed = new List<int>();
		// No tables are loaded, so there is no package info. The callback reports each package as
		// failed, and the test waits for three failures with ids 0, 1 and 2 in that order.
		ABManager.Single.DownloadAB(screen, (success, id) => { if (!success) failed.Add(id); });
		Assert.True(Engine.StepUntil(() => failed.Count == 3, 30));
		Assert.Equal(new[] { 0, 1, 2 }, failed);
	}

	[Fact]
	public void PurchasesAreRefusedWithoutEnoughAndLowerTheBalanceWithIt()
	{
		LoadTables();
		SourcesManager sources = SourcesManager.Instance;
		// The starting 1000 coins are enough for 1000 but not for 1001.
		Assert.False(sources.Enough(true, 1001));
		Assert.True(sources.Enough(true, 1000));
		sources.UseCoin(600);
		Assert.Equal(400, sources.GetCoin());

		// A relay costs 10 diamonds, then 20: the second is refused and leaves the balance.
		Answer answer = new Answer();
		DataRWiter.SetData("dr_资源_钻石", 25);
		// The first relay costs 10 diamonds (the .arr table holds 20 for the second), so 25
		// becomes 15; the second costs 20, more than 15, and is refused.
		sources.ContinueRun(0, answer);
		Assert.Equal(Config.Code.ON_DATA_UPDATE_SUCCESS, answer.code);
		sources.ContinueRun(1, answer);
		Assert.Equal(Config.Code.ON_DATA_UPDATE_FAIL, answer.code);
		Assert.Equal(15, sources.GetDiamond());
		// The reload shows that both balances were saved without an explicit SaveData call.
		LoadTables();
		Assert.Equal(400, sources.GetCoin());
		Assert.Equal(15, sources.GetDiamond());
	}
}
