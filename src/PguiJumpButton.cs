/*
 * Places the jump button at game init and forwards its press and release to GameInput. Init puts
 * it on the right x when the saved handedness flag is set and on the left x otherwise. The shared
 * control-button events can deactivate the whole object or only blank its image. Init is
 * subscribed in Awake, so it only positions the button if Awake has run before the init event
 * fires.
 */
using UnityEngine;

public class PguiJumpButton : MonoBehaviour {
	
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
	/// Init unsubscribes itself first, so it runs once and later init events leave the position
	/// alone. Only x changes, and y is kept.
	/// </summary>
	void Init() {
		GameEventCanter.GetInstance().Event_MGame_Init -= Init;

		if(GameData.GetInstance().Joy_JumpRight == true) {
			transform.localPosition = new Vector3(right, transform.localPosition.y);
		} else {
			transform.localPosition = new Vector3(left, transform.localPosition.y);	
		}
	}

	public void Click() {
		GameInput.GetInstance().JumpButtonDown();
	}

	public void Release() {
		GameInput.GetInstance().JumpButtonUp();
	}

	/// <summary>
	/// Acts only when the event targets Jump or All. Other keys, such as Slide, are ignored.
	/// </summary>
	public void Active(bool visble, ControlButton key) {
		if(key == ControlButton.Jump || key == ControlButton.All) {
			cacheGameObject.SetActive(visble);
		}
	}

	/// <summary>
	/// Only the sprite is toggled, so the object stays active, unlike Active.
	/// </summary>
	public void Visble(bool visble) {
		imageSprite.enabled = visble;
	}
}
