/*
 * Shows the total distance run in metres. It converts the pixel distance from the change event and
 * resizes a background so it spans from the start icon to an end icon placed left of the number.
 */
using UnityEngine;

public class PguiDistanceText : MonoBehaviour {
    public UILabel label;
    public UISprite bg;
    public UISprite endIcon;
    public UISprite startIcon;
    private float oneMetrePixel;
    private int saveDis = -545451;

    void Start ()
    {
        this.oneMetrePixel = MGameMain.GetInstance().oneMetrePixel;
        this.On_Distance_Change(0);
        GameData.GetInstance().Event_AllRunedDistance_Change += this.On_Distance_Change;
    }

    void OnDestroy()
    {
        GameData.GetInstance().Event_AllRunedDistance_Change -= this.On_Distance_Change;
    }

    void On_Distance_Change( float dis )
    {
        // Pixels become whole metres, so 1234 px at 10 px per metre gives 123; the label is
        // redrawn only when the rounded value changes.
        int tempDis = Mathf.RoundToInt(dis/this.oneMetrePixel);

		if (!saveDis.Equals(tempDis))
		{
			saveDis            = tempDis;
			this.label.text    = saveDis.ToString("#,##0");
			this.endIcon.transform.localPosition = new Vector2(label.cachedTransform.localPosition.x - this.label.width, 0);
			// The width runs from the negated x of the start icon, minus the shifted x of the end
			// icon, plus the end icon's own width.
			this.bg.width      = Mathf.RoundToInt( -startIcon.cachedTransform.localPosition.x - this.endIcon.transform.localPosition.x + endIcon.width );
		}
    }
}
