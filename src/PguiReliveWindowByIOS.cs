/*
 * Pops up a relive countdown window that is opened, closed and paused by name through
 * WindowsManager, where Awake registers it as "ReliveWindow" before hiding it. OpenWindow reads
 * ExpendCount and WaitTime from a JSON string, keeps the caller's callback and tweens the window
 * in. Only when the fade-in finishes does opened become true, which starts the real-time countdown
 * in Update and lets the relive button respond. Button presses and the timeout report back by
 * passing a small JSON string to the callback.
 */
using System;
using UnityEngine;
using LitJson;
using Holoville.HOTween;

public class PguiReliveWindowByIOS : MonoBehaviour, IMPopUpWindow
{
    public UIWidget rootWidget;
    public UILabel expendCountLabel;
    public UISlider timerBar;
    public UIButton buttonRelive;

    public String freeButtonSpriteName = "mianfeifuhuo";
    public String nofreeButtonSpriteName = "mashangfuhuo";

    /// <summary>
    /// waitTime is the full duration taken from WaitTime, and timer counts down from it in seconds.
    /// </summary>
    private float waitTime;
    private float timer;
    /// <summary>
    /// Real-time stamp of the previous countdown tick; it is reset on open and on resume so time
    /// spent elsewhere is not subtracted.
    /// </summary>
    private float lastFrameTime;

    private bool opened;
    private bool pause;
    /// <summary>
    /// Resting local position; OpenWindow starts the window 100 units above it and drops it into
    /// place.
    /// </summary>
    private Vector3 targetPos = new Vector3(569,550,0);

    private Action<String> callbackHandle;

    private GameObject cachedGameObject;
    private Transform cachedTransform;

    void Awake()
    {
        cachedGameObject = gameObject;
        cachedTransform = transform;

        WindowsManager.Single.RegeitWindow("ReliveWindow", this);
        cachedGameObject.SetActive(false);
        transform.localPosition = targetPos;
    }

    void Update()
    {
        if (opened && !pause && timer > 0)
        {
            float now = Time.realtimeSinceStartup;
            float delta = now - this.lastFrameTime;
            this.lastFrameTime = now;

            this.timer -= delta;
            // Fraction left for the bar, e.g. WaitTime 10 with 2.5 s elapsed gives 7.5 / 10 =
            // 0.75.
            float value = Mathf.Clamp01(this.timer / this.waitTime);
            timerBar.value = value;
            // At zero, Close only sends the Close message; the countdown stops because timer is no
            // longer above 0.
            if (value <= 0)Close();
        }
    }

    public void OpenWindow(String infoJson, Action<String> callBack)
    {
        JSONNode info = JSON.Parse(infoJson);
        int p = info["ExpendCount"].AsInt;
        // A WaitTime of 0 leaves timer at 0, so Update never counts down or times out.
        timer = waitTime = info["WaitTime"].AsFloat;
        this.callbackHandle = callBack;
        timerBar.value = 1;
        lastFrameTime = Time.realtimeSinceStartup;
        rootWidget.alpha = 0;
        cachedTransform.localScale = Vector3.zero;
        cachedTransform.localPosition = new Vector2(targetPos.x, targetPos.y + 100);
        pause = false;
        SetExpendCount(p);


        cachedGameObject.SetActive(true);

        HOTween.To(cachedTransform, 0.4f, new TweenParms().Prop("localPosition", targetPos).Ease(EaseType.EaseOutBack));
        HOTween.To(cachedTransform, 0.4f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutBack));
        HOTween.To(rootWidget, 0.4f, new TweenParms().Prop("alpha", 1f).OnComplete(() => 
        {
            opened = true;
        }));
    }

    public void CloseWindow()
    {
        callbackHandle = null;
        opened = false;

        HOTween.To(rootWidget, 0.25f, new TweenParms().Prop("alpha",0f).OnComplete(()=>
        {
            cachedGameObject.SetActive(false);
            rootWidget.alpha = 0;
        }));
    }

    public void PauseWindow(bool pause)
    {
        //if relive window resume
        if (this.pause && !pause)
        {
            // Restarting the frame stamp on resume keeps the paused span out of the next delta.
            lastFrameTime = Time.realtimeSinceStartup;
        }
        this.pause = pause;
    }

    private void SetExpendCount(int count)
    {
        // A positive cost shows "X n" and the paid button sprite; zero or less hides the count and
        // shows the free sprite.
        if (count > 0)
        {
            expendCountLabel.cachedGameObject.SetActive(true);
            expendCountLabel.text = "X " + count.ToString();
            this.buttonRelive.normalSprite = nofreeButtonSpriteName;
        }
        else
        {
            this.buttonRelive.normalSprite = freeButtonSpriteName;
            expendCountLabel.cachedGameObject.SetActive(false);
        }
    }

    public void OnButtonClick_Relay()
    {
        // Ignored until the open tween has finished, and after CloseWindow has cleared the
        // callback.
        if (null != callbackHandle && opened)
        {
            callbackHandle("{\"ButtonClick\":\"Relive\"}");
        }
    }

    public void Close()
    {
        if (null != callbackHandle)
        {
            callbackHandle("{\"ButtonClick\":\"Close\"}");
        }
    }
}
