/*
 * Boss obstacle that stays where it is and deletes itself after duration seconds, counting only
 * frames on which the world moved.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class ObstacleBossThorns : ObstacleBoss {
	private float thornsDuration;
	
	private float thornTimer;
	
	public override Dictionary<string, object> AnalyzeParameter(JSONNode paramNode) {
		if (string.IsNullOrEmpty(paramNode.ToString()))
		{
			return null;
		}
		else
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			values.Add("duration", paramNode["duration"].AsFloat);
			return values;
		}
	}
	
	public override void InitParameter(Dictionary<string, object> param) {
		thornsDuration = (float)param["duration"];
	}
	
	public override void Move(float worldMovedDis) {
		// base.Move is not called, so the thorns never shift; the timer pauses whenever
		// worldMovedDis is zero.
		if (worldMovedDis != 0) {
			thornTimer += Time.deltaTime;
			if (thornTimer >= thornsDuration) {
				ObjectFactory.DeteleObject(this);
			}
		}
	}
	
	public override void ResetObject() {
		base.ResetObject();
		thornTimer = 0;
	}
}
