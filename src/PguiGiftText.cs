/*
 * Shows the gift count and keeps the icon 10 units left of the label, so a label width of 48 puts
 * the icon at x -58. Nothing is drawn until the first change event.
 */
using UnityEngine;

public class PguiGiftText : MonoBehaviour 
{

	public UISprite iconSprite;
    private UILabel uilabel;
    private float iconGap;
    private int iconY;
    private int iconZ;

    void Start()
    {
        uilabel = GetComponent<UILabel>();
        iconGap = 10;
        // The icon's y and z are read once here and rounded, so only x changes later.
        iconY = Mathf.RoundToInt(iconSprite.transform.localPosition.y);
        iconZ = Mathf.RoundToInt(iconSprite.transform.localPosition.z);

        GameData.GetInstance().Event_GiftNum_Change += this.On_Gift_Change;
    }

    void OnDestroy()
    {
        uilabel = null;
        GameData.GetInstance().Event_GiftNum_Change -= this.On_Gift_Change;
    }

    private void On_Gift_Change(int num)
    {
        uilabel.text = num.ToString("#,##0");
        iconSprite.transform.localPosition = new Vector3(-uilabel.width - iconGap, iconY, iconZ);
    }
}
