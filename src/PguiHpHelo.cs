/*
 * Shows a pulsing sprite with a red screen effect on a show event, and hides both on a hide event.
 * The object needs TweenScale and UISprite components.
 */
using UnityEngine;

public class PguiHpHelo : MonoBehaviour {

    private TweenScale tScale;
    private UISprite uiSprite;

    void Awake()
    {
        this.tScale = GetComponent<TweenScale>();
        this.uiSprite = GetComponent<UISprite>();
        GameEventCanter.GetInstance().Event_MGame_GUI_ShowHpHelo += this.Show;
        GameEventCanter.GetInstance().Event_MGame_GUI_HideHpHelo += this.Hide;
        // The sprite starts hidden until the show event.
        this.uiSprite.enabled = false;

    }

    void OnDestroy()
    {
        GameEventCanter.GetInstance().Event_MGame_GUI_ShowHpHelo -= this.Show;
        GameEventCanter.GetInstance().Event_MGame_GUI_HideHpHelo -= this.Hide;
    }

    void Show()
    {
        uiSprite.enabled      = true;
        tScale.enabled        = true;

        // Resetting before playing restarts the scale tween from its start on repeated shows.
        tScale.ResetToBeginning();
        tScale.PlayForward();
        MGameMain.GetInstance().RedScreenContinue();
    }

    void Hide()
    {
        tScale.enabled        = false;
        uiSprite.enabled      = false;
        MGameMain.GetInstance().ResScreenContinueCanel();
    }
}
