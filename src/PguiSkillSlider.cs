/*
 * A skill slider. Init parents and places it, clears its fill and measures a negative y down from
 * the scaled top of the game area. It then shows a chosen icon and a clamped fill.
 */
using UnityEngine;

public class PguiSkillSlider : MonoBehaviour {
	
	public UISprite root;
	public UISprite bar;
	public UISprite icon;
	public string[] icons;
	GameObject cachedGameObject;

	void Awake() {
		cachedGameObject = gameObject;
	}

	public void SetIcon(int index) {
		// The index must lie within icons.
		icon.spriteName = icons[index];
		icon.MakePixelPerfect();
	}

	public void SetVaule(float a) {
		bar.fillAmount = Mathf.Clamp01(a);
	}

	public void Init(Vector2 position, Transform parent) {
		Transform tf = transform;
		tf.parent = parent;

		// Example: gameHeight 640, gameScale 1 and y -50 give 590; a y of 0 or more is used as is.
		float y = position.y < 0.0f ? MGameMain.GetInstance().gameHeight  * MGameMain.GetInstance().gameScale + position.y : position.y;
		tf.localPosition = new Vector3(position.x, y);
		tf.localScale = Vector2.one;

		SetVaule(0);
	}

	public void SetVisble(bool visble) {
		if(cachedGameObject != null) {
			cachedGameObject.SetActive(visble);
		}
	}
}
