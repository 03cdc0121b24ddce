/*
 * A temporary relay button. The show event activates the button and its tips, schedules Hide after
 * guiRelayButtonShowTime, starts a repeating shake and drains barSprite over the same time.
 * Clicking cancels the pending hide, fires the relay event and hides both objects. TweenCall plays
 * the return swing of each shake.
 */
using UnityEngine;
using System.Collections;

public class PguiRelayButton : MonoBehaviour {
	public AnimationCurve firstCurve, secondCurve;
	public Transform tipsTransform;
	public UISprite barSprite;
	public float firstTime, secondTime, gap;
	public Vector3 range;
	GameObject myGameOjbect;
	TweenRotation tRotation;
	TweenScale tScale;

	bool forward;

	float timer;

	void Awake() {
		myGameOjbect = gameObject;
		tRotation = GetComponent<TweenRotation>();
		tScale = GetComponent<TweenScale>();
		GameEventCanter.GetInstance().Event_MGame_GUI_ShowRelayButton += Show;
		myGameOjbect.SetActive(false);

		// The tips are moved under the button's parent, so deactivating the button does not also
		// deactivate them; they are toggled on their own.
		tipsTransform.parent = transform.parent;
		tipsTransform.gameObject.SetActive(false);
	}

	void OnDestroy() {
		GameEventCanter.GetInstance().Event_MGame_GUI_ShowRelayButton -= Show;
	}
	
	void Show() {
		myGameOjbect.SetActive(true);
		tipsTransform.gameObject.SetActive(true);
		// The same duration drives both the Invoke and Coro_TimeUpdate, so the bar empties at
		// about the moment Hide fires.
		timer = MGameMain.GetInstance().guiRelayButtonShowTime;
		Invoke("Hide", timer);
		StartCoroutine(Coro_Shake());
		StartCoroutine(Coro_TimeUpdate());
	}

	void Hide() {
		tipsTransform.gameObject.SetActive(false);
		myGameOjbect.SetActive(false);
	}

	public void Click() {
		// Clicks are ignored while the game is paused at timeScale 0.
		if(Time.timeScale == 0) {
			return;
		}
		CancelInvoke("Hide");
		GameEventCanter.GetInstance().TriggerEvent_MGame_Relay();
		tipsTransform.gameObject.SetActive(false);
		myGameOjbect.SetActive(false);
	}

	IEnumerator Coro_Shake() {
		while(true) {
			// Each cycle restarts the scale tween and arms forward so the next TweenCall plays the
			// return rotation. The loop ends only when deactivation stops the object's coroutines.
			tScale.ResetToBeginning();
			tScale.PlayForward();
			forward = true;
			yield return new WaitForSeconds(gap + firstTime + secondTime);
		}
	}
	
	IEnumerator Coro_TimeUpdate() {
		while(timer > 0) {
			timer -= Time.deltaTime;
			// The fill is the time left over the full time; for example, 1.5 of 3 seconds gives
			// 0.5.
			barSprite.fillAmount = timer / MGameMain.GetInstance().guiRelayButtonShowTime;
			yield return 0;
		}
	}

	/// <summary>
	/// Rotates from range back to zero on secondCurve over secondTime. The forward flag limits this
	/// to once per shake cycle.
	/// </summary>
	public void TweenCall() {
		if(forward == true) {
			forward = false;
			tRotation.from = range;
			tRotation.to = Vector3.zero;
			tRotation.animationCurve = secondCurve;
			tRotation.duration = secondTime;
			tRotation.ResetToBeginning();
			tRotation.PlayForward();
		}
	}
}
