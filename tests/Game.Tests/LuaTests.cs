/*
 * Runs Lua scripts through LuaScriptMgr against the game's wrapped classes. WriteMain puts
 * main.lua in the persistent script folder and initializes DllApi, StartLua runs it in a new host,
 * and tests call Lua functions and check both the returned values and the C# state they changed.
 * StartGameScene resets private statics of Client, DependenceLogic and ExScript by reflection,
 * then loads a game scene built from those components so each test starts from launch values.
 * Dispose tears down the shared Lua host and restores the static flags the tests change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LuaInterface;
using UnityEngine;
using Xunit;

// The Lua bridge: scripts of the tests' own (main.lua in the script store under the persistent
// folder) calling the game through its wraps, the game calling Lua back, and the game scene that
// hosts Lua, answers the login and sells.
public class LuaTests : TestWorld, IDisposable
{
	/// <summary>
	/// Restores what the tests change: the Lua host singleton, unfullGame, localnetwork and the
	/// logic-initialized flag.
	/// </summary>
	void IDisposable.Dispose()
	{
		if (LuaScriptMgr.Instance != null)
		{
			LuaScriptMgr.Instance.Destroy();
		}
		GameManager.unfullGame = false;
		ExScript.localnetwork = true;
		DownloadManager.getInstance().setLogicInitialized(false);
		// Unqualified Dispose() cannot reach this explicit interface member, so this calls
		// TestWorld's Dispose.
		Dispose();
	}

	// main.lua where the native plug-in reads scripts, and the plug-in set up as scene "update" does.
	void WriteMain(string code)
	{
		Directory.CreateDirectory(Path.Combine(PersistentPath, "script"));
		File.WriteAllText(Path.Combine(PersistentPath, "script", "main.lua"), code);
		// Called after the script is written, so the plug-in sees the new main.lua.
		DllApi.initialize(Application.streamingAssetsPath, Application.persistentDataPath, Application.dataPath, "1.0");
	}

	LuaScriptMgr StartLua(string code)
	{
		WriteMain(code);
		// Each call makes a new host, and DoFile runs main.lua's top level.
		LuaScriptMgr lua = new LuaScriptMgr();
		lua.DoFile("main.lua");
		return lua;
	}

	[Fact]
	public void Script_CallsGameManagerDataBaseAndMiddleApi_AndReadsTheirResults()
	{
		LuaScriptMgr lua = StartLua(@"
function check_in_fight() return true end
function run()
	GameManager.unfullGame = true
	DataBase.Instance:SaveCustom('best', 120)
	local conf = MiddleApi.getFileDataFromConfig('sdk/merchandise.json')
	return GameManager.checkInFight(), DataBase.Instance:ReadCustom('best'), string.match(conf, '""name"": ""([%w_]+)""'),
		MiddleApi.hasScriptFile('main.lua'), MiddleApi.doAllInit()
end");
		// Lua numbers return as double, so 120 comes back as 120.0; string.match takes the first
		// name field in merchandise.json.
		object[] r = lua.CallLuaFunction("run");
		Assert.Equal(new object[] { true, 120.0, "gold_1", true, true }, r);
		Assert.True(GameManager.unfullGame);
		Assert.Equal(120, DataBase.Instance.ReadCustom("best"));
		Assert.True(MiddleApi.isAllInit);
	}

	[Fact]
	public void SavedDataFile_IsReadBackByTheNextLuaHost_AndANeverSavedOneIsEmpty()
	{
		// A file saved by one host is read by a fresh one after Destroy; a file never saved reads
		// as an empty string.
		StartLua("MiddleApi.saveDataFile('data/progress.ept4', 'coins=42')").Destroy();
		WriteMain("return MiddleApi.loadDataFile('data/progress.ept4'), MiddleApi.loadDataFile('data/never.ept4')");
		Assert.Equal(new object[] { "coins=42", "" }, new LuaScriptMgr().DoFile("main.lua"));
	}

	[Fact]
	public void StopGame_GoesBackToTheLobbySceneThenHandsTheResultToLua()
	{
		// Both scenes are empty factories; only the level name changes are checked.
		Engine.RegisterScene("game", () => { });
		Engine.RegisterScene("Loading", () => { });
		Engine.LoadScene("game");
		LuaScriptMgr lua = StartLua(@"
function start() GameManager.unfullGame = true return GameManager.startGame('{""stage"":1}', 0) end
function stop_game(json) result = json end
function last_result() return result end");
		// startGame returns true and Loading is up after one step. stopGame also returns true, but
		// stop_game runs only once the game scene is back two steps later, so last_result is nil
		// until then.
		Assert.Equal(true, lua.CallLuaFunction("start")[0]);
		Engine.Step();
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.True(GameManager.stopGame("{\"score\":900}"));
		Assert.Null(lua.CallLuaFunction("last_result")[0]);
		Engine.Step(2);
		Assert.Equal("game", Application.loadedLevelName);
		Assert.Equal("{\"score\":900}", lua.CallLuaFunction("last_result")[0]);
	}

	[Fact]
	public void WrapCalledWithWrongArguments_RaisesALuaErrorThatPcallSees()
	{
		LuaScriptMgr lua = StartLua(@"
function misuse()
	local ok1, e1 = pcall(GameManager.startGame, '{}')
	local ok2, e2 = pcall(DataBase.Instance.SaveCustom, DataBase.Instance, 'best', 'many')
	local ok3, e3 = pcall(DataBase.New)
	return ok1 or ok2 or ok3, e1, e2, e3, DataBase.Instance:ReadCustom('best')
end
function misuse_unprotected() DataBase.Instance:ReadCustom() end");
		// pcall catches each misuse with the wrap's message, and the failed SaveCustom stores
		// nothing, so 'best' still reads -1.
		object[] r = lua.CallLuaFunction("misuse");
		Assert.Equal(false, r[0]);
		Assert.Equal("wrong number of arguments: 2 expected, got 1", r[1]);
		Assert.Equal("bad argument #3 (number expected, got string)", r[2]);
		Assert.Equal("DataBase class does not have a constructor function", r[3]);
		Assert.Equal(-1.0, r[4]);
		// Without pcall, the same error reaches C# as LuaScriptException.
		LuaScriptException e = Assert.Throws<LuaScriptException>(() => lua.CallLuaFunction("misuse_unprotected"));
		Assert.Equal("wrong number of arguments: 2 expected, got 1", e.Message);
	}

	// Scene "game" as the start chain loads it, in a fresh process (its statics as at launch).
	ExScript StartGameScene(string mainLua)
	{
		// If a field name stops matching, GetField returns null and SetValue throws.
		foreach (var (type, field, value) in new (Type, string, object)[] {
			(typeof(Client), "created", false), (typeof(DependenceLogic), "created", false),
			(typeof(DependenceLogic), "isfinishSdkSetting", false), (typeof(DependenceLogic), "is_logined", false),
			(typeof(ExScript), "a_merchandise_kv", null), (typeof(ExScript), "a_merchandise_vk", null) })
		{
			type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
		}
		WriteMain(mainLua);
		ExScript sdk = null;
		// The factory builds Client, ExScript and DependenceLogic, wiring each AudioSource before
		// use, and captures sdk for the caller.
		Engine.RegisterScene("game", () =>
		{
			GameObject client = new GameObject("Client");
			client.AddComponent<AudioSource>();
			client.AddComponent<Client>().audioplayer = client.GetComponent<AudioSource>();
			sdk = new GameObject("ExScript").AddComponent<ExScript>();
			GameObject logic = new GameObject("DependenceLogic");
			logic.AddComponent<AudioSource>();
			logic.AddComponent<DependenceLogic>().soundplayer = logic.GetComponent<AudioSource>();
		});
		Engine.LoadScene("game");
		return sdk;
	}

	[Fact]
	public void GameScene_BringsUpTheLuaHostWithTheWrapsRegistered()
	{
		StartGameScene("return type(GameManager.startGame), type(MiddleApi.buyMarketGoods), type(DataBase.Instance)");
		Assert.NotNull(LuaScriptMgr.Instance);
		// Only types are asked for, so no wrap is called.
		Assert.Equal(new object[] { "function", "function", "userdata" }, LuaScriptMgr.Instance.DoFile("main.lua"));

		// the scene loads again (a fight's end returns to it): its new Client goes, the first one stays
		Client first = Client.GetInstance();
		// A second load builds a second Client; after a step the first one is still alive and
		// still returned by GetInstance.
		Engine.LoadScene("game");
		Engine.Step();
		Assert.True(first != null);
		Assert.Same(first, Client.GetInstance());
	}

	[Fact]
	public void DeviceAnswersTheLogin_TheMerchandiseTableIsReadThenLuaInitializeRuns()
	{
		ExScript sdk = StartGameScene("function initialize() MiddleApi.setLogicInitialized() end");
		// The flag is still false until a frame passes; then the merchandise table maps 1 to
		// gold_1 and Lua's initialize has set the flag.
		Assert.False(DownloadManager.getInstance().isLogicInitialized());
		Engine.Step();
		Assert.Equal("gold_1", sdk.GetGoodsID("1"));
		Assert.True(DownloadManager.getInstance().isLogicInitialized());
	}

	[Fact]
	public void PurchaseTheDeviceRefuses_ReachesLuaAsAFailure()
	{
		ExScript sdk = StartGameScene(@"
function initialize() end
function callback_buy_pay_sdk_enter(id) entered = id end
function callback_account_recharge(state, id) paid = state .. ' ' .. id end
function buy() return MiddleApi.buyMarketGoods('gold_1', 6, false, '') end
function state() return entered, paid end");
		// Operator 4 with localnetwork false routes the purchase to the device, and 90 frames let
		// the start settle.
		sdk.gameObject.SendMessage("SetOperatorID", "4");
		ExScript.localnetwork = false;
		Engine.Step(90);
		// buyMarketGoods returns true; a step later Lua has the enter callback and a recharge
		// callback with state 1, which this test names a refusal.
		Assert.Equal(true, LuaScriptMgr.Instance.CallLuaFunction("buy")[0]);
		Engine.Step();
		Assert.Equal(new object[] { "gold_1", "1 gold_1" }, LuaScriptMgr.Instance.CallLuaFunction("state"));
	}
}
