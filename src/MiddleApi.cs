/*
 * Static bridge between Lua-facing code and the native DllApi layer, Unity, and the game's
 * managers. The file readers share one pattern. They ask DllApi for a size, and when it is
 * negative they log a message that depends on whether the app and internal home paths are valid.
 * Otherwise they allocate a buffer of that size, let DllApi fill it, and return bytes or a UTF-8
 * string. Encrypted .ept4 reads first resolve a path and a length, then read the data from that
 * path. Download helpers coordinate through DownloadManager locks and an async event callback, and
 * the Lua callbacks run main.lua before invoking a named global function.
 */
using UnityEngine;
using LuaInterface;

public class MiddleApi
{
    public MiddleApi() { }

    /// <summary>
    /// Only doAllInit sets this, and nothing in this class sets it back to false.
    /// </summary>
    public static bool isAllInit = false;

    public static bool doAllInit()
    {
        isAllInit = true;
        return true;
    }

    /// <summary>
    /// Returns string.Empty both on failure and for a zero-length file, so the result alone can't
    /// tell the two apart.
    /// </summary>
    public static string getFileDataFromConfig(string filepath)
    {
        int file_size = DllApi.getFileSizeFromConfig(filepath);
        // A negative size means DllApi could not size the file; the two path checks only choose
        // which error message is logged.
        if (file_size < 0)
        {
            bool ap = DllApi.isValidAppHomePath();
            bool ig = DllApi.isValidInternalHomePath();
            if (!ap || !ig)
            {
                Debugger.LogError("fail to get file " + filepath + ", invalid StreamingAssets");
            }
            else
            {
                Debugger.LogError("fail to get file " + filepath);
            }
            return string.Empty;
        }
        else if (file_size == 0)
        {
            return string.Empty;
        }
        // The same queried size is used for both the buffer length and the capacity argument; the
        // ref argument lets DllApi write a count back.
        byte[] data = new byte[file_size];
        bool ret = DllApi.getFileDataFromConfig(filepath, data, file_size, ref file_size);
        if (!ret)
        {
            Debugger.LogError("fail to get file " + filepath);
            return string.Empty;
        }
        // Decodes the whole buffer, whatever value DllApi wrote back into file_size.
        string content = System.Text.Encoding.UTF8.GetString(data);
        return content;
    }

    /// <summary>
    /// Byte version of getFileDataFromConfig with the same checks, but it returns null instead of
    /// string.Empty on failure and for an empty file.
    /// </summary>
    public static byte[] getFileDataFromConfigWithBytes(string filepath)
    {
        int file_size = DllApi.getFileSizeFromConfig(filepath);
        if (file_size < 0)
        {
            bool ap = DllApi.isValidAppHomePath();
            bool ig = DllApi.isValidInternalHomePath();
            if (!ap || !ig)
            {
                Debugger.LogError("fail to get file " + filepath + ", invalid StreamingAssets");
            }
            else
            {
                Debugger.LogError("fail to get file " + filepath);
            }
            return null;
        }
        else if (file_size == 0)
        {
            return null;
        }
        byte[] data = new byte[file_size];
        bool ret = DllApi.getFileDataFromConfig(filepath, data, file_size, ref file_size);
        if (!ret)
        {
            Debugger.LogError("fail to get file " + filepath);
            return null;
        }
        return data;
    }

    public static bool hasFileInConfig(string file_path)
    {
        bool ret = DllApi.hasFileInConfig(file_path);
        return ret;
    }

    /// <summary>
    /// Unlike the config byte reader, a zero-length script yields a one-element array holding a
    /// single zero byte rather than null, so null means a real error.
    /// </summary>
    public static byte[] getFileDataFromScriptWithBytes(string filepath)
    {
        int file_size = DllApi.getFileSizeFromScript(filepath);
        if (file_size < 0)
        {
            bool ap = DllApi.isValidAppHomePath();
            bool ig = DllApi.isValidInternalHomePath();
            if (!ap || !ig)
            {
                Debugger.LogError("fail to get file " + filepath + ", invalid StreamingAssets");
            }
            else
            {
                Debugger.LogError("fail to get file " + filepath);
            }
            return null;
        }
        else if (file_size == 0)
        {
            return new byte[1];
        }
        byte[] data = new byte[file_size];
        bool ret = DllApi.getFileDataFromScript(filepath, data, file_size, ref file_size);
        if (!ret)
        {
            Debugger.LogError("fail to get file:" + filepath);
            return null;
        }
        return data;
    }

    /// <summary>
    /// Returns null on errors but string.Empty for a zero-length script, so callers can tell a
    /// missing file from an empty one.
    /// </summary>
    public static string getFileDataFromScript(string filepath)
    {
		int file_size = DllApi.getFileSizeFromScript(filepath);
		if (file_size < 0) {
			bool ap = DllApi.isValidAppHomePath();
			bool ig = DllApi.isValidInternalHomePath();
			if(!ap || !ig){
				Debugger.LogError("fail to get file " + filepath + ", invalid StreamingAssets");
			}else{
				Debugger.LogError("fail to get file " + filepath);
			}
			return null;	
		}else if(file_size == 0){
			return string.Empty;
		}
		byte[] data = new byte[file_size];
		bool ret = DllApi.getFileDataFromScript(filepath, data, file_size, ref file_size);
		if (!ret) {
     		 Debugger.LogError("fail to get file:" + filepath);
	        return null;
	    }
	    string content = System.Text.Encoding.UTF8.GetString (data);
	    return content;
    }

	public static bool hasScriptFile(string file_path)
	{
        bool ret = DllApi.hasScriptFile(file_path);
        return ret;
    }

	/// <summary>
	/// The queried size goes into file_size before any check, so the caller sees it even when null
	/// is returned. A size of zero counts as failure and is logged, unlike in the config and script
	/// readers.
	/// </summary>
	public static byte[] getFileDataFromStreamingAssets(string filepath, ref int file_size)
	{
		file_size = DllApi.getFileSizeFromStreamingAssets(filepath);
		if (file_size <= 0) {
			bool ap = DllApi.isValidAppHomePath();
			bool ig = DllApi.isValidInternalHomePath();
			if(!ap || !ig){
				Debugger.LogError("fail to get file from StreamingAssets:" + filepath + ", invalid StreamingAssets");
			}else{
				Debugger.LogError("fail to get file from StreamingAssets:" + filepath);
			}
			return null;
			
		}
		byte[] data = new byte[file_size];
		// On success file_size holds whatever count DllApi writes back, while the array keeps the
		// queried length.
		bool ret = DllApi.getFileDataFromStreamingAssets(filepath, data, file_size, ref file_size);
		if(!ret){
			Debugger.LogError("fail to get file from StreamingAssets:" + filepath);
			return null;
		}
		return data;
	}

	public static bool hasFileInStreamingAssets(string file_path)
	{
		bool ret = DllApi.hasFileInStreamingAssets(file_path);
		return ret;
	}

	/// <summary>
	/// Two-step read of an encrypted .ept4 file. The info call fills filename_buf with the path of
	/// the encrypted resource and sets len to its data size; the data call then reads len bytes
	/// from that path.
	/// </summary>
	public static string getEPT4FileData(string file_path)
	{
		int len = 0;
		// The resolved path must fit in this fixed 256-byte buffer passed to DllApi.
		byte[] filename_buf = new byte[256];
		bool ret = DllApi.getEPT4FileInfoFromStreamingAssets(file_path, filename_buf, ref len);
		if(ret){
			byte[] data = new byte[len];
			string resEncrypt_path = System.Text.Encoding.UTF8.GetString(filename_buf);
			ret = DllApi.getEPT4FileDataFromStreamingAssets(resEncrypt_path, data, len, ref len);
			if(ret){
				string content = System.Text.Encoding.UTF8.GetString (data);
				return content;
			}
		}else{
			bool ap = DllApi.isValidAppHomePath();
			bool ig = DllApi.isValidInternalHomePath();
			if(!ap || !ig){
				Debugger.LogError("fail to get file " + file_path + ", invalid StreamingAssets");
			}else{
				Debugger.LogError("fail to get file " + file_path);
			}
		}
		// Reached both after a logged info failure and when the data call fails; the data-call
		// failure logs nothing.
		return string.Empty;
	}

	/// <summary>
	/// Same two-step read as getEPT4FileData, except the path info comes from the external
	/// StreamingAssets location; the data read still goes through
	/// getEPT4FileDataFromStreamingAssets with the resolved path.
	/// </summary>
	public static string loadDataFile(string file_path)
	{
		int len = 0;
		byte[] filename_buf = new byte[256];
		bool ret = DllApi.getEPT4FileInfoFromExternStreamingAssets(file_path, filename_buf, ref len);
		if(ret){
			byte[] data = new byte[len];
			string resEncrypt_path = System.Text.Encoding.UTF8.GetString(filename_buf);
			ret = DllApi.getEPT4FileDataFromStreamingAssets(resEncrypt_path, data, len, ref len);
			if(ret){
				string content = System.Text.Encoding.UTF8.GetString (data);
				return content;
			}
		}else{
			bool ap = DllApi.isValidAppHomePath();
			bool ig = DllApi.isValidInternalHomePath();
			if(!ap || !ig){
				Debugger.LogError("fail to get file " + file_path + ", invalid StreamingAssets");
			}else{
				Debugger.LogError("fail to get file " + file_path);
			}
		}
		return string.Empty;
	 }

	/// <summary>
	/// The text is encoded as UTF-8 and its byte count is passed as the length. The true result is
	/// constant because the native save call's outcome is not read.
	/// </summary>
	public static bool saveDataFile(string file_path, string text_content)
	{
		byte[] data = System.Text.Encoding.UTF8.GetBytes (text_content);
		int len = data.Length;
		DllApi.saveEPT4FileDataToExternStreamingAssets (file_path, data, len);	
		return true;
	 }

	public static string getUniqueCode()
	{
		return SystemInfo.deviceUniqueIdentifier;	
	}

	public static int getAccountId()
	{
		return DllApi.getAccountId();
	}

	public static void startNetwork()
	{
		// An empty platform name sends startup to Client.DelayStartNetwork(true) instead of the
		// native startNetwork.
		bool ret = DllApi.isEmptyPlatformName();
		if (ret) {
			Client.GetInstance().DelayStartNetwork(true);
		}else{
			DllApi.startNetwork();	
		}
	}

	public static void disconnectWithAllServer()
	{
		DllApi.disconnectWithAllServer();
	}

	/// <summary>
	/// msg_len is forwarded exactly as the caller gives it and is not taken from the encoded bytes.
	/// A character that needs 3 bytes in UTF-8 makes data.Length larger than the string's character
	/// count.
	/// </summary>
	public static void sendMessage(int msg_id, int msg_len, string msg_data)
	{
		byte[] data = System.Text.Encoding.UTF8.GetBytes(msg_data);
		DllApi.sendMsgToGameServer(msg_id, msg_len, data);
	}

	/// <summary>
	/// Checks only the game server connection, using MyConfig.SERVER_TYPE_GAME (2).
	/// </summary>
	public static bool isConnected()
	{
		bool ret = DllApi.isConnected(MyConfig.SERVER_TYPE_GAME);	
		return ret;
	}

	/// <summary>
	/// The true result only means the request was handed to ExScript.Buy, not that the purchase
	/// succeeded.
	/// </summary>
	public static bool buyMarketGoods(string goods_id, float money, bool isGmState, string serial_number)
	{
		ExScript.GetInstance().Buy(goods_id, money, isGmState, serial_number);
		return true;
	}

	public static void callbacBuyMarketGoods(int is_success, string goods_id, string network_mark = "")
	{
		// main.lua is run before each Lua call in this class. The global callback_account_recharge
		// then receives the success flag, the goods id and the network mark, which is empty by
		// default.
		LuaScriptMgr.Instance.DoFile("main.lua");
		LuaScriptMgr.Instance.CallLuaFunction("callback_account_recharge", is_success, goods_id, network_mark);
	}

    /// <summary>
    /// Maps Unity's reachability to 0 for no network, 1 for carrier data and 2 for a local area
    /// network; a phone on mobile data returns 1. Any value not matched keeps the initial 0.
    /// </summary>
    public static int checkNetWorkState()
    {
        int net_type = 0;
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                {
                    net_type = 0;
                    break;
                }
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                {
                    net_type = 1;
                    break;
                }
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                {
                    net_type = 2;
                    break;
                }
        }
        return net_type;
    }

    public static void setXNSpriteCallBack(XNSprite spr)
    {
        LuaXNSpriteCallBack.MakeCallBack(spr);
    }

    /// <summary>
    /// The lock makes this run once: after lockDownloadFile, later calls return early until
    /// DownloadManager releases the lock. The download is only flagged for the next frame here, not
    /// started.
    /// </summary>
    public static void sureDownload()
    {
        if (DownloadManager.getInstance().isDownloadFileLocked())
        {
            return;
        }
        DownloadManager.getInstance().setDownloadInNextFrame(true);
        DownloadManager.getInstance().lockDownloadFile();
    }
	
    /// <summary>
    /// On a successful native start, this clears the first-request flag, registers
    /// getDownloadInfoCallback for ID_GET_DOWNLOAD_INFO and locks out further requests.
    /// </summary>
    public static void tryToGetDownloadInfo()
    {
        if (DownloadManager.getInstance().isGetDownloadInfoLocked())
        {
            return;
        }
        bool ret = DllApi.startGetFileUpdateInfo();
        if (!ret)
        {
			// When the native request can't start, the download layout is shown with -1 and
			// neither the callback nor the lock is set, so a later call can try again.
			GameManager.tryShowDownloadLayout(-1);
            return;
        }
        DownloadManager.getInstance().setFirstGetDownloadInfo(false);
        AsynEventManager.getInstance().registerEvent(AsynEventId.ID_GET_DOWNLOAD_INFO, AsynEventHandler.getDownloadInfoCallback);
        DownloadManager.getInstance().lockGetDownloadInfo();
    }

    /// <summary>
    /// Same as tryToGetDownloadInfo, except that a failed start returns without showing the
    /// download layout.
    /// </summary>
    public static void firstTryToGetDownloadInfo()
    {
        if (DownloadManager.getInstance().isGetDownloadInfoLocked())
        {
            return;
        }
        bool ret = DllApi.startGetFileUpdateInfo();
        if (!ret)
        {
            return;
        }
        DownloadManager.getInstance().setFirstGetDownloadInfo(false);
        AsynEventManager.getInstance().registerEvent(AsynEventId.ID_GET_DOWNLOAD_INFO, AsynEventHandler.getDownloadInfoCallback);
        DownloadManager.getInstance().lockGetDownloadInfo();
    }

    public static bool isFirstGetDownloadInfo()
    {
        bool ret = DownloadManager.getInstance().isFirstGetDownloadInfo();
        return ret;
    }

	public static bool canUpdateFile()
	{
		bool ret = DownloadManager.getInstance().canUpdate();
		return ret;
	}

	public static void setLogicInitialized()
	{
		Debugger.Log ("------------------------------------setLogicInitialized");
		DownloadManager.getInstance().setLogicInitialized(true);
	}

	/// <summary>
	/// Takes a command string and does nothing with it.
	/// </summary>
	public static void printCmd(string cmd)
	{}

	public static int getPlatformIndex()
	{
		return ExScript.GetInstance().getPlatformID();
	}

	public static string getPlatformName()
	{
		return ExScript.getPlatformName();
	}

	/// <summary>
	/// Returns the design width set on the ScreenAdapter of the object named ui_base_panel, not the
	/// device's pixel width. The lookup runs on every call, and a missing object or component
	/// raises a NullReferenceException.
	/// </summary>
	public static int getScreenWidth()
	{
		GameObject sce_obj = GameObject.Find("ui_base_panel");
		ScreenAdapter ap_ob = sce_obj.GetComponent<ScreenAdapter>();
		
		return ap_ob.screen_width;
	}
	
	/// <summary>
	/// Same lookup as getScreenWidth, returning the configured design height.
	/// </summary>
	public static int getScreenHeight()
	{
		GameObject sce_obj = GameObject.Find("ui_base_panel");
		ScreenAdapter ap_ob = sce_obj.GetComponent<ScreenAdapter>();
		
		return ap_ob.screen_height;
	}

	public static void showMoreGameMeg()
	{
		ExScript.JNIMethod ("MoreGame");
	}

	public static void callbackPaySdkEnter(string goods_id)
	{
		LuaScriptMgr.Instance.DoFile("main.lua");
		LuaScriptMgr.Instance.CallLuaFunction("callback_buy_pay_sdk_enter", goods_id);
	}

	public static void enterHome()
	{
		Client.GetInstance ().EnterHome ();
	}

	public static void leaveHome()
	{
		Client.GetInstance ().LeaveHome ();
	}

	/// <summary>
	/// Follows the same pattern as the other Lua callbacks: run main.lua, then pass the argument to
	/// the named global function.
	/// </summary>
	public static void setMoreGameState(int gameState)
	{
		LuaScriptMgr.Instance.DoFile("main.lua");
		LuaScriptMgr.Instance.CallLuaFunction("set_more_game_state", gameState);
	}

	public static void showNoticeWindow(string noticeText)
	{
		LuaScriptMgr.Instance.DoFile("main.lua");
		LuaScriptMgr.Instance.CallLuaFunction("show_notice_window", noticeText);
	}
}
