/*
 * Base class for the unique-skill button. Awake subscribes to the visibility, state and cooldown
 * events and starts hidden. Click fires the unique-skill event, and subclasses draw the cooldown
 * and full state. By default, showing tweens the scale from zero to half over 0.3 seconds, and
 * hiding shrinks it to zero and then deactivates.
 */
using UnityEngine;

public abstract class PguiSkillButton : MonoBehaviour {
	
	[HideInInspector] public GameObject cacheGameObject;
	[HideInInspector] public Transform cacheTransform;
	
	void Awake() {
		cacheGameObject = gameObject;
		cacheTransform = transform;
		GameEventCanter.GetInstance().Event_MGame_GUI_SkillButtonVisble += Visble;
		GameEventCanter.GetInstance().Event_MGame_GUI_SkillButtonStateChange += ChangeState;
		GameEventCanter.GetInstance().Event_MGame_GUI_SkillButtonVauleChange += SetCoolTimerVaule;
		// Starts hidden. With the default Visble, this tweens the scale to zero and deactivates
		// the object when the tween ends.
		Visble(false);
	}

	void OnDestroy() {
		GameEventCanter.GetInstance().Event_MGame_GUI_SkillButtonVisble -= Visble;
		GameEventCanter.GetInstance().Event_MGame_GUI_SkillButtonStateChange -= ChangeState;
		GameEventCanter.GetInstance().Event_MGame_GUI_SkillButtonVauleChange -= SetCoolTimerVaule;
	}

	public virtual void Click() {
		GameEventCanter.GetInstance().TriggerEvent_MGame_UseDoraUniqueSkill();
	}

	protected virtual void Visble(bool show) {
		if(show == true) {
			cacheGameObject.SetActive(true);
			cacheTransform.localScale = Vector3.zero;
			Holoville.HOTween.HOTween.To(cacheTransform, 0.3f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(0.5f, 0.5f, 0.5f)));
		} else {
			// Deactivation waits until the shrink finishes, so the shrink can be seen.
			Holoville.HOTween.HOTween.To(cacheTransform, 0.3f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(0, 0, 0)).OnComplete(() => {
				cacheGameObject.SetActive(false);
			}));
		}
	}

	/// <summary>
	/// The controller key keyl presses the skill button; other keys are ignored.
	/// </summary>
	protected void OnTORLANIXCtrlButtonClick(string key) {
		switch (key) {
		case "keyl":
			Click();
			break;
		}
	}

	protected abstract void SetCoolTimerVaule(float nowTime, float maxTime);
	protected abstract void ChangeState(bool full);
}
