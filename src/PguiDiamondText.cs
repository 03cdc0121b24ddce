/*
 * Shows the diamond count with an icon kept to the label's left. Awake only caches references;
 * Init must be called afterwards because it places the object, shows 0 and subscribes to diamond
 * changes.
 */
using UnityEngine;

public class PguiDiamondText : MonoBehaviour 
{
    public UISprite icon;
    public Vector2 position;
    private Transform myTransform;
    private UILabel uiLabel;
    private Transform iconTransform;
    private float iconRawY;

    void Awake()
    {
        myTransform = transform;
        iconTransform = icon.transform;
        uiLabel = GetComponent<UILabel>();
    }

    public void Init()
    {
        // position.y is given in a 640-high layout, and its distance from that top is kept against
        // the scaled game height; e.g. position.y 600 with height times scale 720 gives y 680.
        float realHeight = 640 - position.y;
        myTransform.localPosition = new Vector3(position.x, MGameMain.GetInstance().gameHeight * MGameMain.GetInstance().gameScale - realHeight);

        iconRawY = iconTransform.localPosition.y;
        myTransform.localScale = Vector3.one;
        DiamondChange(0);
        GameData.GetInstance().Event_Diamond_Change += this.DiamondChange;
    }

    void OnDestroy()
    {
        GameData.GetInstance().Event_Diamond_Change -= this.DiamondChange;
    }

    void DiamondChange(int num)
    {
        uiLabel.text = num.ToString();
        // The icon sits at minus the label width, so it moves further left as the number grows
        // longer.
        iconTransform.localPosition = new Vector2(-uiLabel.width, iconRawY);
    }
}
