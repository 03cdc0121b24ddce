/*
 * Drives a boss health bar from three global game events. One event shows or hides the bar and
 * picks the Boss or Doctor look, one pushes current and maximum health into the fill and text, and
 * one updates an escape countdown label. Handlers are added in Awake and removed in OnDestroy, so
 * they run only while this object exists.
 */
using UnityEngine;
using System.Text;

public class PguiBossHpSlider : MonoBehaviour 
{
    public UISprite sliderSprite;
    public UISprite iconSprite;
    public UISprite bossTextSprite;
    public UILabel hpText;
    public UILabel bossEscapeLabel;
    public GameObject escapeTimerObject;
    public string bossIconName;
    public string doctorIconName;
	
	[HideInInspector]
	public Transform cacheTransform;
	[HideInInspector]
	public GameObject cacheGameObject;
	
    public enum Type
    {
        Boss,
        Doctor,
    }

    void Awake()
    {
		cacheTransform = transform;
		cacheGameObject = gameObject;
        GameEventCanter.GetInstance().Event_MGame_GUI_BossHpSliderVisbleChange += this.Visible;
        GameEventCanter.GetInstance().Event_MGame_BossHpChange                 += this.SetVaule;
        GameEventCanter.GetInstance().Event_MGame_GUI_EscapeTimerChange        += this.SetTimer;
    }

    void OnDestroy()
    {
        GameEventCanter.GetInstance().Event_MGame_GUI_BossHpSliderVisbleChange -= this.Visible;
        GameEventCanter.GetInstance().Event_MGame_BossHpChange                 -= this.SetVaule;
        GameEventCanter.GetInstance().Event_MGame_GUI_EscapeTimerChange        -= this.SetTimer;     
    }

    public void SetVaule(float hpNow, float hpMax)
    {
        // The ratio is clamped to 0..1, so health above max or below zero still gives a valid
        // fill; e.g. 30 of 120 gives a fill of 0.25 and the text "30/120".
        sliderSprite.fillAmount = Mathf.Clamp01(hpNow / hpMax);
        hpText.text             = hpNow + "/" + hpMax;
    }

    public void SetTimer(float timer)
    {
        // The whole part of timer becomes the left number and the fractional part is scaled by 60
        // for the right, so 2.5 shows "2:30".
        string tempSec = ((timer % 1) * 60).ToString("00");

        StringBuilder tempTimeString = new StringBuilder();
        tempTimeString.Append( (int)timer); 
        tempTimeString.Append(":");
        tempTimeString.Append(tempSec);

        bossEscapeLabel.text    = tempTimeString.ToString();
    }

    public void SetType(Type type)
    {
        // Boss shows the boss text and escape timer while Doctor hides both; each case swaps the
        // icon sprite name.
        switch (type)
        {
            case Type.Boss:
                iconSprite.spriteName       = bossIconName;
                bossTextSprite.cachedGameObject.SetActive(true);
                escapeTimerObject.SetActive(true);
                break;
            case Type.Doctor:
                iconSprite.spriteName       = doctorIconName;
                bossTextSprite.cachedGameObject.SetActive(false);
                escapeTimerObject.SetActive(false);
                break;
        }
    }

    public void Visible(Type type, bool visble)
    {
        // Hiding only deactivates the object, and the type is applied only when showing, so the
        // icon and timer state are set each time the bar appears.
        if (visble)
        {
            cacheGameObject.SetActive(true);
            SetType(type);
        }
        else
        {
            cacheGameObject.SetActive(false);
        }
    }
}
