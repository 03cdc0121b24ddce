/*
 * A countdown board offering relay and dead-dash buttons. Show lays out the offered buttons and
 * starts a showTimer countdown. Update drains both fill bars using real time, and at zero it hides
 * the relay button and asks the game flow for the relive board. Clicking either button fires its
 * game event and hides the board.
 */
using UnityEngine;

public class PguiRelayBoard : MonoBehaviour {
	public float showTimer = 5.0f;
	private float overTimer;
	public UISprite relayButton;
	public UISprite relayBar;
	public UISprite deadDashButton;
	public UISprite deadDashBar;	
	private float lastRealTimer;

	[HideInInspector] public GameObject cacheGameObject;
	[HideInInspector] public Transform cacheTransform;

	void Awake() {
		cacheGameObject = gameObject;
		cacheTransform = transform;
	}
	
	void OnEnable() {
		// Resets the real-time reference so that time spent disabled is not subtracted on the
		// first Update.
		lastRealTimer = Time.realtimeSinceStartup;
	}

	// Update is called once per frame
	void Update () {

		// realtimeSinceStartup ignores Time.timeScale, so the countdown keeps running while the
		// game is paused.
		float time = Time.realtimeSinceStartup;
		float dtime = time - lastRealTimer;
		lastRealTimer = time;

		if(overTimer > 0) {
			overTimer -= dtime;

			if(overTimer <= 0) {
				relayButton.cachedGameObject.SetActive(false);
				MGameMain.GetInstance().gameFlow.ShowReliveBoard();
			}

			// This is the fraction of time left; for example, 2.5 of 5 seconds gives a fill of
			// 0.5.
			float a = overTimer / showTimer;
			relayBar.fillAmount = a;
			deadDashBar.fillAmount = a;
		}
	}

	public void OnRelayClick() {
		GameEventCanter.GetInstance().TriggerEvent_MGame_Relay();
		cacheGameObject.SetActive(false);
	}
	
	public void OnDeadDashClick() {
		GameEventCanter.GetInstance().TriggerEvent_MGame_DeadDash();
		cacheGameObject.SetActive(false);
	}
	
	public void Show(bool relay, bool deadDash) {
		
		// When both buttons are offered they sit at x -150 and x 150. A single button is centred
		// at 0.
		if(relay == true) {
			relayButton.cachedGameObject.SetActive(true);
			if(deadDash == true) {
				relayButton.cachedTransform.localPosition = new Vector2(-150, 0);
			} else {
				relayButton.cachedTransform.localPosition = new Vector2(0, 0);
			}
		} else {
			relayButton.cachedGameObject.SetActive(false);
		}

		if(deadDash == true) {
			deadDashButton.cachedGameObject.SetActive(true);
			if(relay == true) {
				deadDashButton.cachedTransform.localPosition = new Vector2(150, 0);
			} else {
				deadDashButton.cachedTransform.localPosition = new Vector2(0, 0);
			}
		} else {
			deadDashButton.cachedGameObject.SetActive(false);
		}

		overTimer = showTimer;

		cacheGameObject.SetActive(true);
		// Resets the reference after activation so the first Update measures its delta from now.
		lastRealTimer = Time.realtimeSinceStartup;
	}
}
