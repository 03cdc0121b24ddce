using System.Collections;
using Holoville.HOTween;
using static Config;
using UnityEngine;

/// <summary>
/// Describes a window waiting to be opened: which one, its arguments, background visibility and the
/// tweens to play.
/// </summary>
public struct WaitingOpenWindow
{
    ///<summary>
    /// 窗口
    ///</summary>
    public WindowKey witch;

    ///<summary>
    /// 参数
    ///</summary>
    public ArrayList parmas;

    ///<summary>
    /// 可见背景
    ///</summary>
    public bool visibackground;

    ///<summary>
    /// 基础透明动画
    ///</summary>
    public TweenParms baseanima;

    ///<summary>
    ///开启动画配置.
    ///</summary>
    public WinOpenAnimaStartData start;

    ///<summary>
    ///颜色动画
    ///</summary>
    public TweenParms coloranima;
}
