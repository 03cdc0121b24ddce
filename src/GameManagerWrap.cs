/*
 * Exposes the static members of GameManager to Lua scripts through LuaInterface. The regs table
 * maps each Lua-visible name to a static callback, fields maps the unfullGame property to its
 * getter and setter, and Register hands both to LuaScriptMgr.RegisterLib under the global name
 * GameManager. Each callback reads its arguments from the Lua stack, calls the matching
 * GameManager member and pushes any result. The integer it returns tells Lua how many results were
 * pushed.
 */
using System;
using LuaInterface;

public class GameManagerWrap
{
	/// <summary>
	/// The string in each entry is the name Lua scripts call, so it must match exactly; "New" is
	/// routed to _CreateGameManager rather than to a same-named method.
	/// </summary>
	public static LuaMethod[] regs = new LuaMethod[]
	{
		new LuaMethod("playFristAnima", playFristAnima),
		new LuaMethod("callbacPlayFristAnima", callbacPlayFristAnima),
		new LuaMethod("startGame", startGame),
		new LuaMethod("stopGame", stopGame),
		new LuaMethod("gameLoadOver", gameLoadOver),
		new LuaMethod("showReliveLayout", showReliveLayout),
		new LuaMethod("hideReliveLayout", hideReliveLayout),
		new LuaMethod("tryCostReliveStrength", tryCostReliveStrength),
		new LuaMethod("rebackCostReliveStrength", rebackCostReliveStrength),
		new LuaMethod("processMessage", processMessage),
		new LuaMethod("networkFailtureCallback", networkFailtureCallback),
		new LuaMethod("tryShowDownloadLayout", tryShowDownloadLayout),
		new LuaMethod("updateResultCallback", updateResultCallback),
		new LuaMethod("releaseAllLayout", releaseAllLayout),
		new LuaMethod("enterBackGroundCallback", enterBackGroundCallback),
		new LuaMethod("enterForeGroundCallback", enterForeGroundCallback),
		new LuaMethod("checkInFight", checkInFight),
		new LuaMethod("New", _CreateGameManager),
		new LuaMethod("GetClassType", GetClassType),
	};

	/// <summary>
	/// Scripts read and assign unfullGame as a property of the GameManager table; reads go to the
	/// getter and assignments go to the setter.
	/// </summary>
	static LuaField[] fields = new LuaField[]
	{
		new LuaField("unfullGame", get_unfullGame, set_unfullGame),
	};

	/// <summary>
	/// The attribute lets the native Lua runtime call this static method when the code is compiled
	/// ahead of time.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameManager(IntPtr L)
	{
		// lua_gettop returns the number of arguments on the stack, so only a call with no
		// arguments builds an instance.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			GameManager obj = new GameManager();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		// luaL_error raises a Lua error, so a call with any argument count other than zero fails
		// on the script side instead of returning nil.
		LuaDLL.luaL_error(L, "invalid arguments to method: GameManager.New");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the System.Type object itself, not an instance, so scripts can pass the type back
		// into C# calls.
		LuaScriptMgr.Push(L, typeof(GameManager));
		return 1;
	}

    public static void Register(IntPtr L)
    {
        // Must run on the Lua state before any script touches GameManager; typeof(object) is
        // passed as the base type.
        LuaScriptMgr.RegisterLib(L, "GameManager", typeof(GameManager), regs, fields, typeof(object));
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_unfullGame(IntPtr L)
	{
		LuaScriptMgr.Push(L, GameManager.unfullGame);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_unfullGame(IntPtr L)
	{
		// Index 3 is used because an assignment through the table leaves table, key and new value
		// on the stack, in that order.
		GameManager.unfullGame = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playFristAnima(IntPtr L)
	{
		// CheckArgsCount rejects any other argument count, and arguments are then read by position
		// starting at index 1.
		LuaScriptMgr.CheckArgsCount(L, 2);
		System.String[] arg0 = LuaScriptMgr.GetArrayString(L, 1);
		// The second argument must be a Transform object that was pushed to Lua from C#.
		UnityEngine.Transform arg1 = LuaScriptMgr.GetNetObject<UnityEngine.Transform>(L, 2);
		GameManager.playFristAnima(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int callbacPlayFristAnima(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameManager.callbacPlayFristAnima();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int startGame(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The cast truncates the Lua number toward zero, so 3.7 arrives as 3 and -3.7 as -3.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		bool o = GameManager.startGame(arg0,arg1);
		// The bool result goes back to Lua as true or false, and returning 1 tells Lua that one
		// value was pushed.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int stopGame(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		bool o = GameManager.stopGame(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int gameLoadOver(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameManager.gameLoadOver();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showReliveLayout(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		// All three arguments are truncated to int in the same way before the call.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
		bool o = GameManager.showReliveLayout(arg0,arg1,arg2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int hideReliveLayout(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		bool o = GameManager.hideReliveLayout(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int tryCostReliveStrength(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		bool o = GameManager.tryCostReliveStrength(arg0,arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int rebackCostReliveStrength(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		bool o = GameManager.rebackCostReliveStrength(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int processMessage(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
		// The fourth argument is converted from a Lua table of numbers into a byte array.
		byte[] arg3 = LuaScriptMgr.GetArrayNumber<byte>(L, 4);
		GameManager.processMessage(arg0,arg1,arg2,arg3);
		// Returning 0 means the Lua call yields no values.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int networkFailtureCallback(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		GameManager.networkFailtureCallback(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int tryShowDownloadLayout(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		GameManager.tryShowDownloadLayout(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateResultCallback(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		GameManager.updateResultCallback(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int releaseAllLayout(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameManager.releaseAllLayout();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int enterBackGroundCallback(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameManager.enterBackGroundCallback();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int enterForeGroundCallback(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameManager.enterForeGroundCallback();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int checkInFight(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Takes no arguments and hands the bool back to Lua, so scripts can test it directly in a
		// condition.
		bool o = GameManager.checkInFight();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
