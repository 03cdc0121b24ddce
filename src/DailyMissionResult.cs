/*
 * Fills one daily-mission result row with the mission text, plus a background frame and a clear
 * marker that both follow the result flag.
 */
using System;
using UnityEngine;
public class DailyMissionResult : UnityEngine.MonoBehaviour
{
	[SerializeField]
	private XNSprite spriteDailyMissionBG;
	[SerializeField]
	private UILabel labelDailyMissionInfo;
	[SerializeField]
	private UnityEngine.GameObject objDailyMissionClear;
	public void Init(string _dailyMissionInfo, bool result)
	{
		Debug.Log("________result = " + result);
		this.spriteDailyMissionBG.Action = 43;
		// A cleared mission picks frame 1, otherwise frame 0.
		this.spriteDailyMissionBG.SequenceFrame = ((!result) ? 0 : 1);
		this.labelDailyMissionInfo.text = _dailyMissionInfo;
		this.objDailyMissionClear.SetActive(result);
	}
}
