/*
 * Two task tips whose text is stored by SetTaskLabel and applied in LateUpdate. Each changed label
 * resizes its background to the label width minus twice the label's x offset.
 */
using UnityEngine;

public class PguiTaskTips : MonoBehaviour {

	public UISprite task1Bg;
	public UILabel task1Label;
	
	public UISprite task2Bg;
	public UILabel task2Label;

	[HideInInspector] public Transform cachedTransform;

	string task1Text;
	string task2Text;

	void Awake() {
		cachedTransform = transform;
	}

	void LateUpdate() {
		
		if(task1Text != task1Label.text) {
			task1Label.text = task1Text;
			// Example: a label width of 200 at x -15 gives 200 + 30 = 230.
			task1Bg.width = task1Label.width - (int)(task1Label.cachedTransform.localPosition.x * 2);
		}
		
		if(task2Text != task2Label.text) {
			task2Label.text = task2Text;
			task2Bg.width = task2Label.width - (int)(task2Label.cachedTransform.localPosition.x * 2);
		}
	}

	/// <summary>
	/// Index 0 or 1 selects a task; any other index is ignored.
	/// </summary>
	public void SetTaskLabel(int index, string text) {
		if(index == 0) {
			task1Text = text;
		} else if(index == 1) {
			task2Text = text;
		}
	}
}
