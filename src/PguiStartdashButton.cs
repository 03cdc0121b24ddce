/*
 * The start-dash button, shown by its event for guiStartDashButtonShowTime seconds while a shake
 * loop plays. Each shake cycle rotates from zero to range on firstCurve and restarts the scale
 * tween, and TweenCall swings the button back. An unpaused click cancels the pending hide and
 * hides the button at once.
 */
using UnityEngine;
using System.Collections;

public class PguiStartdashButton : MonoBehaviour {
	public AnimationCurve firstCurve, secondCurve;
	public float firstTime, secondTime, gap;
	public Vector3 range;
	GameObject myGameOjbect;
	TweenRotation tRotation;
	TweenScale tScale;

	bool forward;

	void Awake() {
		myGameOjbect = gameObject;
		tRotation = GetComponent<TweenRotation>();
		tScale = GetComponent<TweenScale>();
		GameEventCanter.GetInstance().Event_MGame_GUI_ShowStartDashButton += Show;
		myGameOjbect.SetActive(false);
	}
	
	void OnDestroy() {
		GameEventCanter.GetInstance().Event_MGame_GUI_ShowStartDashButton -= Show;
	}

	void Show() {
		myGameOjbect.SetActive(true);
		Invoke("Hide", MGameMain.GetInstance().guiStartDashButtonShowTime);
		StartCoroutine(Coro_Shake());
	}
	
	void Hide() {
		myGameOjbect.SetActive(false);
	}
	
	public void Click() {
		if(Time.timeScale == 0) {
			return;
		}
		CancelInvoke("Hide");
		myGameOjbect.SetActive(false);
	}

	IEnumerator Coro_Shake() {

		while(true) {

			tRotation.from = Vector3.zero;
			tRotation.to = range;
			tRotation.animationCurve = firstCurve;
			tRotation.duration = firstTime;
			tRotation.ResetToBeginning();
			tRotation.PlayForward();
			tScale.ResetToBeginning();
			tScale.PlayForward();
			forward = true;
			// The period is the sum of the three; for example, gap 1, firstTime 0.2 and secondTime
			// 0.3 give 1.5 seconds. The loop ends only when deactivation stops the coroutine.
			yield return new WaitForSeconds(gap + firstTime + secondTime);
		}
	}

	/// <summary>
	/// Swings from range back to zero on secondCurve over secondTime. The forward flag allows this
	/// once per cycle.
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
