/*
 * Places the slide button at game init, forwards its press and release to GameInput, and answers
 * the shared control-button events. It uses the left x when the jump-right flag is set and the
 * right x otherwise, the reverse of the jump button.
 */
using UnityEngine;

public class PguiSlideButton : MonoBehaviour {
	
	public float left, right;
	GameObject cacheGameObject;
	public UISprite imageSprite;
	
	void Awake() {
		cacheGameObject = gameObject;
		GameEventCanter.GetInstance().Event_MGame_Init += Init;
		GameEventCanter.GetInstance().Event_Mgame_GUI_ControlButtonActive += Active;
		GameEventCanter.GetInstance().Event_Mgame_GUI_ControlButtonVisble += Visble;
	}

	void OnDestroy() {
		GameEventCanter.GetInstance().Event_Mgame_GUI_ControlButtonActive -= Active;
		GameEventCanter.GetInstance().Event_Mgame_GUI_ControlButtonVisble -= Visble;
	}

	/// <summary>
	/// Runs once, because it unsubscribes itself first. The x choice is the mirror of the jump
	/// button's, so the two buttons take opposite sides.
	/// </summary>
	void Init() {
		GameEventCanter.GetInstance().Event_MGame_Init -= Init;
		
		if(GameData.GetInstance().Joy_JumpRight == true) {
			transform.localPosition = new Vector3(left, transform.localPosition.y);
		} else {
			transform.localPosition = new Vector3(right, transform.localPosition.y);	
		}
	}

	public void Click() {
		GameInput.GetInstance().SlideButtonDown();
	}
	
	public void Release() {
		GameInput.GetInstance().SlideButtonUp();
	}

	/// <summary>
	/// Acts only for the Slide or All keys.
	/// </summary>
	public void Active(bool visble, ControlButton key) {
		if(key == ControlButton.Slide || key == ControlButton.All) {
			cacheGameObject.SetActive(visble);
		}
	}

	/// <summary>
	/// Hides the image only; the object stays active.
	/// </summary>
	public void Visble(bool visble) {
		imageSprite.enabled = visble;
	}
}
