/*
 * Exposes selected MiddleApi methods to Lua as a library named MiddleApi. Register hands the Regs
 * table to LuaScriptMgr.RegisterLib, and each entry pairs a Lua-visible name with a static
 * wrapper. Every wrapper checks the argument count, reads arguments from stack slots starting at
 * 1, calls MiddleApi, pushes any result, and returns the number of values it pushed.
 */
using System;
using LuaInterface;

public class MiddleApiWrap
{
	/// <summary>
	/// Lua names match the MiddleApi method names. Only methods listed here are reachable from Lua,
	/// so a new wrapper must also be added to this table.
	/// </summary>
	public static LuaMethod[] Regs = new LuaMethod[]
	{
		new LuaMethod("getFileDataFromConfig", getFileDataFromConfig),
		new LuaMethod("getFileDataFromScript", getFileDataFromScript),
		new LuaMethod("hasScriptFile", hasScriptFile),
		new LuaMethod("drawLine", drawLine),
		new LuaMethod("resetDrawLineFlag", resetDrawLineFlag),
		new LuaMethod("doAllInit", doAllInit),
		new LuaMethod("loadDataFile", loadDataFile),
		new LuaMethod("saveDataFile", saveDataFile),
		new LuaMethod("getAccountId", getAccountId),
		new LuaMethod("getPlatformName", getPlatformName),
		new LuaMethod("startNetwork", startNetwork),
		new LuaMethod("disconnectWithAllServer", disconnectWithAllServer),
		new LuaMethod("sendMessage", sendMessage),
		new LuaMethod("isConnected", isConnected),
		new LuaMethod("checkNetWorkState", checkNetWorkState),
		new LuaMethod("buyMarketGoods", buyMarketGoods),
		new LuaMethod("callbacBuyMarketGoods", callbacBuyMarketGoods),
		new LuaMethod("setXNSpriteCallBack", setXNSpriteCallBack),
        new LuaMethod("sureDownload", sureDownload),
        new LuaMethod("tryToGetDownloadInfo", tryToGetDownloadInfo),
		new LuaMethod("canUpdateFile", canUpdateFile),
		new LuaMethod("setLogicInitialized",setLogicInitialized),
		new LuaMethod("printCmd",printCmd),
		new LuaMethod("getPlatformIndex",getPlatformIndex),
		new LuaMethod("getScreenWidth", getScreenWidth),
		new LuaMethod("getScreenHeight", getScreenHeight),
		new LuaMethod("showMoreGameMeg", showMoreGameMeg),
		new LuaMethod("isFirstGetDownloadInfo", isFirstGetDownloadInfo),
		new LuaMethod("enterHome",enterHome),
		new LuaMethod("leaveHome",leaveHome)
	};

  /// <summary>
  /// MonoPInvokeCallback marks the method as a LuaCSFunction that native code may call, which AOT
  /// targets such as IL2CPP need before a static method can be passed to native Lua. The same holds
  /// for each wrapper below.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getFileDataFromConfig(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// A failed or empty read reaches Lua as an empty string.
		string o = MiddleApi.getFileDataFromConfig(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getFileDataFromScript(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// MiddleApi.getFileDataFromScript returns null on errors and string.Empty for an empty
		// file, and that value goes to Push unchanged.
		string o = MiddleApi.getFileDataFromScript(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

     [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int hasScriptFile(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		bool o = MiddleApi.hasScriptFile(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

   /// <summary>
   /// Reads no arguments and calls nothing; it only returns 1.
   /// </summary>
   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int drawLine(System.IntPtr L)
	{
		return 1;
	}

   /// <summary>
   /// Like drawLine, it reads no arguments, calls nothing and returns 1.
   /// </summary>
   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int resetDrawLineFlag(System.IntPtr L)
	{
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int doAllInit(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Sets MiddleApi.isAllInit and pushes true.
		bool o = MiddleApi.doAllInit();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int loadDataFile(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = MiddleApi.loadDataFile(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int saveDataFile(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		// Pushes the result of MiddleApi.saveDataFile, which is always true.
		bool o = MiddleApi.saveDataFile(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getAccountId(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		int o = MiddleApi.getAccountId();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

    /// <summary>
    /// Returns 0 because nothing is pushed, so Lua gets no return values.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int startNetwork(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		MiddleApi.startNetwork();
		return 0;
	}
   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int disconnectWithAllServer(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		MiddleApi.disconnectWithAllServer();
		return 0;
	}
   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int sendMessage(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		// Lua numbers arrive as double, and the cast truncates toward zero, so 3.9 becomes 3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		string arg2 = LuaScriptMgr.GetLuaString(L, 3);
		MiddleApi.sendMessage(arg0, arg1, arg2);
		return 0;
	}
   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int isConnected(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		bool o = MiddleApi.isConnected();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int checkNetWorkState(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		int o = MiddleApi.checkNetWorkState();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

       [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int buyMarketGoods(System.IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 4);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The price is narrowed from double to float, so 0.1 is stored as about 0.100000001.
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		bool arg2 = LuaScriptMgr.GetBoolean(L, 3);
		string arg3 = LuaScriptMgr.GetLuaString(L, 4);
		// The pushed true only means the purchase request was forwarded.
		bool o = MiddleApi.buyMarketGoods(arg0, arg1, arg2, arg3);
		LuaScriptMgr.Push(L, o);
		return 1;
    }

       [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int callbacBuyMarketGoods(System.IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 3);
		// The success flag travels as a number and is passed unchanged to the Lua callback.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		string arg1 = LuaScriptMgr.GetLuaString(L, 2);
		string arg2 = LuaScriptMgr.GetLuaString(L, 3);
		MiddleApi.callbacBuyMarketGoods(arg0, arg1, arg2);
		return 0;
    }

      [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int setXNSpriteCallBack(System.IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Takes the argument from the Lua stack as a .NET object of type XNSprite.
		XNSprite arg0 = LuaScriptMgr.GetNetObject<XNSprite>(L, 1);
		MiddleApi.setXNSpriteCallBack(arg0);
		return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int tryShowDownloadLayout(System.IntPtr L)
	{
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int sureDownload(System.IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 0);
		MiddleApi.sureDownload();
		return 0;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int tryToGetDownloadInfo(System.IntPtr L)
    {
		// This is the variant that shows the download layout with -1 when the native request
		// fails.
		LuaScriptMgr.CheckArgsCount(L, 0);
		MiddleApi.tryToGetDownloadInfo();
		return 0;
    }

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int canUpdateFile(System.IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 0);
		bool o = MiddleApi.canUpdateFile();
		LuaScriptMgr.Push(L, o);
		return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int setLogicInitialized(System.IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 0);
		MiddleApi.setLogicInitialized();
		return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int printCmd(System.IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		MiddleApi.printCmd(arg0);
		return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getPlatformIndex(System.IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 0);
		int o = MiddleApi.getPlatformIndex();
		LuaScriptMgr.Push(L, o);
		return 1;
    }



 [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getPlatformName(System.IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 0);
		string o = MiddleApi.getPlatformName();
		LuaScriptMgr.Push(L, o);
		return 1;
    }

	/// <summary>
	/// Pushes the configured design width rather than Screen.width.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getScreenWidth(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		int o = MiddleApi.getScreenWidth();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getScreenHeight(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		int o = MiddleApi.getScreenHeight();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int showMoreGameMeg(System.IntPtr L){
		LuaScriptMgr.CheckArgsCount(L, 0);
		MiddleApi.showMoreGameMeg();
		return 0;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int isFirstGetDownloadInfo(System.IntPtr L)
    {
		LuaScriptMgr.CheckArgsCount(L, 0);
		bool o = MiddleApi.isFirstGetDownloadInfo();
		LuaScriptMgr.Push(L, o);
		return 1;
    }

  [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int enterHome(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		MiddleApi.enterHome();
		return 0;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int leaveHome(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		MiddleApi.leaveHome();
		return 0;
	}
	/// <summary>
	/// Must run on a Lua state before scripts call MiddleApi functions, since it installs every
	/// Regs entry under the MiddleApi table name.
	/// </summary>
	public static void Register(System.IntPtr L)
	{  
		LuaScriptMgr.RegisterLib(L, "MiddleApi", Regs);
	}
} 
