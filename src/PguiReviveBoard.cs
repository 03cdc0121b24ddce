/*
 * Shows a revive prompt with a cost label and routes the player's answer to a callback set by
 * Show, from on-screen buttons or TORLANIXCtrl key events. Show pops the board in with scale and
 * fade tweens and marks it visible. Cancel reports false and hides; revive reports true and leaves
 * hiding to the caller.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using System.Collections.Generic;

/// <summary>
/// Pgui revive board.复活牌
/// </summary>
public class PguiReviveBoard : MonoBehaviour
{
    public UILabel distanceLabel;
    public UILabel diamondLabel;

    public UISprite reviveButtonSprite;

    public string diamondReviveName;
    public string nodiamondReviveName;

    UISprite uisprite;

    public ButtonClickHandle callBack_ButtonClick;

    [HideInInspector]
    public GameObject cacheGameObject;


    /// <summary>
    /// 游戏物体的Transform，已GET
    /// </summary>
    [HideInInspector]
    public Transform cacheTransform;

    /// <summary>
    /// 是否显示中
    /// </summary>
    private bool visible = false;


    /// <summary>
    /// 按键占用情况
    /// </summary>
    static Dictionary<string, int> hk;

    void Awake()
    {
        cacheGameObject = gameObject;
        cacheTransform = transform;
        uisprite = GetComponent<UISprite>();

        if (TORLANIXCtrl.GetInstance() != null)
        {
            // Subscribes only if the controller instance exists when this board wakes.
            TORLANIXCtrl.GetInstance().EventClick += OnTORLANIXCtrlButtonClick;
        }
    }
    void OnDestroy()
    {
        if (TORLANIXCtrl.GetInstance() != null)
        {
            TORLANIXCtrl.GetInstance().EventClick -= OnTORLANIXCtrlButtonClick;
        }
    }
    public void OnCanclButtonClick()
    {
        if (callBack_ButtonClick != null)
        {
            callBack_ButtonClick(false);
        }

        Hide();
    }

    /// <summary>
    /// Does not hide the board; the callback's owner decides when to call Hide.
    /// </summary>
    public void OnReviveButtonClick()
    {
        if (callBack_ButtonClick != null)
        {
            callBack_ButtonClick(true);
        }
    }

    public void Show(ReviveResourceType type, float count, ButtonClickHandle callBack)
    {
        diamondLabel.text = "X " + count;

        SetType(type);

        callBack_ButtonClick = callBack;

        cacheGameObject.SetActive(true);
        // Scale tweens from 2 to 1 over 0.75 s with an overshoot ease, while alpha fades from 0 to
        // 1 over 0.5 s.
        cacheTransform.localScale = Vector3.one * 2;
        HOTween.To(cacheTransform, 0.75f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));

        uisprite.alpha = 0;
        HOTween.To(uisprite, .5f, new TweenParms().Prop("alpha", 1));

        visible = true;
    }

    /// <summary>
    /// Clearing the callback and visible means later clicks or keys do nothing until the next Show.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
        callBack_ButtonClick = null;
        visible = false;
    }

    void SetType(ReviveResourceType type)
    {
        switch (type)
        {
            // Diamond shows the cost label and RMB hides it; any other type leaves the sprite and
            // label as they were.
            case ReviveResourceType.Diamond:
                reviveButtonSprite.spriteName = diamondReviveName;
                diamondLabel.cachedGameObject.SetActive(true);
                break;
            case ReviveResourceType.RMB:
                reviveButtonSprite.spriteName = nodiamondReviveName;
                diamondLabel.cachedGameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    void OnTORLANIXCtrlButtonClick(string key)
    {
        // Key events still arrive while the board is hidden, so they are ignored unless it is
        // showing.
        if (!visible)
        {
            return;
        }
        switch (key)
        {
            // keya acts as cancel and keyb as revive; start and any other key do nothing.
            case "keya":
                OnCanclButtonClick();
                break;
            case "keyb":
                OnReviveButtonClick();
                break;
            case "start":

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 显示界面时的回馈操作
    /// </summary>
    public delegate void ButtonClickHandle(bool revive);
}
