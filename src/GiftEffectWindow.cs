/*
 * Plays the gift-opening effect and then applies the rewards. Open stores the reward table, and
 * OnStart builds one hidden icon per row, laid out in a centered line. When the gift box animation
 * raises its frame event, OnTrigger pops the icons in one after another. Close commits the rewards
 * through RewordDataRefresh and refreshes the main screen.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class GiftEffectWindow : Window, IFrameEvent
{
    public UIButton close_btn;
    public XNSprite gift_box;
    public GameObject around_light;
    public GameObject item_box;
    public GameObject effect;
    private GameObject[] items;
    /// <summary>
    /// In each row, column 0 is the icon action and column 1 the amount shown as "x" plus the
    /// count.
    /// </summary>
    private int[,] rewords;
    private int coin;
    private int diamond;
    private float energy;

    /// <summary>
    /// OnStart reads rewords, so Open(parmas) must run before Start. An empty table fails at
    /// items[0].
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        gift_box.frameEvent = this;
        int i = 0;
        int len = rewords.GetLength(0);
        items = new GameObject[len];
        item_box.SetActive(true);
        items[0] = item_box;
        Transform template = item_box.transform;
        Transform parent = template.parent;
        for (i = 1; i < len; i++)
        {
            // The template itself is item 0 and clones fill the rest. All of them are placed under
            // the template's parent in the loop below.
            items[i] = (GameObject)Instantiate(item_box);
        }

        int size = 116;
        int distance = 30;
        // The screen width cancels out, leaving ((size+distance)*(1-len)+1)/2. For 3 items that is
        // (146*-2+1)/2 = -145.5, so the icons sit at -145.5, 0.5 and 146.5.
        float pos_x = (Config.Instance.screen_width - (size * len + distance * len - 1) -
                       Config.Instance.screen_width + (size + distance)) * 0.5f;

        for (i = 0; i < len; i++)
        {
            Transform tframe = items[i].transform;
            tframe.parent = parent;
            tframe.localPosition = new Vector3(i * (size + distance) + pos_x,
                template.localPosition.y);

            AutoSetSpriteAction auto_change = items[i].AddComponent<AutoSetSpriteAction>();

            int changer = rewords[i, 0];

            // When change_icon is set, actions 0 and 2 are swapped and all other values pass
            // through unchanged.
            if (GiftRefreshConfig.Single.change_icon)
            {
                if (changer == 0)
                {
                    changer = 2;
                }
                else if (changer == 2)
                {
                    changer = 0;
                }
            }

            auto_change.action = changer;
            items[i].GetComponentInChildren<UILabel>().text = "x" + rewords[i, 1];
            items[i].SetActive(false);
        }


        // unlockClose enables the close button four seconds after the window starts.
        Invoke("unlockClose", 4.0f);
    }

    public override void Open(ArrayList parmas)
    {
        base.Open(parmas);
        effect.SetActive(false);
        rewords = (int[,])parmas[0];
    }

    public override void Close()
    {
        // Rewards are committed when the window closes, not when they are shown.
        RewordDataRefresh.Execute(rewords);

        //返回关卡确保界面刷新了
        Main main =
            StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
        if (main != null)
        {
            main.RefreshFundUI();
            main.RefreshEnergyVisi();
			main.RefreshShop();
        }
        base.Close();
    }

    //on ani end
    public void OnTrigger(object o)
    {
        int len = items.Length;
        for (int i = 0; i < len; i++)
        {
            items[i].SetActive(true);
            showItem(i, items[i]);
        }
        effect.SetActive(true);
    }

    void showItem(int index, GameObject go)
    {
        Transform form = go.transform;
        // Each item starts at zero scale and grows over 0.5 s with an ease-out-back curve. Each
        // one starts 0.2 s after the previous, so the third begins at 0.4 s. The tween ignores the
        // time scale.
        form.localScale = new Vector3(0f, 0f, 0f);
        TweenParms show = new TweenParms().Prop("localScale", new Vector3(1, 1, 1))
        .Ease(EaseType.EaseOutBack).Delay(index * 0.2f);
        HOTween.To(form, 0.5f, show.UpdateType(UpdateType.TimeScaleIndependentUpdate));
    }

    void unlockClose()
    {
        close_btn.enabled = true;
    }
}
