/*
 * Runs a test launcher: it loads hero, pet, skill, mission and power-flag configs, lets the user
 * pick a game setup through immediate-mode GUI controls, and starts a fight from those picks.
 * Awake builds parallel name and ID arrays plus per-level stat tables keyed by role or pet ID,
 * then restores the last picks from testsave.json under the persistent data path. OnGUI redraws
 * the controls every frame and writes each chosen index back into its field. The start button
 * calls SaveSelect to store the picks, then passes the JSON from GetGameJson, which embeds
 * GetCarnivalJson, to GameManager.startGame. Every pick is an index into arrays that Awake fills,
 * and Unity calls Awake before OnGUI.
 */
using LitJson;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Nearly all state is private and shared between Awake (which fills it), OnGUI (which edits it),
/// SaveSelect (which writes it to disk) and GetGameJson (which reads it).
/// </summary>
public class NewMainTest : MonoBehaviour
{

	/// <summary>
	/// Index into gameModeNames, and it defaults to 1. The value 3 switches OnGUI, GetGameJson and
	/// GetCarnivalJson to the multi-row path that uses the roleSelects, roleLevels, petSelects and
	/// petLevels lists.
	/// </summary>
	private int fight_mode = 1;
	/// <summary>
	/// Popup labels for the revive choice. The chosen index is stored in freeRevive and written
	/// unchanged as the free-relive flag.
	/// </summary>
	private string[] freeReviveType = new string[]
	{
		"付费复活",
		"免费复活",
		"立即复活"
	};
	private bool useShield;
	private bool useSpurt;
	private bool useAddtime;
	private bool useGoldFold;
	private string[] gameModeNames = new string[]
	{
		"闯关模式",
		"无尽模式",
		"任意门副本",
		"竞技模式"
	};
	/// <summary>
	/// Ten level labels. A popup index here is a 0-based level that is later used to index the
	/// per-level arrays read from hero_skill.json.
	/// </summary>
	private string[] levelNames = new string[]
	{
		"Lv1",
		"Lv2",
		"Lv3",
		"Lv4",
		"Lv5",
		"Lv6",
		"Lv7",
		"Lv8",
		"Lv9",
		"Lv10"
	};
	/// <summary>
	/// Five pet level labels. The chosen index selects a row of the per-level values in
	/// petSkillValues.
	/// </summary>
	private string[] petLevelNames = new string[]
	{
		"Lv1",
		"Lv2",
		"Lv3",
		"Lv4",
		"Lv5"
	};
	/// <summary>
	/// Labels for the row-count popup. Index i means i + 1 rows, so a count from 1 to 4 can be
	/// picked.
	/// </summary>
	private string[] roleCountNames = new string[]
	{
		"1",
		"2",
		"3",
		"4"
	};
	private bool soundOn;
	/// <summary>
	/// Total time for the mode equal to GameData.GAME_MODE_DOKODEMO_DOOR. GetGameJson sends 0 in
	/// its place for any other mode.
	/// </summary>
	private int dokoTime = 30;
	private int freeRevive;
	private int mapIndex;
	/// <summary>
	/// Number of rows used in fight_mode 3. Awake and OnGUI keep the four lists below at this
	/// length, and SaveSelect iterates up to it.
	/// </summary>
	private int useRoleMax;
	private int roleSelected;
	private int roleLevel;
	private int petSelected;
	private int petLevel;
	/// <summary>
	/// Number of entries in mission_config.json's missions array. It only sizes the mission popup.
	/// </summary>
	private int missionCount;
	private string[] missionNames;
	/// <summary>
	/// Parallel per-row lists for fight_mode 3. Entry i of each list describes row i: a role index,
	/// a level index, a pet index and a pet level index.
	/// </summary>
	private List<int> roleSelects;
	private List<int> roleLevels;
	private List<int> petSelects;
	private List<int> petLevels;
	/// <summary>
	/// Display names that pair by position with shopItemIds. GetGameJson refers to positions 0 to 5
	/// directly, so changing the order changes which toggle drives which fight setting.
	/// </summary>
	private string[] shopItemNames = new string[]
	{
		"超级护盾",
		"冲刺披风",
		"时间漏斗",
		"超级冲刺披风",
		"邪恶探测器",
		"积分雷达"
	};
	private string[] shopItemIds = new string[]
	{
		"10",
		"11",
		"12",
		"16",
		"18",
		"19"
	};
	/// <summary>
	/// One toggle per shop item, sized from shopItemIds in Awake.
	/// </summary>
	private bool[] useShopItems;
	/// <summary>
	/// roleIDs and roleNames are filled in hero.json order, so index k in both refers to the same
	/// hero. roleSelected and roleSelects hold these indices.
	/// </summary>
	private string[] roleIDs;
	private string[] roleNames;
	private string[] petIDs;
	private string[] petNames;
	/// <summary>
	/// powerNames, powerVaules and powerSwitchs are parallel, one slot per entry of
	/// fight_power.json's marcos_define array.
	/// </summary>
	private string[] powerNames;
	private int[] powerVaules;
	private bool[] powerSwitchs;
	/// <summary>
	/// These role* tables map a hero ID to one value per skill level, taken from the hero's skill
	/// in hero_skill.json. The outer index is the level, and for roleSkillValues each level holds
	/// three values.
	/// </summary>
	private Dictionary<string, float[][]> roleSkillValues;
	private Dictionary<string, string> petIDtoSkillID;
	/// <summary>
	/// Maps a pet ID to its skill's per-level triples of skill_value1 to skill_value3.
	/// </summary>
	private Dictionary<string, float[][]> petSkillValues;
	private Dictionary<string, int[]> roleHpValues;
	private Dictionary<string, float[]> roleSpeedValues;
	private Dictionary<string, float[]> roleAttackValues;
	private Dictionary<string, int[]> roleJumpMaxs;
	private Dictionary<string, float[]> roleBlockVaules;
	private Dictionary<string, string[]> roleReliveNeeds;

	[AudioIDConfig]
	public string mTest;

	private void Awake()
	{
		// Initialization comes first in Awake, ahead of every MiddleApi config read below.
		DllApi.initialize(Application.streamingAssetsPath, Application.persistentDataPath, Application.dataPath, "1.0");
		DllApi.doAfterUpdated();
		this.roleSelects = new List<int>();
		this.roleLevels = new List<int>();
		this.petSelects = new List<int>();
		this.petLevels = new List<int>();
		// One bool per shop item ID. All start off until the save file turns some on.
		this.useShopItems = new bool[this.shopItemIds.Length];
		string jsonText = MiddleApi.getFileDataFromConfig("macros/fight_power.json");
		jsonText = VTools.RemoveComment(jsonText);
		// Each marcos_define entry becomes one power toggle: its alias is the label and its
		// integer value is the bit OR-ed into the power flag.
		JSONArray defines = JSON.Parse(jsonText)["marcos_define"].AsArray;
		this.powerNames = new string[defines.Count];
		this.powerVaules = new int[defines.Count];
		this.powerSwitchs = new bool[defines.Count];
		for (int i = 0; i < defines.Count; i++)
		{
			this.powerNames[i] = defines[i]["marcos_alias"].ToString();
			this.powerVaules[i] = defines[i]["marcos_value"].AsInt;
		}
		jsonText = MiddleApi.getFileDataFromConfig("map/mission_config.json");
		jsonText = VTools.RemoveComment(jsonText);
		// Only the mission count is used. Names are "1" to "N", so popup index j shows j + 1, and
		// that index is stored as mapIndex.
		this.missionCount = JSON.Parse(jsonText)["missions"].Count;
		this.missionNames = new string[this.missionCount];
		for (int j = 0; j < this.missionCount; j++)
		{
			this.missionNames[j] = (j + 1).ToString();
		}
		// Temporary map from hero ID to skill ID, used only to join hero.json with hero_skill.json
		// further down.
		Dictionary<string, string> roleIDtoSkillID = new Dictionary<string, string>();
		jsonText = MiddleApi.getFileDataFromConfig("hero/hero.json");
		defines = JSON.Parse(jsonText)["module_define"].AsArray;
		this.roleNames = new string[defines.Count];
		this.roleIDs = new string[defines.Count];
		for (int k = 0; k < defines.Count; k++)
		{
			this.roleNames[k] = (string)defines[k]["hero_name"];
			this.roleIDs[k] = (string)defines[k]["hero_index"];
			string skillID = (string)defines[k]["hero_skill_index"];
			// Dictionary.Add throws on a repeated key, so two heroes with the same hero_index stop
			// Awake here.
			roleIDtoSkillID.Add(this.roleIDs[k], skillID);
		}
		jsonText = MiddleApi.getFileDataFromConfig("skill/hero_skill.json");
		Dictionary<string, float[][]> skillValues = new Dictionary<string, float[][]>();
		Dictionary<string, int[]> skillHpValues = new Dictionary<string, int[]>();
		Dictionary<string, float[]> skillSpeedValues = new Dictionary<string, float[]>();
		Dictionary<string, float[]> skillAttackValues = new Dictionary<string, float[]>();
		Dictionary<string, int[]> skillJumpMaxs = new Dictionary<string, int[]>();
		Dictionary<string, float[]> skillBlockValues = new Dictionary<string, float[]>();
		Dictionary<string, string[]> skillReliveNeeds = new Dictionary<string, string[]>();
		defines = JSON.Parse(jsonText)["module_define"].AsArray;
		// For each skill, every entry of skill_level_info becomes one slot in seven parallel
		// arrays, so slot m of each array belongs to level m.
		for (int l = 0; l < defines.Count; l++)
		{
			string skillID = (string)defines[l]["skill_index"];
			JSONArray levelInfo = defines[l]["skill_level_info"].AsArray;
			float[][] values = new float[levelInfo.Count][];
			int[] hpValues = new int[levelInfo.Count];
			float[] speedValues = new float[levelInfo.Count];
			float[] attackValues = new float[levelInfo.Count];
			int[] jumpMaxs = new int[levelInfo.Count];
			float[] blockValues = new float[levelInfo.Count];
			string[] reliveNeeds = new string[levelInfo.Count];
			for (int m = 0; m < levelInfo.Count; m++)
			{
				// Each level keeps exactly three skill values, which GetGameJson reads back as
				// indices 0, 1 and 2.
				values[m] = new float[]
				{
					levelInfo[m]["skill_value1"].AsFloat,
					levelInfo[m]["skill_value2"].AsFloat,
					levelInfo[m]["skill_value3"].AsFloat
				};
				hpValues[m] = levelInfo[m]["skill_hp"].AsInt;
				speedValues[m] = levelInfo[m]["skill_speed_value"].AsFloat;
				attackValues[m] = levelInfo[m]["skill_boss_challenge_value"].AsFloat;
				jumpMaxs[m] = levelInfo[m][NamesMgr.SKILL_JUMP_NUM].AsInt;
				blockValues[m] = levelInfo[m][NamesMgr.SKILL_OUT_HURT].AsFloat;
				// The relive-strength field is kept as the node's text, not as a number, and
				// GetGameJson later appends it unchanged.
				reliveNeeds[m] = levelInfo[m][NamesMgr.SKILL_RELIVE_STRENGTH].ToString();
			}
			// Keyed by skill_index. A repeated skill_index makes Add throw.
			skillValues.Add(skillID, values);
			skillHpValues.Add(skillID, hpValues);
			skillSpeedValues.Add(skillID, speedValues);
			skillAttackValues.Add(skillID, attackValues);
			skillJumpMaxs.Add(skillID, jumpMaxs);
			skillBlockValues.Add(skillID, blockValues);
			skillReliveNeeds.Add(skillID, reliveNeeds);
		}
		this.roleSkillValues = new Dictionary<string, float[][]>();
		this.roleHpValues = new Dictionary<string, int[]>();
		this.roleSpeedValues = new Dictionary<string, float[]>();
		this.roleAttackValues = new Dictionary<string, float[]>();
		this.roleJumpMaxs = new Dictionary<string, int[]>();
		this.roleBlockVaules = new Dictionary<string, float[]>();
		this.roleReliveNeeds = new Dictionary<string, string[]>();
		// Joins hero to skill: each hero ID receives its skill's arrays. The arrays are stored by
		// reference, so heroes that share a skill share the same array instances.
		for (int n = 0; n < this.roleIDs.Length; n++)
		{
			// The indexer throws KeyNotFoundException if a hero's skill ID has no entry in
			// hero_skill.json.
			string skillID = roleIDtoSkillID[this.roleIDs[n]];
			this.roleSkillValues.Add(this.roleIDs[n], skillValues[skillID]);
			this.roleHpValues.Add(this.roleIDs[n], skillHpValues[skillID]);
			this.roleSpeedValues.Add(this.roleIDs[n], skillSpeedValues[skillID]);
			this.roleAttackValues.Add(this.roleIDs[n], skillAttackValues[skillID]);
			this.roleJumpMaxs.Add(this.roleIDs[n], skillJumpMaxs[skillID]);
			this.roleBlockVaules.Add(this.roleIDs[n], skillBlockValues[skillID]);
			this.roleReliveNeeds.Add(this.roleIDs[n], skillReliveNeeds[skillID]);
		}
		this.petIDtoSkillID = new Dictionary<string, string>();
		Dictionary<string, float[][]> petSkillIDtoValues = new Dictionary<string, float[][]>();
		jsonText = MiddleApi.getFileDataFromConfig("pet/pet.json");
		defines = JSON.Parse(jsonText)["module_define"].AsArray;
		this.petIDs = new string[defines.Count];
		this.petNames = new string[defines.Count];
		for (int num = 0; num < defines.Count; num++)
		{
			this.petIDs[num] = (string)defines[num]["pet_index"];
			this.petNames[num] = (string)defines[num]["pet_name"];
			string skillID = (string)defines[num]["pet_skill_index"];
			this.petIDtoSkillID.Add(this.petIDs[num], skillID);
		}
		jsonText = MiddleApi.getFileDataFromConfig("skill/pet_skill.json");
		defines = JSON.Parse(jsonText)["module_define"].AsArray;
		// Builds the same per-level triples for pet skills as the hero loop above, without the
		// extra stat arrays.
		for (int num2 = 0; num2 < defines.Count; num2++)
		{
			string skillID = (string)defines[num2]["skill_index"];
			JSONArray levelInfo = defines[num2]["skill_level_info"].AsArray;
			float[][] values = new float[levelInfo.Count][];
			for (int num3 = 0; num3 < levelInfo.Count; num3++)
			{
				values[num3] = new float[]
				{
					levelInfo[num3]["skill_value1"].AsFloat,
					levelInfo[num3]["skill_value2"].AsFloat,
					levelInfo[num3]["skill_value3"].AsFloat
				};
			}
			petSkillIDtoValues.Add(skillID, values);
		}
		this.petSkillValues = new Dictionary<string, float[][]>();
		for (int num4 = 0; num4 < this.petIDs.Length; num4++)
		{
			// Two lookups chain here: pet ID to skill ID, then skill ID to level values. Either
			// one throws if its key is missing.
			this.petSkillValues.Add(this.petIDs[num4], petSkillIDtoValues[this.petIDtoSkillID[this.petIDs[num4]]]);
		}
		// The save file is optional. Without it, every field keeps its initializer value and the
		// multi-row lists get a single default row.
		if (File.Exists(Application.persistentDataPath + "/testsave.json"))
		{
			// Reads the whole file into a byte buffer and decodes it as UTF-8 text.
			FileStream fileStream = File.OpenRead(Application.persistentDataPath + "/testsave.json");
			byte[] bytes = new byte[fileStream.Length];
			fileStream.Read(bytes, 0, (int)fileStream.Length);
			jsonText = Encoding.UTF8.GetString(bytes);
			fileStream.Close();
			JSONNode saved = JSON.Parse(jsonText);
			int savedValue;
			// Each saved value is applied only when its key exists and, for the index fields, when
			// it falls inside the matching label array. Otherwise the field keeps its default.
			if (saved["fight_mode"] != null)
			{
				savedValue = saved["fight_mode"].AsInt;
				if (savedValue >= 0 && savedValue < this.gameModeNames.Length)
				{
					this.fight_mode = savedValue;
				}
			}
			if (saved["map_index"] != null)
			{
				savedValue = saved["map_index"].AsInt;
				if (savedValue >= 0)
				{
					this.mapIndex = savedValue;
				}
			}
			if (saved["role"] != null)
			{
				savedValue = saved["role"].AsInt;
				if (savedValue >= 0 && savedValue < this.roleNames.Length)
				{
					this.roleSelected = savedValue;
				}
			}
			if (saved["role_level"] != null)
			{
				savedValue = saved["role_level"].AsInt;
				if (savedValue >= 0 && savedValue < this.levelNames.Length)
				{
					this.roleLevel = savedValue;
				}
			}
			if (saved["pet"] != null)
			{
				savedValue = saved["pet"].AsInt;
				if (savedValue >= 0 && savedValue < this.petNames.Length)
				{
					this.petSelected = savedValue;
				}
			}
			if (saved["pet_level"] != null)
			{
				savedValue = saved["pet_level"].AsInt;
				if (savedValue >= 0 && savedValue < this.petLevelNames.Length)
				{
					this.petLevel = savedValue;
				}
			}
			if (saved["doko_time"] != null)
			{
				savedValue = saved["doko_time"].AsInt;
				if (savedValue >= 0)
				{
					this.dokoTime = savedValue;
				}
			}
			if (saved["free_revive"] != null)
			{
				savedValue = saved["free_revive"].AsInt;
				// Taken as stored, with no range check.
				this.freeRevive = savedValue;
			}
			if (saved["sound_on"] != null)
			{
				savedValue = saved["sound_on"].AsInt;
				// Only the value 1 turns sound on. Any other number leaves it off.
				this.soundOn = (savedValue == 1);
			}
			// Power and shop toggles are saved by position (power_switch_0, use_shop_item_0, and
			// so on), so reordering marcos_define or shopItemIds makes saved toggles apply to
			// different entries.
			for (int num6 = 0; num6 < this.powerSwitchs.Length; num6++)
			{
				if (saved["power_switch_" + num6] != null)
				{
					savedValue = saved["power_switch_" + num6].AsInt;
					this.powerSwitchs[num6] = (savedValue == 1);
				}
			}
			for (int num7 = 0; num7 < this.useShopItems.Length; num7++)
			{
				if (saved["use_shop_item_" + num7] != null)
				{
					savedValue = saved["use_shop_item_" + num7].AsInt;
					this.useShopItems[num7] = (savedValue == 1);
				}
			}
			// Restores the fight_mode 3 rows. The row count comes from the saved array's length.
			JSONArray pvpRows = saved["pvp_mode_role_pet"].AsArray;
			this.useRoleMax = pvpRows.Count;
			// An empty or absent array still yields one row of zeros, so the per-row lists are
			// never empty when OnGUI indexes them.
			if (this.useRoleMax <= 0)
			{
				this.useRoleMax = 1;
				this.roleSelects.Add(0);
				this.roleLevels.Add(0);
				this.petSelects.Add(0);
				this.petLevels.Add(0);
			}
			else
			{
				for (int num8 = 0; num8 < this.useRoleMax; num8++)
				{
					if (pvpRows[num8]["role"] != null)
					{
						savedValue = pvpRows[num8]["role"].AsInt;
						if (savedValue >= 0 && savedValue < this.roleNames.Length)
						{
							this.roleSelects.Add(savedValue);
						}
						else
						{
							// An out-of-range saved role falls back to the lowest role index not
							// already used by an earlier row. For example, with roleSelects [0, 2]
							// and four heroes, index 1 is picked. If every role is taken,
							// unusedRole stays 0.
							int unusedRole = 0;
							for (int num10 = 0; num10 < this.roleNames.Length; num10++)
							{
								bool used = false;
								for (int num11 = 0; num11 < this.roleSelects.Count; num11++)
								{
									if (num10 == this.roleSelects[num11])
									{
										used = true;
										break;
									}
								}
								if (!used)
								{
									unusedRole = num10;
									break;
								}
							}
							this.roleSelects.Add(unusedRole);
						}
					}
					if (pvpRows[num8]["role_level"] != null)
					{
						savedValue = pvpRows[num8]["role_level"].AsInt;
						if (savedValue >= 0 && savedValue < this.levelNames.Length)
						{
							this.roleLevels.Add(savedValue);
						}
						else
						{
							// An out-of-range level becomes level 0, and the out-of-range pet and
							// pet level cases below fall back to 0 the same way.
							this.roleLevels.Add(0);
						}
					}
					if (pvpRows[num8]["pet"] != null)
					{
						savedValue = pvpRows[num8]["pet"].AsInt;
						if (savedValue >= 0 && savedValue < this.petNames.Length)
						{
							this.petSelects.Add(savedValue);
						}
						else
						{
							this.petSelects.Add(0);
						}
					}
					if (pvpRows[num8]["pet_level"] != null)
					{
						savedValue = pvpRows[num8]["pet_level"].AsInt;
						if (savedValue >= 0 && savedValue < this.petLevelNames.Length)
						{
							this.petLevels.Add(savedValue);
						}
						else
						{
							this.petLevels.Add(0);
						}
					}
				}
			}
		}
		else
		{
			// With no save file, start with one default row so that useRoleMax and the list
			// lengths agree.
			this.useRoleMax = 1;
			this.roleSelects.Add(0);
			this.roleLevels.Add(0);
			this.petSelects.Add(0);
			this.petLevels.Add(0);
		}
		FightCache.LoadCache();
	}

	private void OnGUI()
	{
		// Each GUILayoutPro.Popup call takes a distinct uint as its last argument and returns the
		// selected index, which is written straight back into the field every frame.
		this.fight_mode = GUILayoutPro.Popup("游戏模式", this.fight_mode, this.gameModeNames, 5u);
		this.mapIndex = GUILayoutPro.Popup("关卡", this.mapIndex, this.missionNames, 6u);
		// Mode 3 shows one role/pet row per player. Other modes show a single role and pet.
		if (this.fight_mode == 3)
		{
			// Popup works with a 0-based count, so useRoleMax - 1 selects it and roleCountIndex + 1 turns it
			// back into a count from 1 to 4.
			int roleCountIndex = GUILayoutPro.Popup("角色人数", this.useRoleMax - 1, this.roleCountNames, 100u);
			// Growing the row count: for example, useRoleMax 1 with "3" chosen gives
			// roleCountIndex 2, so 3 - 1 = 2 rows are added.
			if (this.useRoleMax < roleCountIndex + 1)
			{
				int rowsToAdd = roleCountIndex + 1 - this.useRoleMax;
				for (int i = 0; i < rowsToAdd; i++)
				{
					// A new row takes the lowest role index not already in roleSelects, the same
					// rule Awake uses. Its level, pet and pet level start at 0.
					int unusedRole = 0;
					for (int j = 0; j < this.roleNames.Length; j++)
					{
						bool used = false;
						for (int k = 0; k < this.roleSelects.Count; k++)
						{
							if (j == this.roleSelects[k])
							{
								used = true;
								break;
							}
						}
						if (!used)
						{
							unusedRole = j;
							break;
						}
					}
					this.roleSelects.Add(unusedRole);
					this.roleLevels.Add(0);
					this.petSelects.Add(0);
					this.petLevels.Add(0);
				}
				this.useRoleMax = roleCountIndex + 1;
			}
			else if (this.useRoleMax > roleCountIndex + 1)
			{
				// Shrinking drops rows from the end of all four lists together, so they stay
				// parallel and earlier rows keep their picks.
				int rowsToRemove = this.useRoleMax - (roleCountIndex + 1);
				for (int l = 0; l < rowsToRemove; l++)
				{
					this.roleSelects.RemoveAt(this.roleSelects.Count - 1);
					this.roleLevels.RemoveAt(this.roleLevels.Count - 1);
					this.petSelects.RemoveAt(this.petSelects.Count - 1);
					this.petLevels.RemoveAt(this.petLevels.Count - 1);
				}
				this.useRoleMax = roleCountIndex + 1;
			}
			for (int m = 0; m < this.useRoleMax; m++)
			{
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				// Row m uses popup IDs 100 + m*10 + 1 to 4, so row 0 uses 101 to 104 and row 2
				// uses 121 to 124. These do not collide with the fixed IDs 1 to 7 or the count
				// popup's 100.
				this.roleSelects[m] = GUILayoutPro.Popup("角色" + (m + 1), this.roleSelects[m], this.roleNames, (uint)(100 + m * 10 + 1));
				this.roleLevels[m] = GUILayoutPro.Popup("LV", this.roleLevels[m], this.levelNames, (uint)(100 + m * 10 + 2));
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				this.petSelects[m] = GUILayoutPro.Popup("宠物" + (m + 1), this.petSelects[m], this.petNames, (uint)(100 + m * 10 + 3));
				this.petLevels[m] = GUILayoutPro.Popup("LV", this.petLevels[m], this.petLevelNames, (uint)(100 + m * 10 + 4));
				GUILayout.EndHorizontal();
			}
		}
		else
		{
			// The single-role controls edit roleSelected, roleLevel, petSelected and petLevel,
			// which GetGameJson uses in every mode except 3.
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			this.roleSelected = GUILayoutPro.Popup("角色", this.roleSelected, this.roleNames, 1u);
			this.roleLevel = GUILayoutPro.Popup("LV", this.roleLevel, this.levelNames, 2u);
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			this.petSelected = GUILayoutPro.Popup("宠物", this.petSelected, this.petNames, 3u);
			this.petLevel = GUILayoutPro.Popup("LV", this.petLevel, this.petLevelNames, 4u);
			GUILayout.EndHorizontal();
		}
		this.dokoTime = GUILayoutPro.IntParse("任意门模式总时间", this.dokoTime);
		this.freeRevive = GUILayoutPro.Popup("复活方式", this.freeRevive, this.freeReviveType, 7u);
		this.soundOn = GUILayout.Toggle(this.soundOn, "打开声音", new GUILayoutOption[0]);
		// One toggle per power entry and one per shop item, drawn in config order.
		for (int n = 0; n < this.powerNames.Length; n++)
		{
			this.powerSwitchs[n] = GUILayout.Toggle(this.powerSwitchs[n], this.powerNames[n], new GUILayoutOption[0]);
		}
		for (int num5 = 0; num5 < this.shopItemIds.Length; num5++)
		{
			this.useShopItems[num5] = GUILayout.Toggle(this.useShopItems[num5], this.shopItemNames[num5], new GUILayoutOption[0]);
		}
		// The button has a fixed rect in the top area, drawn outside the layout flow of the
		// controls above.
		if (GUI.Button(new Rect(250f, 0f, 100f, 50f), "开始游戏"))
		{
			// The picks are written to testsave.json before the fight starts, so the next Awake
			// restores them. GetGameJson then builds the fight data from the same fields.
			this.SaveSelect();
			FontAutoChang4UILabel.LoadFont();
			GameManager.unfullGame = true;
			GameManager.startGame(this.GetGameJson(), 0);
		}
	}

	/// <summary>
	/// Writes the current picks as flat JSON to testsave.json, using the keys Awake reads back.
	/// Booleans are stored as 1 or 0, and FileMode.Create replaces any earlier file.
	/// </summary>
	private void SaveSelect()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append("{");
		stringBuilder.Append("\"fight_mode\":").Append(this.fight_mode).Append(',');
		stringBuilder.Append("\"map_index\":").Append(this.mapIndex).Append(',');
		stringBuilder.Append("\"role\":").Append(this.roleSelected).Append(',');
		stringBuilder.Append("\"role_level\":").Append(this.roleLevel).Append(',');
		stringBuilder.Append("\"pet\":").Append(this.petSelected).Append(',');
		stringBuilder.Append("\"pet_level\":").Append(this.petLevel).Append(',');
		stringBuilder.Append("\"doko_time\":").Append(this.dokoTime).Append(',');
		stringBuilder.Append("\"free_revive\":").Append(this.freeRevive).Append(',');
		stringBuilder.Append("\"sound_on\":").Append(this.soundOn ? 1 : 0).Append(',');
		for (int i = 0; i < this.powerNames.Length; i++)
		{
			// Keys carry the array position, e.g. power_switch_0, matching Awake's restore loop.
			stringBuilder.Append("\"power_switch_" + i + "\":").Append(this.powerSwitchs[i] ? 1 : 0).Append(',');
		}
		for (int j = 0; j < this.shopItemIds.Length; j++)
		{
			stringBuilder.Append("\"use_shop_item_" + j + "\":").Append(this.useShopItems[j] ? 1 : 0).Append(',');
		}
		// One object per row up to useRoleMax. Commas go between objects only, so the array stays
		// valid JSON for any count of rows from 1 up.
		stringBuilder.Append("\"pvp_mode_role_pet\":[");
		for (int k = 0; k < this.useRoleMax; k++)
		{
			stringBuilder.Append('{');
			stringBuilder.Append("\"role\":").Append(this.roleSelects[k]).Append(',');
			stringBuilder.Append("\"role_level\":").Append(this.roleLevels[k]).Append(',');
			stringBuilder.Append("\"pet\":").Append(this.petSelects[k]).Append(',');
			stringBuilder.Append("\"pet_level\":").Append(this.petLevels[k]);
			stringBuilder.Append('}');
			if (k < this.useRoleMax - 1)
			{
				stringBuilder.Append(',');
			}
		}
		stringBuilder.Append(']');
		stringBuilder.Append("}");
		FileStream fileStream = File.Open(Application.persistentDataPath + "/testsave.json", FileMode.Create);
		byte[] bytes = Encoding.UTF8.GetBytes(stringBuilder.ToString());
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Flush();
		fileStream.Close();
	}

	/// <summary>
	/// Builds the fight-start JSON by hand. The root holds one fight-data object, which contains
	/// the fixed settings, the hero and pet definition arrays, the carnival object, the power flag
	/// and item data. Stat values come from the per-level tables, indexed by the selected role or
	/// pet ID and level.
	/// </summary>
	private string GetGameJson()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append("{\n");
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_DATA).Append("\":{\n");
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_MODE).Append("\":").Append(this.fight_mode).Append(",\n");
		// Gate and instance indices are fixed at 10000, and the relive strength list below is a
		// fixed array.
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_GATE_INDEX).Append("\":10000,\n");
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_INSTANCE_INDEX).Append("\":10000,\n");
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_MAP_INDEX).Append("\":").Append(this.mapIndex).Append(",\n");
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_RELIVE_STRENGTH).Append("\":[1,2,3,4,5],\n");
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_FREE_RELIVE_FLAG).Append("\":").Append(this.freeRevive).Append(",\n");
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_FLUENCY_STATE).Append("\":0,\n");
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_MUSIC_EFFECT_STATE).Append("\":").Append(this.soundOn ? 1 : 0).Append(",\n");
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_MUSIC_STATE).Append("\":").Append(0).Append(",\n");
		// Time is sent only when the mode equals GameData.GAME_MODE_DOKODEMO_DOOR. Every other
		// mode sends 0.
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_TIME).Append("\":").Append((this.fight_mode == GameData.GAME_MODE_DOKODEMO_DOOR) ? this.dokoTime : 0).Append(",\n");
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_SHOW_BUTTON).Append("\":").Append(1).Append(",\n");
		stringBuilder.Append('"').Append(NamesMgr.HERO_DEFINE).Append("\":[\n");
		// In mode 3, each row becomes one hero entry, and its stats come from that row's role ID
		// and level. Commas separate entries, and none follows the last.
		if (this.fight_mode == 3)
		{
			for (int i = 0; i < this.roleSelects.Count; i++)
			{
				stringBuilder.Append('{');
				// The role ID text is appended without quotes, so it lands in the JSON as a bare
				// token.
				stringBuilder.Append('"').Append(NamesMgr.HERO_INDEX).Append("\":").Append(this.roleIDs[this.roleSelects[i]]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.HERO_SIN_FILE).Append("\":\"\",");
				stringBuilder.Append('"').Append(NamesMgr.SKILL_HP).Append("\":").Append(this.roleHpValues[this.roleIDs[this.roleSelects[i]]][this.roleLevels[i]]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_VALUE1).Append("\":").Append(this.roleSkillValues[this.roleIDs[this.roleSelects[i]]][this.roleLevels[i]][0]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_VALUE2).Append("\":").Append(this.roleSkillValues[this.roleIDs[this.roleSelects[i]]][this.roleLevels[i]][1]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_VALUE3).Append("\":").Append(this.roleSkillValues[this.roleIDs[this.roleSelects[i]]][this.roleLevels[i]][2]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_DROP_JUMP_FLAG).Append("\":").Append(1).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_BOSS_CHALLENGE_VALUE).Append("\":").Append(this.roleAttackValues[this.roleIDs[this.roleSelects[i]]][this.roleLevels[i]]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_SPEED_VALUE).Append("\":").Append(this.roleSpeedValues[this.roleIDs[this.roleSelects[i]]][this.roleLevels[i]]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_JUMP_NUM).Append("\":").Append(this.roleJumpMaxs[this.roleIDs[this.roleSelects[i]]][this.roleLevels[i]]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_OUT_HURT).Append("\":").Append(this.roleBlockVaules[this.roleIDs[this.roleSelects[i]]][this.roleLevels[i]]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_RELIVE_STRENGTH).Append("\":").Append(this.roleReliveNeeds[this.roleIDs[this.roleSelects[i]]][this.roleLevels[i]]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.PET_INDEX).Append("\":").Append(this.petIDs[this.petSelects[i]]);
				stringBuilder.Append('}');
				if (i < this.roleSelects.Count - 1)
				{
					stringBuilder.Append(',');
				}
				stringBuilder.Append('\n');
			}
		}
		else
		{
			stringBuilder.Append('{');
			// Single-role modes emit exactly one hero entry, built from roleSelected and
			// roleLevel.
			stringBuilder.Append('"').Append(NamesMgr.HERO_INDEX).Append("\":").Append(this.roleIDs[this.roleSelected]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.HERO_SIN_FILE).Append("\":\"\",");
			stringBuilder.Append('"').Append(NamesMgr.SKILL_HP).Append("\":").Append(this.roleHpValues[this.roleIDs[this.roleSelected]][this.roleLevel]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_VALUE1).Append("\":").Append(this.roleSkillValues[this.roleIDs[this.roleSelected]][this.roleLevel][0]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_VALUE2).Append("\":").Append(this.roleSkillValues[this.roleIDs[this.roleSelected]][this.roleLevel][1]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_VALUE3).Append("\":").Append(this.roleSkillValues[this.roleIDs[this.roleSelected]][this.roleLevel][2]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_DROP_JUMP_FLAG).Append("\":").Append(1).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_BOSS_CHALLENGE_VALUE).Append("\":").Append(this.roleAttackValues[this.roleIDs[this.roleSelected]][this.roleLevel]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_SPEED_VALUE).Append("\":").Append(this.roleSpeedValues[this.roleIDs[this.roleSelected]][this.roleLevel]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_JUMP_NUM).Append("\":").Append(this.roleJumpMaxs[this.roleIDs[this.roleSelected]][this.roleLevel]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_OUT_HURT).Append("\":").Append(this.roleBlockVaules[this.roleIDs[this.roleSelected]][this.roleLevel]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_RELIVE_STRENGTH).Append("\":").Append(this.roleReliveNeeds[this.roleIDs[this.roleSelected]][this.roleLevel]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.PET_INDEX).Append("\":").Append(this.petIDs[this.petSelected]);
			stringBuilder.Append('}');
			stringBuilder.Append('\n');
		}
		stringBuilder.Append("],\n");
		stringBuilder.Append('"').Append(NamesMgr.PET_DEFINE).Append("\":[\n");
		// Pet entries mirror the hero entries: one per row in mode 3, otherwise one.
		// Boss-challenge and speed values are always 0 for pets.
		if (this.fight_mode == 3)
		{
			for (int j = 0; j < this.petSelects.Count; j++)
			{
				stringBuilder.Append('{');
				stringBuilder.Append('"').Append(NamesMgr.PET_INDEX).Append("\":").Append(this.petIDs[this.petSelects[j]]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.PET_SIN_FILE).Append("\":\"\",");
				stringBuilder.Append('"').Append(NamesMgr.SKILL_INDEX).Append("\":").Append(this.petIDtoSkillID[this.petIDs[this.petSelects[j]]]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_VALUE1).Append("\":").Append(this.petSkillValues[this.petIDs[this.petSelects[j]]][this.petLevels[j]][0]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_VALUE2).Append("\":").Append(this.petSkillValues[this.petIDs[this.petSelects[j]]][this.petLevels[j]][1]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_VALUE3).Append("\":").Append(this.petSkillValues[this.petIDs[this.petSelects[j]]][this.petLevels[j]][2]).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_BOSS_CHALLENGE_VALUE).Append("\":").Append(0).Append(',');
				stringBuilder.Append('"').Append(NamesMgr.SKILL_SPEED_VALUE).Append("\":").Append(0);
				stringBuilder.Append('}');
				if (j < this.petSelects.Count - 1)
				{
					stringBuilder.Append(',');
				}
				stringBuilder.Append('\n');
			}
		}
		else
		{
			stringBuilder.Append('{');
			stringBuilder.Append('"').Append(NamesMgr.PET_INDEX).Append("\":").Append(this.petIDs[this.petSelected]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.PET_SIN_FILE).Append("\":\"\",");
			stringBuilder.Append('"').Append(NamesMgr.SKILL_INDEX).Append("\":").Append(this.petIDtoSkillID[this.petIDs[this.petSelected]]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_VALUE1).Append("\":").Append(this.petSkillValues[this.petIDs[this.petSelected]][this.petLevel][0]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_VALUE2).Append("\":").Append(this.petSkillValues[this.petIDs[this.petSelected]][this.petLevel][1]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_VALUE3).Append("\":").Append(this.petSkillValues[this.petIDs[this.petSelected]][this.petLevel][2]).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_BOSS_CHALLENGE_VALUE).Append("\":").Append(0).Append(',');
			stringBuilder.Append('"').Append(NamesMgr.SKILL_SPEED_VALUE).Append("\":").Append(0);
			stringBuilder.Append("}\n");
		}
		stringBuilder.Append("],\n");
		stringBuilder.Append('"').Append(NamesMgr.CARNIVAL_GROUP).Append("\":");
		stringBuilder.Append(this.GetCarnivalJson());
		stringBuilder.Append(",\n");
		// OR-ing the values of the enabled power switches builds the flag. For example, switches
		// with values 1 and 4 enabled give 5.
		int powerFlag = 0;
		for (int k = 0; k < this.powerSwitchs.Length; k++)
		{
			if (this.powerSwitchs[k])
			{
				powerFlag |= this.powerVaules[k];
			}
		}
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_POWER_FLAG).Append("\":").Append(powerFlag).Append(",\n");
		// Shield count is 1 when item position 0 is on.
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_SHIELD_COUNT).Append("\":").Append(this.useShopItems[0] ? 1 : 0).Append(",\n");
		// Spurt time comes from item position 3 first (35), then position 1 (16), otherwise 0.
		// Position 3 wins when both are on.
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_SPURT_TIME).Append("\":").Append(this.useShopItems[3] ? 35 : (this.useShopItems[1] ? 16 : 0)).Append(",\n");
		// Fold time is 1 when item position 2 is on.
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_TOOLS_FOLD_TIME).Append("\":").Append(this.useShopItems[2] ? 1 : 0).Append(",\n");
		string itemIds = string.Empty;
		// Collects the IDs of the selected items, dropping position 1 when position 3 is also on.
		// For example, positions 3 and 5 on give "16," then "19", which is "16,19".
		for (int l = 0; l < this.useShopItems.Length; l++)
		{
			if (this.useShopItems[l])
			{
				if (l != 1 || !this.useShopItems[3])
				{
					itemIds += this.shopItemIds[l];
					if (l < this.useShopItems.Length - 1)
					{
						itemIds += ',';
					}
				}
			}
		}
		stringBuilder.Append('"').Append(NamesMgr.ITEM_DATA_LIST).Append("\":[").Append(itemIds).Append("],\n");
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_BUY_RELIVE_GIFT_FLAG).Append("\":").Append(1).Append(",\n");
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_IS_DISTANCE_REWARD).Append("\":").Append(2).Append(",\n");
		// Distance rewards are a fixed JSON literal appended unchanged, not built from config.
		stringBuilder.Append('"').Append(NamesMgr.FIGHT_DISTANCE_REWARD_DATA).Append("\":").Append("{\r\n    \"500\":[{\r\n        \"account_diamond\":10\r\n      }],\r\n    \"200\":[{\r\n        \"account_gold\":10\r\n      }],\r\n    \"600\":[{\r\n        \"item_data_list\":[{\r\n            \"item_index\":\"3\",\r\n            \"item_count\":\"4\"\r\n          }]\r\n      }],\r\n    \"100\":[{\r\n        \"account_strength\":10\r\n      }],\r\n    \"400\":[{\r\n        \"account_gold\":20\r\n      }],\r\n    \"300\":[{\r\n        \"item_data_list\":[{\r\n            \"item_index\":\"3\",\r\n            \"item_count\":\"2\"\r\n          }]\r\n      }]\r\n }");
		// The first brace closes the fight-data object and the second closes the root.
		stringBuilder.Append("}\n");
		stringBuilder.Append('}');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Builds the carnival object for the current mode. Mode 0 looks up the group through the gate
	/// of the selected map, modes 1 and 3 use fixed group names, and any other mode yields an empty
	/// object "{\n}". The group supplies count, percents and time, and its check list picks a
	/// weight unit by hero level.
	/// </summary>
	private string GetCarnivalJson()
	{
		string groupIndex = string.Empty;
		if (this.fight_mode == 0)
		{
			JSONArray gates = JSON.Parse(MiddleApi.getFileDataFromConfig("gate/gate.json"))["module_define"].AsArray;
			for (int i = 0; i < gates.Count; i++)
			{
				// Gate indices are offset by 10000 from the map index. For example, mapIndex 4
				// matches gate_index 10004.
				if (gates[i]["gate_index"].AsInt == 10000 + this.mapIndex)
				{
					groupIndex = gates[i]["carnival_group_index"].ToString();
					break;
				}
			}
		}
		else if (this.fight_mode == 1)
		{
			groupIndex = "endless_index1";
		}
		else if (this.fight_mode == 3)
		{
			groupIndex = "pvp_inedex1";
		}
		int carnivalCount = 0;
		float carnivalPercent = 0f;
		float carnivalPercentCumulation = 0f;
		float carnivalTime = 0f;
		float carnivalBossPercent = 0f;
		string unitIndex = string.Empty;
		StringBuilder weightsJson = new StringBuilder();
		if (!string.IsNullOrEmpty(groupIndex))
		{
			JSONArray groups = JSON.Parse(MiddleApi.getFileDataFromConfig("carnival/carnival_group.json"))["module_define"].AsArray;
			for (int j = 0; j < groups.Count; j++)
			{
				if (groups[j][NamesMgr.CARNIVAL_GROUP_INDEX].ToString() == groupIndex)
				{
					carnivalCount = groups[j][NamesMgr.CARNIVAL_TIMES].AsInt;
					// Shop item position 5 forces the carnival percent to 1, and position 4 forces
					// the boss percent to 1. Otherwise both come from the group.
					carnivalPercent = ((!this.useShopItems[5]) ? groups[j][NamesMgr.CARNIVAL_PERCENT].AsFloat : 1f);
					carnivalPercentCumulation = groups[j][NamesMgr.CARNIVAL_PERCENT_CUMULATION].AsFloat;
					carnivalTime = groups[j][NamesMgr.CARNIVAL_TIME].AsFloat;
					carnivalBossPercent = ((!this.useShopItems[4]) ? groups[j][NamesMgr.CARNIVAL_BOSS_PERCENT].AsFloat : 1f);
					JSONClass checkList = groups[j][NamesMgr.CARNIVAL_CHECK_LIST].AsObject;
					// The unit key is "check_hero_level" plus the 1-based level. In mode 3 the
					// highest row level is used, so roleLevels [2, 5, 0] selects
					// check_hero_level6.
					if (this.fight_mode == 3)
					{
						int highestLevel = -1;
						for (int k = 0; k < this.roleLevels.Count; k++)
						{
							if (this.roleLevels[k] > highestLevel)
							{
								highestLevel = this.roleLevels[k];
							}
						}
						unitIndex = checkList["check_hero_level" + (highestLevel + 1)].ToString();
					}
					else
					{
						unitIndex = checkList["check_hero_level" + (this.roleLevel + 1)].ToString();
					}
					break;
				}
			}
			// If no group matched, unitIndex stays empty. If no unit matches, the weight list is
			// written as "[]".
			weightsJson.Append('[');
			JSONArray units = JSON.Parse(MiddleApi.getFileDataFromConfig("carnival/carnival_unit.json"))["module_define"].AsArray;
			for (int l = 0; l < units.Count; l++)
			{
				if (units[l][NamesMgr.CARNIVAL_INDEX].ToString() == unitIndex)
				{
					JSONClass weightList = units[l][NamesMgr.CARNIVAL_WEIGHT_LIST].AsObject;
					// Exactly twelve weights, carnival_weight1 to carnival_weight12, joined with
					// commas and no trailing comma.
					for (int m = 0; m < 12; m++)
					{
						weightsJson.Append((string)weightList["carnival_weight" + (m + 1)]);
						if (m < 11)
						{
							weightsJson.Append(',');
						}
					}
					break;
				}
			}
			weightsJson.Append(']');
		}
		StringBuilder carnivalJson = new StringBuilder();
		carnivalJson.Append("{\n");
		// Without a group index, the object stays empty and weightsJson is never used.
		if (!string.IsNullOrEmpty(groupIndex))
		{
			carnivalJson.Append('"').Append(NamesMgr.CARNIVAL_TIMES).Append("\":").Append(carnivalCount).Append(",\n");
			carnivalJson.Append('"').Append(NamesMgr.CARNIVAL_PERCENT).Append("\":").Append(carnivalPercent).Append(",\n");
			carnivalJson.Append('"').Append(NamesMgr.CARNIVAL_PERCENT_CUMULATION).Append("\":").Append(carnivalPercentCumulation).Append(",\n");
			carnivalJson.Append('"').Append(NamesMgr.CARNIVAL_TIME).Append("\":").Append(carnivalTime).Append(",\n");
			carnivalJson.Append('"').Append(NamesMgr.CARNIVAL_BOSS_PERCENT).Append("\":").Append(carnivalBossPercent).Append(",\n");
			carnivalJson.Append('"').Append(NamesMgr.CARNIVAL_WEIGHT_LIST).Append("\":").Append(weightsJson.ToString()).Append("\n");
		}
		carnivalJson.Append('}');
		return carnivalJson.ToString();
	}
}
