/*
 * Base class for windows. Awake positions the window through WindowSettings, Start runs the
 * OnStart hook that subclasses override, and Close destroys the GameObject. CloseSelf asks
 * WindowManager to close the current window.
 */
using System.Collections;
using static Config;
using UnityEngine;

public class Window : MonoBehaviour, IWindow
{
    [HideInInspector]
    public Config.WindowKey witch
    {
        get { return witch_window; }

        // The key can be set only while it is still NONE. Later assignments are ignored, so the
        // first key stays.
        set
        {
            if (witch_window == WindowKey.NONE)
            {
                witch_window = value;
            }
        }
    }

    [HideInInspector] public GameObject mask;
    private WindowKey witch_window = WindowKey.NONE;

    //一些动态调整生成窗口位置的操作
    void Awake()
    {
        WindowSettings.GetInstance().setWindowPosition(this.transform, ViewAlign.LEFT);
    }

    void Start()
    {
        OnStart();
    }

    //动画播放完毕
    public void OnAnimationed()
    {
        // Adds a copy of the mask prefab as a child, centered at 1.3 times normal scale.
        if (mask != null)
        {
            GameObject obj = (GameObject) Instantiate(mask);
            Transform tframe = obj.transform;
            tframe.parent = this.transform;
            tframe.localScale = Vector3.one * 1.3f;
            tframe.localPosition = Vector3.zero;
        }
    }

    //关闭自身窗口
    public virtual void CloseSelf()
    {
        WindowManager.GetInstance().CloseWindow(false);
    }

    protected virtual void OnStart()
    {
       
    }

    public virtual void Open()
    { }

    public virtual void Open(System.Collections.ArrayList parmas)
    { }

    public virtual void Close()
    {
        Destroy(gameObject);
    }

    public virtual bool BeginClose()
    {
        return true;
    }
}
