/*
 * Keeps one persistent Client that drives the Lua manager each tick, polls async events while in
 * home and runs networking once logic is initialized. An update runs in stages: a download-manager
 * flag triggers DoBeforeEnterUpdate, LateUpdate waits 20 frames, then StartEnterUpdate tears
 * everything down, including this object. CheckUpdateFinish reports the result. State is static,
 * so it outlives each instance.
 */
using System;
using UnityEngine;

public class Client : MonoBehaviour
{
    public LuaScriptMgr luaMgr;
    public AudioSource audioplayer;

    /// <summary>
    /// StartEnterUpdate clears this so the next instance's Awake initializes again.
    /// </summary>
    static bool created = false;
    static bool startUpdate = false;
    static int frameCount = 0;
    static bool in_home = false;
    static bool applicationFocus = false;
    static bool applicationPause = false;
    static bool delay_start_network = false;
    private static bool first_applicationFocus = true;

    static Client _instance = null;

    public static Client GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        if (created)
        {
            // Any later instance destroys itself while created is set.
            Destroy(gameObject);
            return;
        }
        _instance = this;
        created = true;
        DontDestroyOnLoad(gameObject);
        luaMgr = new LuaScriptMgr();
		luaMgr.Start ();
		SoundManager.Instance.InitMusicPlayer (audioplayer);
		Initialize();
    }

	// Use this for initialization
	void Start ()
    {
		string platform_name = ExScript.getPlatformName();
		Debugger.Log ("---------------------->platform_name=" + platform_name);
		DllApi.setPlatformName (platform_name);

		// Being static, a request made through DelayStartNetwork also reaches an instance created
		// after a restart.
		if (delay_start_network)
		{
			MiddleApi.startNetwork ();
			delay_start_network = false;
		}
	}

    void Update()
    {
        if (luaMgr != null)
            luaMgr.Update();

		bool logic_initialized = DownloadManager.getInstance ().isLogicInitialized ();
		if (logic_initialized && in_home)
		{
			AsynEventManager.getInstance().checkEvents();
		}

		if (logic_initialized)
		{
			NetWorkModule.RunTime ();
		}
    }

    void LateUpdate()
    {
        if (luaMgr != null)
            luaMgr.LateUpate();

        if (startUpdate)
        {
            // Counting starts on the LateUpdate after DoBeforeEnterUpdate sets it to 0, so the
            // 20th such call triggers teardown; return skips the checks below.
            ++frameCount;
            if (frameCount >= 20)
            {
                StartEnterUpdate();
                return;
            }
        }

		bool has_download = DownloadManager.getInstance().hasDownloadInNextFrame();
		if (has_download)
		{
			// Cleared first so the pre-update step runs once per request.
			DownloadManager.getInstance().setDownloadInNextFrame(false);
			DoBeforeEnterUpdate();
		}

        CheckUpdateFinish();
    }

    void FixedUpdate()
    {
        if (luaMgr != null)
            luaMgr.FixedUpdate();
    }

    void OnApplicationPause()
    {
		// After the first focus sets applicationFocus, a pause only clears both flags; the next
		// pause sets applicationPause and enters background, and the following focus clears both.
		if (applicationFocus)
		{
			applicationFocus = false;
			applicationPause = false;
		}
		else
		{
			applicationPause = true;
			EnterBackGround();
		}
    }

    void OnApplicationFocus()
    {
		// After the first call, focus is ignored unless a flag is set.
		if (!first_applicationFocus && !applicationFocus && !applicationPause)
		{
			return;
		}

        first_applicationFocus = false;
        if (applicationPause)
        {
            applicationFocus = false;
			applicationPause = false;
        }
        else
        {
            applicationFocus = true; 
        }
    }

	void EnterBackGround ()
    {
        GameManager.enterBackGroundCallback();
    }
	
	void EnterForeGround ()
	{

	}

	void CheckUpdateFinish()
	{
		bool has_start_update = DownloadManager.getInstance().hasStartUpdate();
		if (!has_start_update) return;

		bool update_finished = DownloadManager.getInstance().isUpdateFinish();
		bool logic_initialized = DownloadManager.getInstance().isLogicInitialized();
		// Both flags must be set; clearing them afterwards makes the report fire once per update.
		if (update_finished && logic_initialized)
		{
			int update_errno = DllApi.getUpdateErrno();
			int dowload_size = DllApi.getDownloadSize();
			GameManager.updateResultCallback(update_errno, dowload_size);

			DownloadManager.getInstance().setStartUpdate(false);
			DownloadManager.getInstance().setUpdateFinish(false);
			ExScript.JNIMethod("HDLogin", SystemInfo.deviceUniqueIdentifier);
		}
	}

	void DoBeforeEnterUpdate()
	{
		GameManager.releaseAllLayout();
		LuaScriptMgr.Instance.LuaGC();
		startUpdate = true;
		frameCount = 0;
	}

	void StartEnterUpdate()
	{
		Debugger.Log ("--------------------->StartEnterUpdate");
		startUpdate = false;
		// Caches and Lua are released before destroying this object, and created is reset so a new
		// Client can initialize.
		XSpriteSource.GetSingleton().Release(false);
        TextureLib.instance.Release("all");
        Resources.UnloadUnusedAssets();
		System.GC.Collect ();
        luaMgr.Destroy();
        Destroy(gameObject);

        created = false;
        luaMgr = null;
        XLoader.instance.dataloader = null;
		DependenceLogic.Single.releaseLogic();
		DllApi.destroy ();
		DisconnectWithServer ();

		// Cleared before the update starts, which stops event polling and networking in Update.
		DownloadManager.getInstance ().setLogicInitialized (false);
		DownloadManager.getInstance ().StartUpdate ();
	}

    void Initialize()
    {
        XLoader.instance.dataloader = new LoadScript();

        bool load_flag = LoadConf.LoadGlobalConf();
        // Without the global config, the unique code, disconnects and command service are skipped.
        if (!load_flag)
            return;

        DllApi.setUniqueCode(SystemInfo.deviceUniqueIdentifier);
        DisconnectWithServer();
        CmdService.useCmd();
    }

    void OnApplicationQuit()
    {
        CmdService.freeCmd();
    }

    void DisconnectWithServer()
    {
        DllApi.disconnectWithServer(MyConfig.SERVER_TYPE_LOGIN);
        DllApi.disconnectWithServer(MyConfig.SERVER_TYPE_GAME);
    }

    public void EnterHome ()
    {
        in_home = true;
    }

    public void LeaveHome ()
    {
        in_home = false;
    }

    public bool IsInHome ()
    {
        return in_home;
    }

	public void DelayStartNetwork(bool value)
	{
		delay_start_network = value;
	}
}
