/*
 * Inspector asset listing each game mode's stages as strings under labelled headers; the last two
 * arrays hold stage prefabs instead.
 */
using UnityEngine;

public class StageABInfo : ScriptableObject
{
	[Header("[无尽]")]
	public string[] normalModeStages;

	[Header("[闯关]")]
	public string[] missionModeStages;

	[Header("[天空奖励]")]
	public string[] skyBonusStages;

	[Header("[Boss奖励]")]
	public string[] bossBonusStages;

	[Header("[教程]")]
	public string tutorialStage;

	[Header("[暂不使用]")]
	public StageDataPrefab[] coinModeStages;
	public StageDataPrefab[] diamondModeStages;
}
