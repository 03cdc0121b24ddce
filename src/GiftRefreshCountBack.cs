/*
 * Shows a countdown for a timed gift next to its icon. Init or Refresh supplies a GiftRefresh, and
 * review hides the object when there is no gift. Otherwise review scales the icon in and calls
 * CountDown every second. At zero the icon scales out, and after next_gift_interval seconds
 * Refresh asks GiftRefreshTimer for the next gift.
 */
using Holoville.HOTween;
using UnityEngine;

public class GiftRefreshCountBack : MonoBehaviour
{
    public XNSprite gift_icon;
    public UILabel time_label;

    private GameObject go;
    private Transform tf;
    private GiftRefresh gr;
    private int gift_icon_action_index;
    private bool hiding = true;
    private const int downTime = 1;       //倒计时

    // Use this for initialization
    void Awake()
    {
        go = gameObject;
        tf = transform;
    }

    void Update()
    {
        if (gift_icon.Action != gift_icon_action_index)
        {
            gift_icon.Action = gift_icon_action_index;
        }
    }

    void CountDown()
    {
        // The first tick runs with no delay, so a time of 5 displays 4 right away.
        gr.time--;
        if (gr.time <= 0f)
        {
            time_label.text = TextFormat.ToTimeSecond(0);

            HideAnima();
                
            CancelInvoke("CountDown");
            Invoke("Refresh",GiftRefreshConfig.Single.next_gift_interval);
        }
        else
        {
            time_label.text = TextFormat.ToTimeSecond((int) gr.time);
        }
    }

    void Refresh()
    {
        gr = GiftRefreshTimer.GetInstance().GetGiftRefresh();
        review();
    }

    public void Init(GiftRefresh refresh)
    {
        gr = refresh;
        review();
    }

    /*管理器关闭的时候提前做清理工作*/

    public void Over()
    {
        // Setting time to 0 sends the next tick into the expiry branch, which hides the icon and
        // stops the repeating countdown.
        gr.time = 0f;
    }

    void review()
    {
        if (gr.gift_id < 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // The gift ID minus 200 indexes the action table, so ID 201 uses entry 1.
            gift_icon_action_index = GiftRefreshConfig.Single.gift_sprite_action[gr.gift_id - 200];
            time_label.text = TextFormat.ToTimeSecond((int)gr.time);
            ShowAnima();
            InvokeRepeating("CountDown", 0f, downTime);
        }
    }

    void ShowAnima()
    {
        tf.localScale = new Vector3(0, 0, 0);
        TweenParms show = new TweenParms().Prop("localScale", new Vector3(1, 1, 1))
        .Ease(EaseType.EaseOutBack);
        HOTween.To(tf, 0.5f, show.UpdateType(UpdateType.TimeScaleIndependentUpdate));
    }

    //用于当礼包刷新
    void HideAnima()
    {
        TweenParms show = new TweenParms().Prop("localScale", new Vector3(0, 0, 0))
     .Ease(EaseType.EaseOutBack);
        HOTween.To(tf, 0.5f, show.UpdateType(UpdateType.TimeScaleIndependentUpdate));
    }
}
