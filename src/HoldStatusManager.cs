/*
 * Builds a description string for every configured box and adds one chosen box's effects to a
 * GameData. Each box holds entries made of an integer effect ID and a numeric value. Both methods
 * switch on the same IDs, 0 through 8, so a new effect must be added to both of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HoldStatusManager : MonoBehaviour
{
	/// <summary>
	/// A box's position in this list is the boxID that ActivateUnknownBox takes.
	/// </summary>
	public List<UnknownBox> unknownBoxs;

	public string[] GetUnknownBoxsInfo()
	{
		// Elements start out null; a box with no entries stays null in the result.
		string[] array = new string[this.unknownBoxs.Count];
		for (int i = 0; i < this.unknownBoxs.Count; i++)
		{
			List<UnknownBoxSingleHoldStatus> holdstatuss = this.unknownBoxs[i].holdstatuss;
			for (int j = 0; j < holdstatuss.Count; j++)
			{
				switch (holdstatuss[j].holdStatusID)
				{
				case 0:
					// Values are fractions shown as percentages, for example 0.125 becomes
					// "12.5%".
					array[i] = array[i] + "体力消耗减低" + (holdstatuss[j].holdStatusVaule * 100f).ToString("0.##") + "%";
					break;
				case 1:
					array[i] = array[i] + "移动速度增加" + (holdstatuss[j].holdStatusVaule * 100f).ToString("0.##") + "%";
					break;
				case 2:
					array[i] += "增加磁力";
					break;
				case 3:
					// The cast truncates the value, so 2.9 gives 2.
					array[i] = array[i] + "掉坑拯救" + (int)holdstatuss[j].holdStatusVaule + "次";
					break;
				case 4:
					array[i] += "转换硬币进化为转换金币";
					break;
				case 5:
					array[i] += "强化星星魔法";
					break;
				case 6:
					array[i] = array[i] + "生命恢复提高" + (holdstatuss[j].holdStatusVaule * 100f).ToString("0.##") + "%";
					break;
				case 7:
					array[i] += "开场冲刺";
					break;
				case 8:
					array[i] += "体力提升" + (int)holdstatuss[j].holdStatusVaule;
					break;
				}
				// Entries are separated by commas, with no comma after the last one.
				if (j < holdstatuss.Count - 1)
				{
					array[i] += ",";
				}
			}
		}
		return array;
	}

	/// <summary>
	/// Effects add up, so activating the same box twice doubles its numeric bonuses. A boxID at or
	/// past the list size does nothing.
	/// </summary>
	public void ActivateUnknownBox(GameData gameData, int boxID)
	{
		if (boxID < this.unknownBoxs.Count)
		{
			List<UnknownBoxSingleHoldStatus> holdstatuss = this.unknownBoxs[boxID].holdstatuss;
			for (int i = 0; i < holdstatuss.Count; i++)
			{
				switch (holdstatuss[i].holdStatusID)
				{
				case 0:
					gameData.hpConsumeDecrease += holdstatuss[i].holdStatusVaule;
					break;
				case 1:
					gameData.moveSpeedIncrease += holdstatuss[i].holdStatusVaule;
					break;
				case 2:
					gameData.magnetic += holdstatuss[i].holdStatusVaule;
					break;
				case 3:
					gameData.dropSave += (int)holdstatuss[i].holdStatusVaule;
					break;
				case 4:
					// Flag effects are only ever set to true here.
					gameData.changGlodCoin = true;
					break;
				case 5:
					gameData.changRedStar = true;
					break;
				case 6:
					gameData.hpRestorationIncrease += holdstatuss[i].holdStatusVaule;
					break;
				case 7:
					gameData.startDash = true;
					break;
				case 8:
					gameData.hpMaxIncrease += (int)holdstatuss[i].holdStatusVaule;
					break;
				}
			}
		}
	}
}
