/*
 * Routes string commands by the current state. In GAME_CORE it forwards them to EventClick
 * subscribers. In RESULT, start returns to LOGIN with data 0 unless loading. keyr quits the app in
 * any state unless LockKey is set or an earlier return applies.
 */
using UnityEngine;
using System.Collections;

public class TORLANIXCtrl : MonoBehaviour
{
    private static TORLANIXCtrl _instance;

    /// <summary>
    /// Static, so setting it blocks every command for whatever instance is current.
    /// </summary>
    public static bool LockKey = false;

    public event System.Action<string> EventClick;

    public static TORLANIXCtrl GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    public void OnTVCtrlCmd(string cmd)
    {
        if (LockKey) return;

        StateManager stateMgr = StateManager.GetInstance();

        switch ((Config.State)stateMgr.GetCurrentState())
        {
        case Config.State.LOGIN:
            // In LOGIN this only drops start while loading; any other command falls through to the
            // keyr check.
            if (cmd.Equals("start") && WindowManager.GetInstance().IsLoading()) return;
            break;
        case Config.State.GAME_CORE:
            if (EventClick != null) EventClick(cmd);
            break;
        case Config.State.RESULT:
            if (cmd.Equals("start"))
            {
                if (WindowManager.GetInstance().IsLoading()) return;
                stateMgr.ChangeStateWithData(Config.State.LOGIN, new ArrayList { 0 });
            }
            break;
        }

        if (cmd.Equals("keyr"))
        {
            Application.Quit();
        }
    }
}
