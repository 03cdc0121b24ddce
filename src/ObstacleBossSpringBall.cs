/*
 * Bounces a boss ball along the ground, with its height driven by how far it has moved
 * horizontally rather than by time. SetPosition derives a constant acceleration from the start
 * height, and Move integrates speed and height per unit of travel. Each landing reflects the speed
 * with decay, starts a squash-and-stretch lasting twice crimpNeedTime, and plays an optional
 * effect and a sound.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class ObstacleBossSpringBall : ObstacleBoss {
	public Effect landedEffect;
	
	private float cycle = 200;
	private float decay = 0.8f;
	private float crimpNeedTime = 0.5f;
	
	private float accele;
	private float nowSpeed;
	private float crimpRatio = 1;
	private float crimpTimer;
	private bool crimping;
	private bool crimpTwoing;
	private AnimationCurve crimpCurve = new AnimationCurve(
		new Keyframe(0, 1),
		new Keyframe(0.25f, 0.5f),
		new Keyframe(0.5f, 1),
		new Keyframe(0.75f, 1.5f),
		new Keyframe(1, 1)
	);
	
	public override Dictionary<string, object> AnalyzeParameter(JSONNode paramNode) {
		if (string.IsNullOrEmpty(paramNode.ToString())) {
			return null;
		}
		else {
			Dictionary<string, object> values = new Dictionary<string, object>();
			values.Add("cycle", paramNode["cycle"].AsInt);
			values.Add("decay", paramNode["decay"].AsFloat);
			values.Add("crimpTime", paramNode["crimpTime"].AsFloat);
			return values;
		}
	}
	
	public override void InitParameter(Dictionary<string, object> param) {
		cycle = (int)param["cycle"];
		decay = (float)param["decay"];
		crimpNeedTime = (float)param["crimpTime"];
	}
	
	public override void Move(float worldMovedDis) {
		if (crimping) {
			crimpTimer += Time.deltaTime;
			// The timer spans twice crimpNeedTime. The first half, squashing down to 0.5, runs
			// here with horizontal movement paused; the second half, stretching to 1.5, runs while
			// the ball moves.
			float ratio = Mathf.Clamp01(crimpTimer / (crimpNeedTime * 2));
			crimpRatio = crimpCurve.Evaluate(ratio);
			if (ratio >= 0.5f) {
				crimping = false;
				crimpTwoing = true;
			}
		}
		else {
			if (crimpTwoing) {
				crimpTimer += Time.deltaTime;
				float ratio = Mathf.Clamp01(crimpTimer / (crimpNeedTime * 2));
				crimpRatio = crimpCurve.Evaluate(ratio);
				if (ratio >= 1.0f) {
					crimpTwoing = false;
				}
			}
			float rawX = Transform.localPosition.x;
			base.Move(worldMovedDis);
			Vector2 current = Transform.localPosition;
			rawX -= current.x;
			nowSpeed += accele * rawX;
			float newY = current.y + nowSpeed * rawX;
			MGameMain mgMain = MGameMain.GetInstance();
			if (newY < mgMain.roleBebinPosition.y && nowSpeed < 0) {
				nowSpeed = Mathf.Abs(nowSpeed) * decay;
				if (crimpNeedTime > 0) {
					crimping = true;
					crimpTimer = 0;
				}
				if (landedEffect) {
					Effect eff = ObjectFactory.CreateObject(landedEffect, mgMain.effectLayer) as Effect;
					eff.CacheTranform.localPosition = CacheTranform.localPosition;
					if (eff is IBossEffect) {
						(eff as IBossEffect).StartEffect(false, 1.0f);
					}
					else {
						eff.StartEffect();
					}
				}
				AudioManager.Instance().Play(AudioIDManager.Single.boss2SpringBallAudio);
			}
			Transform.localPosition = new Vector2(current.x, newY);
		}
		if (Transform.localScale.y != crimpRatio)
		{
			// Width is 2 minus height, so a 0.5 squash gives a scale of 1.5 by 0.5.
			Transform.localScale = new Vector3(2 - crimpRatio, crimpRatio, 1);
		}
	}
	
	public override void SetPosition(Vector3 pos) {
		base.SetPosition(pos);
		MGameMain mgMain = MGameMain.GetInstance();
		float im = mgMain.roleBebinPosition.y - pos.y;
		// Chosen so the ball falls from pos.y to the ground in cycle units of travel: starting at
		// y 400 with the ground at 100 and cycle 200 gives -600 / 40000 = -0.015.
		accele = im * 2 / (cycle * cycle);
		nowSpeed = 0;
		crimping = false;
		crimpRatio = 1;
	}
}
