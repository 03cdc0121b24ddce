/*
 * Login runs the startup chain. Start waits 2 s, then sdkLogin calls the Java Login and runs the
 * version update. onInit downloads asset bundles when offline, only_run or TV mode is set. When
 * all bundles are counted, ExtendsLoader loads dlsjs.json, then missions and standby sprites, the
 * gift refresh config and ConfigLoader. onCheckNewDay then sets up daily tasks and either shows
 * the login button or calls Play. For offline play, Play leads to onLoadOver, which applies
 * first-run settings and switches to the main menu.
 */
using UnityEngine;
using System.Collections;

public class Login : MonoBehaviour, IState
{
    public GameObject background;
    public GameObject login_btn; 
    public UILabel connect_info;
    private WindowManager winMgr;
    private System.Collections.Generic.List<WaitingOpenWindow> _waits;
    /// <summary>
    /// Bundle completions counted so far, never above packageNumber.
    /// </summary>
    private int _curr_load_num = 0;

	public void initWithData (ArrayList parma)
	{
	} 
	 
	void Start()
    {
        WindowSettings.GetInstance().setPlanPosition(transform, Config.ViewAlign.LEFT);

        winMgr = WindowManager.GetInstance();
        _waits = new System.Collections.Generic.List<WaitingOpenWindow>();

        Invoke("sdkLogin", 2);
    }


    private void sdkLogin()
    {
        IPAScript.GetInstance().JNIMethod("Login",SystemInfo.deviceUniqueIdentifier);
        new VersionUpdata().Update(this, onInit);
    }

    private void onInit(byte result)
    {
        // Result 1 stops the chain here and only shows a reinstall message.
        if (result == 1)
        {
            connect_info.text = "请在下载完成后重新安装apk";
            return;
        }
        if(!Config.Instance.visi_star_btn)
        {
            winMgr.ShowLoading();
            // The background is shown only when running on TV.
            background.SetActive(Config.Instance.run_on_oge_tv);
        }

        // If none of these three flags is set, this code starts no download and the chain goes no
        // further.
        if (Config.Instance.off_line || Config.Instance.only_run || Config.Instance.run_on_oge_tv)
        {
            _curr_load_num = 0;
            ABManager.Single.DownloadAB(this,onLoadABSuccess);
        }
    }

    private void onLoadABSuccess(bool success,int packid)
    {
        // The success flag and package id are ignored; each callback counts. Example: with 3
        // packages, progress goes 15, 30, 45, and the third completion starts data loading.
        if (_curr_load_num < ABManager.Single.packageNumber)
            _curr_load_num++;

        connect_info.text += ".";

        if (!Config.Instance.visi_star_btn)
            winMgr.SetLoadingProgress(_curr_load_num * 15);

        // Because the count is capped, a later callback would also match here and load the game
        // data again.
        if (_curr_load_num == ABManager.Single.packageNumber)
        {
            connect_info.text = string.Empty;
            onLoadGameData();
        }
    }


    private void onLoadGameData()
    { 
		StartCoroutine (new ExtendsLoader ().InitLoad ("dlsjs.json", this, onLoadDataTableSuccess));
    }

    private void onLoadDataTableSuccess()
    { 
        MissionConfig.Single.InitData();

        foreach(string s in Config.Instance.dora_standby_anima)
        {
            XSpriteSource.GetSingleton().LoadSprite(s, XSpriteData.DataFormat.Rectangles, "_ngui", 1);
        }

        foreach(string s in Config.Instance.role_standby_anima)
        {
            XSpriteSource.GetSingleton().LoadSprite(s, XSpriteData.DataFormat.Rectangles, "_ngui", 1);
        }

        // Progress steps 60, 80, 90 and 99 mark the later stages of the chain.
        if (!Config.Instance.visi_star_btn) winMgr.SetLoadingProgress(60);
        
        // The saved sound setting maps to a volume of 1 or 0.
        NGUITools.soundVolume = SourcesManager.Instance.GetEnableSound() ? 1 : 0;
        StartCoroutine(GiftRefreshConfig.Single.Load(onMGameLoad));
    }

    private void onMGameLoad()
    {
        winMgr.SetLoadingProgress(80);
        ConfigLoader.Single.LoadConfig(this, onCheckNewDay);
    }

    /// <summary>
    /// 检查是否是新的一天
    /// </summary>
    private void onCheckNewDay ()
    {

		// A new day creates fresh daily tasks; otherwise the saved tasks are reloaded and notice
		// is saved as 1.
		if (new ComBoDay ().aNewDay ()) {
           Task.Instance.NewEveryData ();
		} else {
            Task.Instance.LoadEveryData();
            DataBase.Instance.SaveCustom("notice", 1);
		}

		DataRWiter.instance.trigger.Add (Task.Instance);

        Gift.Instance.LoadData();

        // With the start button visible, the player continues by pressing it; otherwise Play runs
        // at once.
        if (Config.Instance.visi_star_btn) login_btn.SetActive(true);
        else
        {
            winMgr.SetLoadingProgress(90);
            Play();
    }


	}


    public void Play()
    {
        if (Config.Instance.off_line)
        {
            onLoadOver();
        }
        else
        {
            WindowManager winMgr = WindowManager.GetInstance();

            // While loading with the start button visible, Play does nothing; in every other
            // online case it calls login.
            if (winMgr.IsLoading())
            {
                if(Config.Instance.visi_star_btn) return;
                login();
            }
            else
            {
                login();
            }
        }
    }

    private void onLoadGiftConfig()
    {
        winMgr.SetLoadingProgress(70);

        if (Config.Instance.only_run)
        {
            StartCoroutine(GiftRefreshConfig.Single.Load(onStarRunGame));
        }
        else if (Config.Instance.run_on_oge_tv)
        {
            StartCoroutine(GiftRefreshConfig.Single.Load(onConnectTORLANIX));
        }
    }

    public void login()
    {
    }

    public void onStarRunGame()
    {
        winMgr.CloseLoading();
        SourcesManager sMgr = SourcesManager.Instance;
        // Fixed demo settings: right jump, fluency off, music and sound on.
        sMgr.RightJump(true);
        sMgr.EnableFluency(false);
        sMgr.EnableMusic(true);
        sMgr.EnableSound(true);
        sMgr.SetDemo();
        Config.Instance.run_need_net = false;
    }

    public void onConnectTORLANIX()
    {
        winMgr.CloseLoading();
        SourcesManager sMgr = SourcesManager.Instance;
        sMgr.RightJump(true);
        sMgr.EnableFluency(false);
        sMgr.EnableMusic(true);
        sMgr.EnableSound(true);
        sMgr.VisiButton(false);
        sMgr.SetDemo();
        Config.Instance.run_need_net = false;

        // Replaces any android_recv object with a new one that survives scene loads and carries
        // TORLANIXCtrl, whose Awake sets that class's static instance.
        GameObject obj = GameObject.Find("android_recv");
        if (obj != null) Object.Destroy(obj);

        GameObject receiver = new GameObject("android_recv");
        receiver.isStatic = true;
        Object.DontDestroyOnLoad(receiver);
        receiver.AddComponent<TORLANIXCtrl>();

        login_btn.SetActive(true);

    }

    public void onLoadOver()
    {
        winMgr.SetLoadingProgress(99);
        int settings = DataBase.Instance.ReadCustom("settings");
        // Defaults are applied only while the settings flag is below 1, which is saved as 1
        // afterwards.
        if (settings < 1)
        {
            SourcesManager sMgr = SourcesManager.Instance;
            sMgr.RightJump(true);
            sMgr.EnableFluency(false);
            sMgr.EnableMusic(true);
            sMgr.EnableSound(true);
            DataBase.Instance.SaveCustom("settings", 1);
        }

        MissionList.initCurrentSelectLevel(DataBase.Instance.ReadCustom(MissionList.savekey));

        WindowManager.GetInstance().CloseLoading();
        StateManager.GetInstance().ChangeState(Config.State.MAIN_MENU);

        // Offline play skips the network heartbeat.
        if (Config.Instance.off_line) return;

        StateManager.GetInstance().EnableNetHeart();

    }
}
