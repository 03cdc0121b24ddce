/*
 * Static bridge from C# game events to the Lua layer in main.lua. Nearly every entry runs
 * DoFile("main.lua") again and then calls a named global Lua function with its arguments; some
 * entries first release sprites, textures and unused assets. startGame records the current scene
 * so that stopGame can return to it, and the static unfullGame flag skips the music stop, the Lua
 * GC and the Lua strength cost.
 */
using System;
using System.Text;
using UnityEngine;

public class GameManager
{
    public static bool unfullGame;
    private static string saveLevelname;

    public static void playFristAnima(string[] sprites, Transform parent)
    {
        // Uses index 1 of title_music, so that array needs at least two entries after
        // InitMusicSound.
        SoundManager.Instance.InitMusicSound(SoundManager.Instance.title_music);
        SoundManager.Instance.PlayMusic(SoundManager.Instance.title_music[1], 1f, true);
        new SpriteAnimas(sprites, parent, new Action(callbacPlayFristAnima)).Play();
    }

    /// <summary>
    /// Frees Lua garbage, sprite and texture caches and unused Unity assets before main.lua is
    /// loaded and after_play_first_animation runs; stopGame repeats the same release sequence.
    /// </summary>
    public static void callbacPlayFristAnima()
    {
        LuaScriptMgr.Instance.LuaGC();
        XSpriteSource.GetSingleton().Release(false);
        TextureLib.instance.Release("all");
        Resources.UnloadUnusedAssets();
        GC.Collect();
        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("after_play_first_animation");
    }

    public static bool startGame(string game_json, int loading_index)
    {
        if (!unfullGame)
        {
            SoundManager.Instance.StopMusic();
            LuaScriptMgr.Instance.LuaGC();
        }
        // Saved before GameFight is loaded so that stopGame can return here; calling stopGame
        // without an earlier startGame passes a null scene name.
        saveLevelname = Application.loadedLevelName;
        VLoading.LoadSecen("GameFight", game_json, loading_index);
        return true;
    }

    public static bool stopGame(string result_json)
    {
        // The release steps and the Lua call run inside the callback handed to VLoadForWait, and
        // any exception there is logged, not thrown.
        VLoadForWait.WaitLoad(saveLevelname, new Action(() =>
        {
            try
            {
                LuaScriptMgr.Instance.LuaGC();
                XSpriteSource.GetSingleton().Release(false);
                TextureLib.instance.Release("all");
                Resources.UnloadUnusedAssets();
                GC.Collect();
                LuaScriptMgr.Instance.DoFile("main.lua");
                LuaScriptMgr.Instance.CallLuaFunction("stop_game", new object[] { result_json });
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }));
        return true;
    }

    public static void gameLoadOver()
    {
        // Exceptions from main.lua or game_load_over are logged, not rethrown.
        try
        {
            LuaScriptMgr.Instance.DoFile("main.lua");
            LuaScriptMgr.Instance.CallLuaFunction("game_load_over");
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }

    public static bool showReliveLayout(int relive_times, int relive_strength, int hero_index)
    {
        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("show_relive_layout", relive_times, relive_strength, hero_index);
        return true;
    }

    public static bool hideReliveLayout(int isUseGift)
    {
        GameEventCanter.GetInstance().TriggerEvent_MGame_OnReliveGiftBoardHide(isUseGift);
        return true;
    }

    public static bool tryCostReliveStrength(int strength_count, int hero_index)
    {
        // In unfullGame mode no strength is spent: the Lua call is skipped and success is reported
        // at once through rebackCostReliveStrength(1).
        if (!unfullGame)
        {
            LuaScriptMgr.Instance.DoFile("main.lua");
            LuaScriptMgr.Instance.CallLuaFunction("try_cost_strength", strength_count, hero_index);
        }
        else
        {
            rebackCostReliveStrength(1);
        }
        return true;
    }

    public static bool rebackCostReliveStrength(int ret)
    {
        // Only ret == 1 counts as success; 0, -1 or any other value reports failure.
        GameEventCanter.GetInstance().TriggerEvent_MGame_OnStrengthReliveHandle(ret == 1);
        return true;
    }

    public static void processMessage(int host_id, int msg_id, int msg_len, byte[] msg)
    {
        string text = string.Empty;
        // Decodes only the first msg_len bytes, so a larger buffer is fine; a msg_len of 0 or less
        // sends an empty string to Lua.
        if (msg_len > 0)
        {
            text = Encoding.UTF8.GetString(msg, 0, msg_len);
        }
        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("process_message", host_id, msg_id, msg_len, text);
    }

    public static void networkFailtureCallback(int err)
    {
        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("network_failture_callback", err);
    }

    public static void tryShowDownloadLayout(int download_size)
    {
        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("get_download_info_callback", download_size);
    }

    public static void updateResultCallback(int errno, int download_size)
    {
        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("update_result_callback", errno, download_size);
    }

    public static void releaseAllLayout()
    {
        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("release_all_layout");
    }

    public static void enterBackGroundCallback()
    {
        bool initialized = DownloadManager.getInstance().isLogicInitialized();
        // Both background callbacks return early until DownloadManager reports its logic
        // initialized, so Lua is not called before then.
        if (!initialized)
        {
            return;
        }
        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("enter_background_callback");
    }

    public static void enterForeGroundCallback()
    {
        bool initialized = DownloadManager.getInstance().isLogicInitialized();
        if (!initialized)
        {
            return;
        }
        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("enter_foreground_callback");
    }

    public static bool checkInFight()
    {
        LuaScriptMgr.Instance.DoFile("main.lua");
        object[] result = LuaScriptMgr.Instance.CallLuaFunction("check_in_fight");
        // Casts the first Lua return value to bool; an empty or null result, or a value that is
        // not a bool, throws instead of returning false.
        return (bool)result[0];
    }
}
