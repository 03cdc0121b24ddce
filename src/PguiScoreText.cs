/*
 * Records each GameData score change, and in LateUpdate redraws only when the value has changed. A
 * redraw sets the label text, moves the end icon to just past the label and widens the background
 * to cover the icon.
 */
using UnityEngine;

public class PguiScoreText : MonoBehaviour {
	
	public UILabel label;
	public UISprite bg, endIcon;
	
	public int bgWidthD_Value = 30;
	public int endIconPostionD_Value = 60;
	
	private float nowScore;
	/// <summary>
	/// Starts at -1, which differs from the 0 set in Start, so the first LateUpdate draws it.
	/// </summary>
	private float lastFrameScore = -1;
	
	void Start() {
		On_Score_Change(0);
		GameData.GetInstance ().Event_Score_Change += On_Score_Change;
	}
	
	void LateUpdate() {
		
		if(nowScore != lastFrameScore) {
			lastFrameScore = nowScore;
			// Uses group separators and no decimals; for example, 12345.6 shows as 12,346 in a
			// culture that uses commas.
			label.text = lastFrameScore.ToString("#,##0");
			endIcon.transform.localPosition = new Vector2(label.cachedTransform.localPosition.x + label.width, 0);
			// Worked example: a bg at x -20 with the icon at 100 and icon width 30 gives 40 + 100
			// + 30 = 170.
			bg.width = Mathf.RoundToInt((bg.cachedTransform.localPosition.x * -2) + endIcon.transform.localPosition.x + endIcon.width);
		}
	}
	
	void OnDestroy() {
		GameData.GetInstance ().Event_Score_Change -= On_Score_Change;
	}
	
	void On_Score_Change(float score) {
		nowScore = score;
	}
}
