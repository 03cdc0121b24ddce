/*
 * Lazily created singleton that maps window names to IMPopUpWindow instances and forwards open,
 * close and pause calls to the window registered under the given name. Windows add themselves with
 * RegeitWindow, and Clear empties the map and drops the instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WindowsManager
{
    public static WindowsManager _single;

    private Dictionary<String, IMPopUpWindow> windows;

    private WindowsManager()
    {
       windows = new Dictionary<string, IMPopUpWindow>();
    }

    public static WindowsManager Single
    {
        get {
            if (null == _single)
            {
                _single = new WindowsManager();
            }
            return _single;
        }
    }

    public void RegeitWindow(String windowName, IMPopUpWindow window)
    {
        // Dictionary.Add throws if the name is already registered.
        windows.Add(windowName, window);
    }

    public void OpenWindow(String window, String infoJson, Action<String> callBack)
    {
        // An unregistered name throws KeyNotFoundException.
        windows[window].OpenWindow(infoJson, callBack);
    }

    public void CloseWindow(String window)
    {
       windows[window].CloseWindow();
    }

    public void PauseWindow(String window, bool pause)
    {
        windows[window].PauseWindow(pause);
    }

    public void Clear()
    {
       windows.Clear();
       // Dropping the instance makes the next Single access build a fresh, empty manager.
       _single = null;
    }
}
