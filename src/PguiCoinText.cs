/*
 * Shows the coin count. The change event only stores the new value, and LateUpdate rewrites the
 * label at most once per frame and only when the value differs.
 */
using UnityEngine;

public class PguiCoinText : MonoBehaviour {
    public UILabel uilabel;
    public Transform cachedTransform;
    private float iconGap;
    private int iconY;
    private int iconZ;

    private float nowScore;
    /// <summary>
    /// Starting at -1 while nowScore starts at 0 makes the first LateUpdate write "0" into the
    /// label.
    /// </summary>
    private float lastFrameScore = -1;
    void Awake()
    {
        this.cachedTransform = transform;
        GameData.GetInstance().Event_Coin_Change += this.On_Coin_Change;
    }

	void LateUpdate()
	{
		if (this.lastFrameScore != this.nowScore)
		{
			this.lastFrameScore = this.nowScore;
			// "#,##0" groups thousands, so 12345 shows as "12,345".
			this.uilabel.text   = this.lastFrameScore.ToString("#,##0");
		}
	}
	
    void OnDestroy()
    {
        uilabel = null;
        GameData.GetInstance().Event_Coin_Change -= this.On_Coin_Change;
    }
    private void On_Coin_Change(float score)
    {
        nowScore = score;
    }


}
