/*
 * Moves a boss bat with the base obstacle motion until it has covered willStayDistance
 * horizontally, holds it in place for stayTime, then slides it right by backDistance over
 * backTime, and finally hands movement back to the base class. Move picks the phase from the
 * stayed, staying and backTweening flags, and ResetObject clears them so a reused instance repeats
 * the sequence.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class ObstacleBossBat : ObstacleBoss {
	private float willStayDistance = 100;
	private float stayTime = 1.0f;
	private float backDistance = 30;
	private float backTime = 1.0f;
	public AnimationCurve backCurve = new AnimationCurve(
		new Keyframe(0, 0),
		new Keyframe(0.5f, 1),
		new Keyframe(1, 0)
	);

	private bool stayed;
	private bool staying;
	private bool backTweening;

	private float backTimer;
	
	private float flyDis;
	private float stayTimer;
	private Vector2 rawStayPosition;

	public override Dictionary<string, object> AnalyzeParameter(JSONNode paramNode) {
		if (string.IsNullOrEmpty(paramNode.ToString())) {
			return null;
		}
		else {
			Dictionary<string, object> values = new Dictionary<string, object>();
			// Distances are boxed as int and times as float, so InitParameter must unbox each one
			// with that same type or the cast throws.
			values.Add("willStayDistance", paramNode["willStayDistance"].AsInt);
			values.Add("stayTime", paramNode["stayTime"].AsFloat);
			values.Add("backDistance", paramNode["backDistance"].AsInt);
			values.Add("backTime", paramNode["backTime"].AsFloat);
			return values;
		}
	}
	
	public override void InitParameter(Dictionary<string, object> param) {
		willStayDistance = (int)param["willStayDistance"];
		stayTime = (float)param["stayTime"];
		backTime = (float)param["backTime"];
		backDistance = (int)param["backDistance"];
	}
	
	public override void Move(float worldMovedDis) {
		if (staying) {
			stayTimer += Time.deltaTime;
			if (stayTimer >= stayTime) {
				staying = false;
				backTweening = true;
				// Capturing the position here makes the slide start where the bat stopped; with
				// backDistance 30 and backTime 1, at 0.5 s x sits 15 past this point.
				rawStayPosition = Transform.localPosition;
			}
		}
		else if (backTweening) {
			backTimer += Time.deltaTime;
			float ratio = Mathf.Clamp01(backTimer / backTime);
			Transform.localPosition = new Vector2(rawStayPosition.x + ratio * backDistance, rawStayPosition.y);
			if (ratio >= 1) {
				backTweening = false;
			}
			else {
				frameVelocity = Vector2.zero;
			}
		}
		else if (!stayed) {
			frameVelocity = Vector2.zero;
			float rawX = Transform.localPosition.x;
			base.Move(worldMovedDis);
			rawX = Mathf.Abs(Transform.localPosition.x - rawX);
			flyDis += rawX;
			if (flyDis >= willStayDistance) {
				staying = true;
				stayed = true;
			}
		}
		else {
			base.Move(worldMovedDis);
		}
	}
	
	public override void ResetObject() {
		base.ResetObject();
		stayed = false;
		staying = false;
		flyDis = 0;
		stayTimer = 0;
		backTweening = false;
		backTimer = 0;
	}
}
