/*
 * Keeps a stack of open windows. _windows holds their objects in opening order with the top last,
 * _windows_instancs maps each key to its Window, and _windows_paramas holds a property bag per
 * open window. OpenWindow creates the prefab under root, gives it a depth from its stack position
 * and plays its start animations. CloseWindow removes the top window or all of them. When the
 * stack empties, onClosed opens the first queued window. Init must run before any open or close,
 * because it creates the collections.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class WindowManager : MonoBehaviour
{
    public delegate void WindowHandle();

    public GameObject win_mask_perfab;
    public Transform root;
    public Loading load_plan;

    /// <summary>
    /// One bag per open window, written by SetParama while that window is current and dropped when
    /// it closes.
    /// </summary>
    private Dictionary<Config.WindowKey, Dictionary<string, object>> _windows_paramas;
    private Dictionary<Config.WindowKey, Window> _windows_instancs;
    /// <summary>
    /// List order is the stack order, and each window's draw depth comes from its position here.
    /// </summary>
    private List<GameObject> _windows;
    /// <summary>
    /// FIFO queue filled by AddWindow; an entry is opened only when the stack empties, and
    /// close-all discards the queue.
    /// </summary>
    private List<WaitingOpenWindow> _waitings;
    private Config _cfg;
    private Config.WindowKey _current_win;
    /// <summary>
    /// True while an OpenWindowWait delay is pending; OpenWindow refuses every request meanwhile.
    /// </summary>
    private bool _is_open_window_waiting;

    private static WindowManager _instance;

    public static WindowManager GetInstance()
    {
        return _instance;
    }

    public void Init()
    {
        _cfg = Config.Instance;
        _windows_paramas = new Dictionary<Config.WindowKey, Dictionary<string, object>>();
        _windows_instancs = new Dictionary<Config.WindowKey, Window>();
        _windows = new List<GameObject>();
        _waitings = new List<WaitingOpenWindow>();
        _current_win = Config.WindowKey.NONE;
    }

    void Awake()
    {
        _instance = this;
    }

    public Config.WindowKey CurrentWindow()
    {
        return _current_win;
    }

    public bool OpeningWindow()
    {
        return _windows.Count > 0;
    }

    /// <summary>
    /// Queued windows are not opened here but only after a close empties the stack; null adds
    /// nothing.
    /// </summary>
    public void AddWindow(List<WaitingOpenWindow> waitingwin = null)
    {
        if (waitingwin != null)
        {
            _waitings.AddRange(waitingwin);
        }
    }

    public void OpenWindow(Config.WindowKey witch, ArrayList parmas = null, bool visibackground = false)
    {
        // The animation settings default to those in Config.
        OpenWindow(witch, parmas, visibackground, Config.Instance.winOpenAnimaBase, Config.Instance.winOpenAnimaStartData, Config.Instance.winOpenAnimaColor);
    }

    public void OpenWindow(Config.WindowKey witch, ArrayList parmas, bool visibackground, TweenParms baseanima, WinOpenAnimaStartData start, TweenParms coloranima)
    {
        // A request is dropped, not queued, when that window is already open, an ALERT is on
        // top, the loading plan is showing, or a delayed open is pending.
        if (_current_win == witch || _current_win == Config.WindowKey.ALERT || load_plan.isLoading || _is_open_window_waiting || _windows_instancs.ContainsKey(witch))
            return;

        _current_win = witch;

        // The prefab path is looked up by the window key's integer value.
        GameObject win = (GameObject)Object.Instantiate(Resources.Load(_cfg.window_perfab[(int)witch]));
        Transform tf = win.transform;
        tf.parent = root;

        Window window = win.GetComponent<Window>();
        window.witch = witch;

        // A window type already open lower in the stack is refused above, so both keys are new.
        _windows_paramas.Add(witch, new Dictionary<string, object>());
        _windows_instancs.Add(witch, window);

        if (visibackground) window.mask = win_mask_perfab;

        if (parmas == null) window.Open();
        else window.Open(parmas);

        _windows.Add(win);
        // Example: the first window gets depth 10 and the second 20, so newer windows draw above
        // older ones.
        win.GetComponent<UIPanel>().depth = _windows.Count * 10;

        // Without start data, the window begins at identity scale, position and rotation.
        if (start == null)
        {
            tf.localScale = new Vector3(1, 1, 1);
            tf.localPosition = new Vector3(0, 0, 0);
            tf.localRotation = new Quaternion(0, 0, 0, 0);
        }
        else
        {
            tf.localScale = start.localScale;
            tf.localPosition = start.localPosition;
            tf.localRotation = start.localRotation;

            if (start.useColor)
            {
                UIWidget widget = win.AddComponent<UIWidget>();
                widget.color = start.color;

                if (coloranima != null)
                    HOTween.To(widget, start.colorUseTime, coloranima.UpdateType(UpdateType.TimeScaleIndependentUpdate));
            }
        }

        if (baseanima != null)
        {
            // The window's OnAnimationed runs when this tween completes, or at once below when
            // there is no base animation.
            HOTween.To(tf, start.baseUseTime, baseanima.UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(window.OnAnimationed));
        }
        else
        {
            window.OnAnimationed();
        }

        ActionTrace.instance.upLoadData("打开窗口", witch.ToString());
    }

    public void OpenWindowWait(Config.WindowKey witch, ArrayList parmas, float delaytime)
    {
        // Only one delayed open can be pending; calls made meanwhile are ignored, not queued.
        if (_is_open_window_waiting) return;

        _is_open_window_waiting = true;
        StartCoroutine(DelayFunction.Invoke(delaytime, delegate
        {
            // Cleared before opening, since OpenWindow refuses while the flag is set.
            _is_open_window_waiting = false;
            OpenWindow(witch, parmas, false);
        }));
    }

    /// <summary>
    /// With all set, every window closes and the queue is dropped; otherwise only the top closes.
    /// OnComplete runs after the close, which is delayed by the tween when one is given.
    /// </summary>
    public void CloseWindow(bool all, WindowHandle OnComplete = null, TweenParms tweenparms = null, float delay = 0)
    {
        if (_windows.Count < 1)
        {
            _current_win = Config.WindowKey.NONE;
            return;
        }

        // The current key moves to the window below at once, even while the close tween is still
        // playing.
        _current_win = _windows.Count > 1 ? _windows[_windows.Count - 2].GetComponent<Window>().witch : Config.WindowKey.NONE;

        int last = _windows.Count - 1;
        GameObject closing = _windows[last];

        if (tweenparms != null)
        {
            TweenParms parms = tweenparms.UpdateType(UpdateType.TimeScaleIndependentUpdate);
            HOTween.To(_windows[last].transform, 0.2f, parms.OnComplete(() =>
            {
                // The close tween can finish after other windows have opened. Moving the closing
                // object back to the end makes onClosed, which pops the last entry, close that
                // same one; if it is already gone, nothing is closed. Example: [A,B], close B, C
                // opens, giving [A,B,C], then [A,C,B], then [A,C].
                if (all) onClear();
                else if (_windows.Remove(closing))
                {
                    _windows.Add(closing);
                    onClosed();
                }

                if (OnComplete != null) OnComplete();
            }).Delay(delay));
        }
        else
        {
            if (all) onClear();
            else onClosed();

            if (OnComplete != null) OnComplete();
        }
    }

    private void onClosed()
    {
        int last = _windows.Count - 1;
        Window window = _windows[last].GetComponent<Window>();
        // BeginClose runs while the window is still in the stack; Close runs after it is removed.
        window.BeginClose();
        _windows.RemoveAt(last);
        window.Close();

        _windows_paramas[window.witch].Clear();
        _windows_paramas.Remove(window.witch);
        _windows_instancs.Remove(window.witch);

        // A queued window opens only once no window remains.
        if (_windows.Count < 1 && _waitings.Count > 0)
        {
            WaitingOpenWindow wait = _waitings[0];
            _waitings.RemoveAt(0);
            OpenWindow(wait.witch, wait.parmas, wait.visibackground, wait.baseanima, wait.start, wait.coloranima);
        }

        ActionTrace.instance.upLoadData("关闭窗口", window.witch.ToString());
    }

    /// <summary>
    /// Closes windows from the top down, logging each, then empties the queue and resets every map
    /// and the current key.
    /// </summary>
    private void onClear()
    {
        int count = _windows.Count;
        for (int i = 0; i < count; i++)
        {
            int last = _windows.Count - 1;
            Window window = _windows[last].GetComponent<Window>();
            window.BeginClose();
            _windows.RemoveAt(last);
            window.Close();

            _windows_paramas[window.witch].Clear();
            _windows_instancs.Remove(window.witch);

            ActionTrace.instance.upLoadData("关闭窗口", window.witch.ToString());
        }

        _waitings.Clear();
        _windows_paramas.Clear();
        _windows_instancs.Clear();
        _current_win = Config.WindowKey.NONE;
    }

    /// <summary>
    /// Writes only into the current window's bag; with no bag for the current key, this does
    /// nothing.
    /// </summary>
    public void SetParama(string prop, object value)
    {
        if (_windows_paramas.ContainsKey(_current_win))
            _windows_paramas[_current_win][prop] = value;
    }

    /// <summary>
    /// Returns null only when the current window has no bag; a property never set throws
    /// KeyNotFoundException from the dictionary indexer.
    /// </summary>
    public object GetParama(string prop)
    {
        if (_windows_paramas.ContainsKey(_current_win))
            return _windows_paramas[_current_win][prop];

        return null;
    }

    public object GetParamaByKey(Config.WindowKey key, string prop)
    {
        if (_windows_paramas.ContainsKey(key))
            return _windows_paramas[key][prop];

        return null;
    }

    /// <summary>
    /// Reads from the window second from the top; fewer than two windows gives null.
    /// </summary>
    public object GetPervWindowParama(string prop)
    {
        if (_windows.Count < 2) return null;

        Config.WindowKey key = _windows[_windows.Count - 2].GetComponent<Window>().witch;

        if (!_windows_paramas.ContainsKey(key)) return null;

        return _windows_paramas[key][prop];
    }

    public Window GetWindow(Config.WindowKey key)
    {
        if (_windows_instancs.ContainsKey(key))
            return _windows_instancs[key];

        return null;
    }

    public Window GetCurrentWindowInstance()
    {
        // Throws on an empty stack, and GetPervWindowInstance needs at least two windows.
        return _windows[_windows.Count - 1].GetComponent<Window>();
    }

    public Window GetPervWindowInstance()
    {
        return _windows[_windows.Count - 2].GetComponent<Window>();
    }

    public bool IsLoading()
    {
        return load_plan.isLoading;
    }

    public void ShowLoading()
    {
        // While isLoading is true, OpenWindow refuses every request until CloseLoading.
        load_plan.isLoading = true;
        load_plan.gameObject.SetActive(true);
        VisiMask();
    }

    public void CloseLoading()
    {
        load_plan.isLoading = false;
        load_plan.gameObject.SetActive(false);
    }

    public void SetLoadingProgress(int value)
    {
        load_plan.setProgress(value);
    }

    public void VisiMask()
    {
        // Rewinds the mask animation so it always plays forward from its start.
        load_plan.mask_anima.ResetToBeginning();
        load_plan.mask_anima.PlayForward();
    }

    public void HideMask()
    {
        load_plan.mask_anima.PlayReverse();
    }
}

/// <summary>
/// Starting pose and optional start color for an opening window, with the durations of its base and
/// color tweens.
/// </summary>
public class WinOpenAnimaStartData
{
    public Vector3 localPosition;
    public Vector3 localScale;
    public Quaternion localRotation;
    public float baseUseTime;
    public bool useColor;
    public float colorUseTime;
    /// <summary>
    /// Defaults to fully transparent black.
    /// </summary>
    public Color color = new Color(0, 0, 0, 0);
}
