using System;
using LuaInterface;

public class MiddleApiWrap
{
	/// <summary>
	/// These strings are the names Lua scripts call on the MiddleApi table. Renaming one breaks
	/// every script that calls it by the old name.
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
  /// MonoPInvokeCallback lets native Lua call this static method through a function pointer under
  /// AOT compilation. The returned int is the number of results the handler leaves on the Lua
  /// stack.
  /// </summary>
  [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getFileDataFromConfig(System.IntPtr L)
	{
	 	return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getFileDataFromScript(System.IntPtr L)
	{
	return 1;
	}

     [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int hasScriptFile(System.IntPtr L)
	{
	 	return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int drawLine(System.IntPtr L)
	{
		return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int resetDrawLineFlag(System.IntPtr L)
	{
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int doAllInit(System.IntPtr L)
	{
	 	return 1;
	}
   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int loadDataFile(System.IntPtr L)
	{
		return 1;
	}
   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int saveDataFile(System.IntPtr L)
	{
		return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getAccountId(System.IntPtr L)
	{
	return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int startNetwork(System.IntPtr L)
	{
		return 1;
	}
   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int disconnectWithAllServer(System.IntPtr L)
	{
		return 1;
	}
   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int sendMessage(System.IntPtr L)
	{
		return 1;
	}
   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int isConnected(System.IntPtr L)
	{
		return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int checkNetWorkState(System.IntPtr L)
	{
		return 1;
	}

       [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int buyMarketGoods(System.IntPtr L)
    {
        return 1;
    }

       [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int callbacBuyMarketGoods(System.IntPtr L)
    {
        return 1;
    }

      [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int setXNSpriteCallBack(System.IntPtr L)
    {
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int tryShowDownloadLayout(System.IntPtr L)
	{
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int sureDownload(System.IntPtr L)
    {
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int tryToGetDownloadInfo(System.IntPtr L)
    {
        return 1;
    }

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int canUpdateFile(System.IntPtr L)
    {
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int setLogicInitialized(System.IntPtr L)
    {
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int printCmd(System.IntPtr L)
    {
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getPlatformIndex(System.IntPtr L)
    {
        return 1;
    }



 [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getPlatformName(System.IntPtr L)
    {
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getScreenWidth(System.IntPtr L)
	{
	  return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int getScreenHeight(System.IntPtr L)
	{
	  return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int showMoreGameMeg(System.IntPtr L){
		return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int isFirstGetDownloadInfo(System.IntPtr L)
    {
        return 1;
    }

  [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int enterHome(System.IntPtr L)
	{
		return 1;
	}

   [MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int leaveHome(System.IntPtr L)
	{
		return 1;
	}
	/// <summary>
	/// Must run on the Lua state before any script touches MiddleApi, or the table will not exist.
	/// </summary>
	public static void Register(System.IntPtr L)
	{  
		LuaScriptMgr.RegisterLib(L, "MiddleApi", Regs);
	}
} 
