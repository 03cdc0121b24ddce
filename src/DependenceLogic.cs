/*
 * MonoBehaviour that runs login and Lua start-up once per process, using static flags that outlive
 * each instance. The first Awake starts login, and onLogined records it and, unless created is
 * already set, initializes HotTweenManager and runs main.lua's initialize. Later Awakes reuse the
 * stored login state, and releaseLogic clears created so that the next onLogined runs start-up
 * again.
 */
using System;
using UnityEngine;
public class DependenceLogic : MonoBehaviour
{
    public static readonly DependenceLogic Single = new DependenceLogic();
    private static bool created = false;
    private static bool isfinishSdkSetting = false;
    private static bool is_logined = false;
    public AudioSource soundplayer;

    // Use this for initialization
    void Awake()
    {
        LoadFont();

        if(!isfinishSdkSetting)
        {
            ExScript.GetInstance().DoLogin(SystemInfo.deviceUniqueIdentifier);

            // 为了不重复做登录操作
            isfinishSdkSetting = true;
        }
        else
        {
            if (is_logined)
            {
                this.onLogined();
            }
        }
      
        // Runs on every Awake, so each new instance passes its own soundplayer to SoundManager.
        SoundManager.Instance.InitSoundPlayer(soundplayer);
    }

    public void onLogined()
    {

        is_logined = true;

        afterInitLoad();
    }

    public void releaseLogic()
    {
        created = false;
    }

    public void LoadFont()
    {
        FontAutoChang4UILabel.LoadFont();
    }



    private void afterInitLoad()
    {
        Debug.Log("----------------------------------->afterInitLoad");
        if (created)
        {
            return;
        }
        created = true;
        HotTweenManager.initialize();
        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("initialize");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
