/*
 * Shows the pet icon named by a non-negative id from the pet-icon event and hides the object for a
 * negative id. It subscribes in Awake and then starts hidden in Start.
 */
using UnityEngine;

public class PguiPetIcon : MonoBehaviour {

	public UISprite uiSprite;
	public string[] icons;
	public XNSprite xnsprite;
	GameObject cacheGameObject;

	public void Awake() {
		cacheGameObject = gameObject;
		xnsprite.enabled = true;
		GameEventCanter.GetInstance().Event_MGame_GUI_ChangePetIcon += ChangePetIcon;
	}

	// Use this for initialization
	void Start () {
		cacheGameObject.SetActive(false);
	}

	void OnDestroy() {
		GameEventCanter.GetInstance().Event_MGame_GUI_ChangePetIcon -= ChangePetIcon;
	}

	void ChangePetIcon(int id) {
		if(id >= 0) {
			cacheGameObject.SetActive(true);
			// The id indexes icons directly, so it must be below icons.Length.
			uiSprite.spriteName = icons[id];
			uiSprite.MakePixelPerfect();
		} else {
			cacheGameObject.SetActive(false);
		}
	}
}
