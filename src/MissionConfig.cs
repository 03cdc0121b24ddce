/*
 * Builds the mission map model for level select from Configer lookups. Load waits for the WWW read
 * of mission_config.json from the streaming assets path, then calls parseData and the optional
 * callback. InitData builds the same structure, but it takes the map width from config and unlocks
 * mission 0. Both build exactly one map with mission_count missions, and each mission gets a name,
 * a map position, an energy cost, a type and two star targets.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
/**
 * 数据解析类，从文件中读取关卡地图数据
 * 
 * **/
public class MissionConfig
{
	public delegate void CallBack ();
	/// <summary>
	/// Indexed by map id; MissionList and MissionItem read item_info from it by part and item
	/// index, so it must be built before they start.
	/// </summary>
	public MissionData[] mission_maps;
	//---------------------------
	public static readonly MissionConfig Single=new MissionConfig();
	/**
	 * 去从本地配置文件中读取配置数据目的返回解析后jsonObject
	 * **/
	public System.Collections.IEnumerator Load( CallBack onLoaded)
	{
		WWW www = new WWW (VTools.GetStreamingAssetsPath()+"mission_config.json");
		yield return www; 
		parseData(www.text);
		if (onLoaded!=null)
				onLoaded ();
	}
	/**
	 * 初始化关卡列表数据
	 * **/
	public void InitData()
	{
		int map_length=1;
		mission_maps=new MissionData[map_length];//创建一地图数据
		for(int i=0;i<map_length;i++)
		{
			MissionData map_data=new MissionData();
			map_data.map_id=i;
			map_data.map_width=(int)Configer.GetConfig("map_地图长度.i");
			int mission_length=(int)Configer.GetConfig("mission_count");//获取一个地图有多少子关卡数
			map_data.item_info=new MissionItemInfo[mission_length];//创建子关卡数 item_info 保存子关卡数数据
			for(int j=0;j<mission_length;j++)	//创建子关卡数据
			{
				MissionItemInfo itemInfo=new MissionItemInfo();
				// Config keys use the 1-based mission number, so mission index 0 reads the keys
				// for mission 1.
				string label="mission_关卡"+(j+1);
				itemInfo.name=Configer.GetConfig(label+"_关卡名.st").ToString();
				itemInfo.part=map_data.map_id;
				itemInfo.level=j;
				string label2="map_关卡"+(j+1);
				itemInfo.pos=new Vector3((int)Configer.GetConfig(label2+"_x.i"),(int)Configer.GetConfig(label2+"_y.i"));//设置子关卡在小地图上的显示坐标
				itemInfo.useEnergy = (int)Configer.GetConfig(label+"_所需豆沙包.i");	//所需豆沙包数
				itemInfo.type=(MissionItemInfo.Type)(int)Configer.GetConfig(label+"_类型.b");//设置关卡类型
				
				
				int target_cdt1=(int)Configer.GetConfig(label+"_2星条件类型.i");
				int target_cdt3=(int)Configer.GetConfig(label+"_3星条件类型.i");
				// target[0] is the 2-star condition and target[1] the 3-star one, each stored as
				// (condition type, required value) in x and y.
				itemInfo.target=new Vector2[2];
				itemInfo.target[0]=new Vector2(target_cdt1,(int)Configer.GetConfig(label+"_2星数量.i"));
				itemInfo.target[1]=new Vector2(target_cdt3,(int)Configer.GetConfig(label+"_3星数量.i"));
				
				// When both stars share a condition type, only the 3-star text is listed, so
				// finishTargetList holds one or two entries.
				if(target_cdt1==target_cdt3)
				{
					itemInfo.finishTargetList.Add (makeConditionString(target_cdt3,(int)itemInfo.target[1].y));
				}else{
					itemInfo.finishTargetList.Add (makeConditionString(target_cdt1,(int)itemInfo.target[0].y));
					itemInfo.finishTargetList.Add (makeConditionString(target_cdt3,(int)itemInfo.target[1].y));
				}
				map_data.item_info[j]=itemInfo;
				// indexs is static and is not cleared here, so each build appends another (map,
				// mission) pair per mission.
				MissionData.indexs.Add(new Vector2(i,j));
			}
			mission_maps[i]=map_data;
		}
		// State 0 shows as locked in MissionItem, so raising mission 0 to state 1 makes the first
		// level selectable.
		if(SourcesManager.Instance.GetMissionState(0)==0)
			SourcesManager.Instance.SetMissionState(0,1);
	}
	
	private void parseData(string src)
	{
		int map_length=1;
		mission_maps=new MissionData[map_length];//创建一地图数据
		for(int i=0;i<map_length;i++)
		{
			MissionData map_data=new MissionData();
			map_data.map_id=i;
			// Here the width is a fixed 1136; MissionList adds it to the x position of the next
			// map part.
			map_data.map_width=1136;
			int mission_length=(int)Configer.GetConfig("mission_count");
			map_data.item_info=new MissionItemInfo[mission_length];//创建子关卡数 item_info 保存子关卡数数据
			for(int j=0;j<mission_length;j++)	//创建子关卡数据
			{
				MissionItemInfo itemInfo=new MissionItemInfo();
				
				string label="mission_关卡"+(j+1);
				itemInfo.name=Configer.GetConfig(label+"_关卡名.st").ToString();
				itemInfo.part=map_data.map_id;
				itemInfo.level=j;
				string label2="map_关卡"+(j+1);
				itemInfo.pos=new Vector3((int)Configer.GetConfig(label2+"_x.i"),(int)Configer.GetConfig(label2+"_y.i"));//设置子关卡在小地图上的显示坐标
				itemInfo.useEnergy = (int)Configer.GetConfig(label+"_所需豆沙包.i");	//所需豆沙包数
				itemInfo.type=(MissionItemInfo.Type)(int)Configer.GetConfig(label+"_类型.b");//设置关卡类型
				
				int target_cdt1=(int)Configer.GetConfig(label+"_2星条件类型.i");
				int target_cdt3=(int)Configer.GetConfig(label+"_3星条件类型.i");
				itemInfo.target=new Vector2[2];
				itemInfo.target[0]=new Vector2(target_cdt1,(int)Configer.GetConfig(label+"_2星数值.i"));
				itemInfo.target[1]=new Vector2(target_cdt3,(int)Configer.GetConfig(label+"_3星数值.i"));
				
				if(target_cdt1==target_cdt3)
				{
					itemInfo.finishTargetList.Add (makeConditionString(target_cdt3,(int)itemInfo.target[1].y));
				}else{
					itemInfo.finishTargetList.Add (makeConditionString(target_cdt1,(int)itemInfo.target[0].y));
					itemInfo.finishTargetList.Add (makeConditionString(target_cdt3,(int)itemInfo.target[1].y));
				}
				
				map_data.item_info[j]=itemInfo;
				MissionData.indexs.Add(new Vector2(i,j));
			}
			mission_maps[i]=map_data;
		}
	}
	private string makeConditionString(int cdt,int value)
	{
		// Condition type 0 reads the description for condition 1, and the value fills that text's
		// {0} placeholder.
		return string.Format(Configer.GetConfig("mcdt_条件"+(cdt+1)+"_描述.st").ToString(), value);
	}
}

public class MissionData
{
	public int map_id;
	public int map_width;
	public MissionItemInfo[] item_info;
	public static List<UnityEngine.Vector2> indexs= new List<UnityEngine.Vector2>();
}

public class MissionItemInfo
{
	public enum Type
	{
		RUN,
		FLY,
		BOSS
	}
	
	public int part;
	public int level;
	public Type type;
	public Vector2[] target;
	public int useEnergy=1;
	public string name=string.Empty;
	public Vector3 pos=Vector3.zero;
	public List<string> finishTargetList = new List<string>();
}
