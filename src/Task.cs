/*
 * Manages daily tasks. NewEveryData picks a random set of task ids and resets their saved
 * progress, and LoadEveryData rebuilds that set from the saved ids. Both index the tasks by the
 * data key that advances them. onDataChange feeds each watched data change to CheckTaskCondition,
 * which Achievement also uses with its own dictionary and save labels. GetNameByID maps a target
 * id onto a SourcesManager name table, which fills in the task text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Task : IDataTrigger
{
	/**
	 * 任务条件种类
	 */
	public enum CONDITION {
		USE_SPEED_SHOE_COUNT,//使用道具加速鞋的次数     0 文字foot
		USE_RELAY_BATON_COUNT,//使用道具金色接力棒次数  1 文字relay
		USE_BOOST_COUNT,//使用道具推进次数            2 文字darry
		NOT_USE_BOOST_RUN,//不使用推进完成一局        3 文字noPowder
		NOT_USE_SPEED_SHOE_RUN,//不用加速鞋完成一局    4 文字noFoot
		NOT_USE_RELAY_BATON_RUN,//不用金色接力棒完成一局 5 文字noRelay
		NOT_IN_DEEP,//不进入深度层完成10局       6 文字noDep
		NOT_HIT,//10局飞行不受到任何伤害         7 文字noInjure
		NOT_HIT_RUN,//不受到伤害完成1局之后游戏结束    8 文字damageNoStop
		ONE_RUN_DISTANCE,//1局飞行距离超过1万米           9 文字plyT
		TOTAL_DISTANCE,//累计飞行距离超过100万米      10 文字plyN
		ONE_RUN_BORKEN_COUNT,//1局破坏方块超过30个         11 文字blkT
		BORKEN_COUNT,//累计破坏方块1000米          12 文字blkN
		ONE_RUN_JUMP_COUNT,//1局跳过物体超过20个         13 文字jmpT
		JUMP_COUNT,//累计跳过物体100000米         14 文字jmpN
		ONE_RUN_CANDY_COUNT,//1局吃到棒棒糖超过20个       15 文字cndT
		CANDY_COUNT,//累计吃到棒棒糖1000米        16 文字cndN
		ONE_RUN_STAR_COUNT,//1局拿到星星超过10个         17 文字starT
		STAR_COUNT,//累计拿到星星100个          18 文字starN
		ONE_RUN_GOLD_COUNT,//1局拿到金币超过100个        19 文字goldT
		GOLD_COUNT,//累计拿到金币10000个         20 文字goldN
		ONE_RUN_SILVER_COUNT,//1局拿到银币超过50个         21 文字sliverT
		SILVER_COUNT,//累计拿到银币5000个          22 文字sliverN
		ONE_RUN_HEART_COUNT,//1局拿到红心超过5个          23 文字heartT
		HEART_COUNT,//累计拿到红心100个           24 文字heartN
		ONE_RUN_BOUNS_COUNT,//1局拿到奖金超过1万块         25 文字moneyRunT
		BOUNS_COUNT,//累计拿到1000万块奖金        26 文字moneyN
		PET_SKILL_COUNT,//使用宠物技能10次            27 文字usePetN
		HEIGHT_SCORE,//飞行高度首次跨越10万米        28 文字HigheNT
		PLAY_COUNT,//飞行1000局                 29 文字playN
		TASK_COUNT,//完成100个任务              30 文字taskN
		TOTAL
	}


	/// <summary>
	/// Same layout as in Achievement: a trigger key maps to the list of tasks that key advances.
	/// </summary>
	private Dictionary<string,List<TaskData>> task_dictionary;

	public Task ()
	{
		task_dictionary = new Dictionary<string, List<TaskData>> ();
	}

	public static readonly Task  Instance = new Task();

	//生成每日任务ID
	public void NewEveryData(){
		// The configured count divided by 3 gives the number of task groups, and ids 1 to n go
		// into a pool so no group is picked twice.
		int task_count = (int)Configer.GetConfig("task_count") / 3;
		int every_count = (int)Configer.GetConfig("data_系统_每日任务最大数.b");
		List<int> tlist = new List<int> ();
		for(int i = 0; i < task_count; i++){
			tlist.Add(i + 1);
		}
		TaskData[] td = new TaskData[every_count];
		for(int i = 0; i < every_count; i++){//["每日任务"][目前数量][ （每次写“内容_”） + [编号] , [左式id], [进度], [总值], [奖励字段], [奖励数值], [任务], [成就]]
			td[i] = new TaskData();
			// The daily maximum must not exceed the group count, because once the pool is empty
			// this picks index 0 and the next line's lookup throws.
			int index =  UnityEngine.Random.Range(0,tlist.Count);
			// The integer Range excludes its upper bound, so the variant is 1, 2 or 3; group 4
			// with a roll of 2 gives task id 42.
			td[i].taskid = tlist[index] * 10 + UnityEngine.Random.Range(1,4);
			tlist.RemoveAt(index);
			string path = "everyday_每日任务_" + i +"_内容_";
			string taskpath = "task_" + td[i].taskid;
			// Only the id is stored per slot; LoadEveryData recomputes every other field from
			// config using it.
			DataRWiter.SetData(path + "ID" , td[i].taskid);
			td[i].targetid = (int)Configer.GetConfig(taskpath + "_数值1.i");
			td[i].maxvalue = (int)Configer.GetConfig(taskpath + "_数值2.i");
			td[i].reowrd = (int)Configer.GetConfig(taskpath + "_奖励类型.i");
			td[i].reowrdcount = (int)Configer.GetConfig(taskpath + "_奖励数量.i");
			td[i].content = Configer.GetConfig(taskpath + "_任务条件.st").ToString();
			td[i].content = string.Format(td[i].content,GetNameByID(td[i].targetid),td[i].maxvalue);
			td[i].vtype = (byte)(int)Configer.GetConfig(taskpath + "_触发类型.b");
			td[i].progressvalue = 0;
			td[i].isdone = 0;
			DataRWiter.SetData(path + "进度", 0);
			DataRWiter.SetData(path + "是否完成", false);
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
		// Saves the new ids and the reset progress before the UI receives the tasks.
		DataRWiter.instance.SaveData("everyday");
		SourcesManager.Instance.LoadTask (td);
	}
	//读每日任务数
	public void LoadEveryData(){
		int every_count = (int)Configer.GetConfig("data_系统_每日任务最大数.b");
		TaskData[] td = new TaskData[every_count];
		for(int i = 0; i < every_count; i++){//["每日任务"][目前数量][ （每次写“内容_”） + [编号] , [左式id], [进度], [总值], [奖励字段], [奖励数值], [任务], [成就]]
			string path = "everyday_每日任务_" + i +"_内容_";
			td[i] = new TaskData();
			// The id always comes from saved data here, so NewEveryData must have run at least
			// once before.
			td[i].taskid = (int)DataRWiter.GetData(path + "ID");
			string taskpath = "task_" + td[i].taskid;
			td[i].targetid = (int)Configer.GetConfig(taskpath + "_数值1.i");
			td[i].maxvalue = (int)Configer.GetConfig(taskpath + "_数值2.i");
			td[i].reowrd = (int)Configer.GetConfig(taskpath + "_奖励类型.i");
			td[i].reowrdcount = (int)Configer.GetConfig(taskpath + "_奖励数量.i");
			td[i].content = Configer.GetConfig(taskpath + "_任务条件.st").ToString();
			td[i].content = string.Format(td[i].content,GetNameByID(td[i].targetid),td[i].maxvalue);
			td[i].vtype = (byte)(int)Configer.GetConfig(taskpath + "_触发类型.b");
			td[i].progressvalue = (int)DataRWiter.GetData(path + "进度");
			td[i].isdone = (byte)((bool)DataRWiter.GetData(path + "是否完成")? 1 : 0);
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
		// The claimable counter is recounted here from tasks that reached their goal but are not
		// yet claimed, and is raised again when a task first crosses its goal.
		short claimable = 0;
		for(int i = 0; i < every_count; i++){
			if(td[i].isdone == 0 && td[i].progressvalue >= td[i].maxvalue){
				claimable++;
			}
		}
		DataRWiter.SetData("everyday_可领取_数量", claimable);
		SourcesManager.Instance.LoadTask (td);
	}

	public void onDataChange (string key, object before, object after)
	{
		CheckTaskCondition (task_dictionary,"everyday","每日任务",key,before,after);
	}

	/// <summary>
	/// For each task under the key, works out a new progress value from vtype and the old and new
	/// data values. When that progress grows, it saves it and updates the claimable count. It
	/// removes the key once every task in the list reports finished in the same call. A key that is
	/// not in the dictionary is ignored.
	/// </summary>
	public static void CheckTaskCondition(Dictionary<string,List<TaskData>> dictionary ,string tlabel, string content,string key, object before, object after){
		if(dictionary.ContainsKey(key)){

			List<TaskData> list = dictionary[key];
			int list_count = list.Count;
			bool allfinish = true;
			for(int i = 0; i < list_count; i++){
				bool finish = false;
				int newvalue = list[i].progressvalue;
				int value = 0;
				// An unknown vtype leaves progress unchanged and finish false, so the key is never
				// removed.
				switch(list[i].vtype){
				// Adds the new value itself: progress 3 and an after of 2 give 5.
				case 0://单词记数
					value = Convert.ToInt32(after);
					newvalue += value;
					finish = newvalue >= list[i].maxvalue;
					break;
				// Adds only increases: before 10 and after 14 add 4, and a drop adds nothing.
				case 1://双词记数
					value = Convert.ToInt32(before);
					value = Convert.ToInt32(after) - value;
					if(value > 0){
						newvalue += value;
						finish = newvalue >= list[i].maxvalue;
					}
					break;
				// Adds only decreases: before 10 and after 7 add 3.
				case 2://双词累积
					value = Convert.ToInt32(before);
					value = value - Convert.ToInt32(after);
					if(value > 0){
						newvalue += value;
						finish = newvalue >= list[i].maxvalue;
					}
					break;
				// One step for each rise; a bool going from false to true converts to 0 then 1.
				case 3://布尔
					if(Convert.ToInt32(before) < Convert.ToInt32(after)){
						newvalue ++;
						finish = newvalue >= list[i].maxvalue;
					}
					break;
				// One step for each fall, the reverse of case 3.
				case 4://取反
					if(Convert.ToInt32(before) > Convert.ToInt32(after)){
						newvalue ++;
						finish = newvalue >= list[i].maxvalue;
					}
					break;
				}

				if(list[i].progressvalue < newvalue){//若有进度的变动，则更改数值显示
					// The claimable count and the main screen's red mark change only when progress
					// first crosses the goal; with a goal of 5, going from 4 to 6 counts, but
					// going from 6 to 8 does not.
					if(list[i].progressvalue < list[i].maxvalue
					   && newvalue >= list[i].maxvalue){
						short count = (short)DataRWiter.GetData( tlabel +"_可领取_数量");
						DataRWiter.SetData( tlabel +"_可领取_数量",(short)(count + 1));
						Main m = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
						if(m != null){
							m.task_red_mark.gameObject.SetActive(true);
							m.task_red_mark.Refresh();
						}
					}
					list[i].progressvalue = newvalue;
					// Saved progress is addressed by the task's slot index from SourcesManager,
					// not by its id.
					int index = SourcesManager.Instance.GetTaskIndexByID(list[i].taskid);
					DataRWiter.SetData( tlabel +"_" + content +"_" + index + "_内容_进度", newvalue);
					DataRWiter.instance.SaveData( tlabel );
				}
				// finish reflects only this call, so a task past its goal whose value did not grow
				// this time still keeps the key in the dictionary.
				if(!finish){
					allfinish = false;
				}
			}
			if(allfinish){
				dictionary.Remove(key);
			}
		}
	}

	/// <summary>
	/// Ranges: -1 gives an empty name, 0 to 9 source names, 10 to 49 shop items, 50 to 99
	/// characters, 100 to 149 the next table, 150 to 254 empty, then stage items, score items and,
	/// from 355, stage objects. Each table is indexed from its range start, so 42 reads
	/// shop_item_name[32].
	/// </summary>
	public static string GetNameByID(int id){
		if(id == -1) {
			return string.Empty;
		}
		else if(id < 10) {
			return SourcesManager.Instance.source_name[id];
		}
		else if(id < 50) {
			return SourcesManager.Instance.shop_item_name[id-10];
		}
		else if(id < 100) {
			return SourcesManager.Instance.char_name[id-50];
		}
		else if(id < 150) {
			return SourcesManager.Instance.himi_item_name[id-100];
		}
		else if(id < 200) {
			return String.Empty; /* 萝莉因为是单数 所以没有单位*/
		}
		else if(id < 255) {
			return String.Empty; /* Boss*/
		}
		else if(id < 300) {
			return SourcesManager.Instance.stage_item_name[id-255];
		}
		else if(id < 355) {
			return SourcesManager.Instance.stage_score_item_name[id-300];
		}
		else {
			return SourcesManager.Instance.stage_object_name[id-355];
		}
	}
}
