/*
 * Builds the achievement task list from configuration and saved progress, and advances that
 * progress when watched data changes. LoadAchievement reads the slot count from config and fills
 * one TaskData per slot. With create set it resets each slot's saved progress; otherwise it reads
 * the saved progress back. It then groups the tasks by the data key that advances them and hands
 * the array to SourcesManager. onDataChange passes each change through Task.CheckTaskCondition
 * with that dictionary, so LoadAchievement must run first or no key will match.
 */
using System.Collections.Generic;
using UnityEngine;

public class Achievement : IDataTrigger
{
	/// <summary>
	/// Maps a trigger key from config to every task it advances; several tasks can share a key, so
	/// each key holds a list.
	/// </summary>
	private Dictionary<string,List<TaskData>> task_dictionary;
	public Achievement ()
	{
		task_dictionary = new Dictionary<string, List<TaskData>> ();
	}

	public static readonly Achievement Instance = new Achievement();
	public void LoadAchievement (bool create)
	{
		// The configured count is divided by 5 with integer division, so a count of 23 gives 4
		// slots.
		int achieve_count = (int)Configer.GetConfig("achievement_count") / 5;
		TaskData[] td = new TaskData[achieve_count];
		for(int i = 0; i < achieve_count; i++){//["每日任务"][目前数量][ （每次写“内容_”） + [编号] , [左式id], [进度], [总值], [奖励字段], [奖励数值], [任务], [成就]]
			string path = "achievement_成就任务_" + i +"_内容_";
			td[i] = new TaskData();
			td[i].taskid = (int)DataRWiter.GetData(path + "ID");
			// With create set, the id comes from the slot: slot 0 gets 11 and slot 2 gets 31;
			// otherwise the saved id is used.
			td[i].taskid = create ? (i + 1) * 10 + 1 : (int)DataRWiter.GetData(path + "ID");
			string taskpath = "achievement_" + td[i].taskid;
			td[i].targetid = (int)Configer.GetConfig(taskpath + "_数值1.i");
			td[i].maxvalue = (int)Configer.GetConfig(taskpath + "_数值2.i");
			td[i].reowrd = (int)Configer.GetConfig(taskpath + "_奖励类型.i");
			td[i].reowrdcount = (int)Configer.GetConfig(taskpath + "_奖励数量.i");
			td[i].content = Configer.GetConfig(taskpath + "_任务条件.st").ToString();
			// The config text's {0} takes the target's name from GetNameByID and {1} takes the
			// goal value.
			td[i].content = string.Format(td[i].content,Task.GetNameByID(td[i].targetid),td[i].maxvalue);
			td[i].vtype = (byte)(int)Configer.GetConfig(taskpath + "_触发类型.b");
			if(create){
				td[i].progressvalue = 0;
				td[i].isdone = 0;
				DataRWiter.SetData(path + "进度", 0);
				DataRWiter.SetData(path + "是否完成", false);
			}
			else{
				td[i].progressvalue = (int)DataRWiter.GetData(path + "进度");
				td[i].isdone = (byte)((bool)DataRWiter.GetData(path + "是否完成")? 1 : 0);
			}
			string key = Configer.GetConfig(taskpath + "_属性触发字段.st").ToString();
			if(task_dictionary.ContainsKey(key)){
				List<TaskData> v = task_dictionary[key];
				v.Add(td[i]);
			}
			else{
				List<TaskData> v = new List<TaskData>();
				v.Add(td[i]);
				task_dictionary.Add(key, v);
			}
		}
		// Only freshly reset progress is written out here.
		if (create){
			DataRWiter.instance.SaveData ("achievement");
		}
		SourcesManager.Instance.LoadAchievement (td);
	}

	public void onDataChange (string key, object before, object after)
	{
		Task.CheckTaskCondition(task_dictionary,"achievement","成就任务",key,before,after);
	}
}
