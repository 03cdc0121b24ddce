/*
 * Builds the scrolling mission map: one MissionPart per map, placed side by side by map width, and
 * one MissionItem per mission at its configured position, each joined to the next by a path.
 * Selection runs through the static EvtLevelMode_SelectLevel event that MissionItem raises.
 * OnSelectLevel ignores levels whose state is 0, tweens the selection arrow and may open the
 * mission window. The selected level and the map offset are static, so they carry over between
 * instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionList : MonoBehaviour{
	
	public delegate void Event_Mission_SelectLevel(int level,bool openwindow=true);
	public static Event_Mission_SelectLevel EvtLevelMode_SelectLevel;
	
	private static int mCurrentSelectLevel;
	private int mFinishLevelMax;
	
	private List<UILabel> mlabel_finishTargetValueList=new List<UILabel>();

	public UIPanel panel;
	public UIGrid grid;
	public UILabel label_missionName;
	public UILabel label_useEnergyValue;
	public UILabel label_challengeCountValue;
	public UILabel Prefab_label_finishTargetValue;
	public Transform trans_finishTargetText;
	
	private Dictionary<int, MissionItem> mLevelItemList = new Dictionary<int,MissionItem>();
	[SerializeField]
	private Transform transSelectSprite;
	
	private MissionPart[] mMissionPartList;

	private Transform self_tf;

	private static int current_selected;

	private static int current_stage_map_offset = 100;

	public static string savekey = "selected_mission";

	public static int currentSelectLevel ()
	{
		return mCurrentSelectLevel;
	}

	public static void initCurrentSelectLevel (int currlvel)
	{
		if (currlvel < 0)
			mCurrentSelectLevel = 0;
		else
			mCurrentSelectLevel = currlvel;
	}

	void Awake ()
	{
		self_tf = transform;
		// mFinishLevelMax is still 0 at this point, so the selection starts at level 0 until init
		// finds the reached levels.
		mCurrentSelectLevel = mFinishLevelMax;
		EvtLevelMode_SelectLevel += OnSelectLevel;
	}

	void Start()
	{
		init();
	}
	
	private Vector3 target_offset=new Vector3(500,0);

	private void init()
	{
		MissionPart prefab = Resources.Load<MissionPart>("perfab/mission_part");
		MissionItem itemPrefab = Resources.Load<MissionItem>("perfab/mission_item");
		MissionData[] missionlist = MissionConfig.Single.mission_maps; 
		int total = SourcesManager.Instance.GetMissionTotal();
		int length = missionlist.Length;//地图数
		int stage_left = 0;
		
		mMissionPartList = new MissionPart[length];
		MissionItem lastItem = null;
		
		//根据本地地图关卡数据设置此游戏共有多少数据
		int total_stage = 0;
		for(int i = 0; i < length; i++){
			total_stage += missionlist[i].item_info.Length;
		}
		for(int i = 0; i < length; i++)
		{
			//初始化选择大关 对应的大厅
			mMissionPartList[i] = Instantiate(prefab) as MissionPart;
			Transform t = mMissionPartList[i].transform;
			t.parent = self_tf;
			t.localPosition = new Vector3(stage_left,0,0);
			t.localScale = Vector3.one;
			stage_left += missionlist[i].map_width;
			
			
			int curLength = missionlist[i].item_info.Length;
	
			SourcesManager sMgr = SourcesManager.Instance;
			for(int j = 0; j < curLength; j++)
			{
				MissionItemInfo current_info = missionlist[i].item_info[j];
				// Missions are walked in order, so the last one with state 1 or more becomes the
				// finished maximum; it is selected only while it is below SourcesManager's total.
				if(sMgr.GetMissionState(current_info.level) >= 1)
				{
					mFinishLevelMax = missionlist[i].item_info[j].level;
					if(mFinishLevelMax < total){
						current_selected = mCurrentSelectLevel = mFinishLevelMax;
						current_stage_map_offset = 100;
					}
				}
				MissionItem itemScript = Instantiate(itemPrefab) as MissionItem;
				// The item stores the maximum found so far, not the final one, and SetPath later
				// uses that stored value to pick the path texture half.
				itemScript.InitItem(mFinishLevelMax,current_info.level);
				itemScript.part_index = i;
				itemScript.item_index = j;
				Transform t1 = itemScript.transform;
				t1.parent = t;
				t1.localPosition = current_info.pos - target_offset;
				t1.localScale = Vector3.one;
				if(lastItem != null){
					lastItem.SetPath(t1);
				}
				lastItem = itemScript;
				mLevelItemList.Add(current_info.level,itemScript);
			}
		}

		// This direct call uses openwindow false, so the arrow goes to the start level without
		// opening the mission window.
		OnSelectLevel (current_selected, false);
		if(mFinishLevelMax < total){
			// The map scrolls so the mission two before the selected one sits near the left edge.
			// For example, selected level 5 with that mission at x 900 gives 100 - (900 - 500) =
			// -300. Levels 0 to 2 use a fixed 600.
			if(current_selected > 2){
				current_stage_map_offset -= (int)(missionlist[0].item_info[current_selected - 2].pos.x - target_offset.x);
			} else {
				current_stage_map_offset = 600;
			}
		}

		self_tf.localPosition = new Vector3 (current_stage_map_offset, self_tf.localPosition.y);
		panel.clipOffset -= new Vector2 (current_stage_map_offset, 0);
	}
	
	private bool CanbeMoveLevel(int level)
	{
		if(SourcesManager.Instance.GetMissionState(level)==0)
		{
			return false;
		}
		
		return true;
	}

	private void InitArrowPos ()
	{
		MissionData[] datas = MissionConfig.Single.mission_maps;
		int parindex = mLevelItemList [current_selected].part_index;
		int itemindex = mLevelItemList [current_selected].item_index;
		MissionItemInfo info = datas [parindex].item_info [itemindex];
		float height_offset = info.type == MissionItemInfo.Type.BOSS ? 100 : 50;
		Vector3 target = mMissionPartList [parindex].transform.localPosition + info.pos + new Vector3 (0f, height_offset, 0f) - target_offset;
		Holoville.HOTween.HOTween.To (transSelectSprite, 0.3f, new Holoville.HOTween.TweenParms ().Prop ("localPosition", target));
	}
	/**处理选关按钮设置背景信息，设置关卡难度数据信息，播放动画调用选择按钮回调**/
	private void OnSelectLevel(int level,bool openwindow = true)
	{
		if(!CanbeMoveLevel(level))
		{
			return;
		}
		
		MissionData[] datas = MissionConfig.Single.mission_maps;
		current_selected = mCurrentSelectLevel = level;
		int parindex = mLevelItemList [mCurrentSelectLevel].part_index;
		int itemindex = mLevelItemList [mCurrentSelectLevel].item_index;
		MissionItemInfo info = datas [parindex].item_info [itemindex];
		float height_offset = info.type == MissionItemInfo.Type.BOSS ? 100 : 50;
		// The arrow sits above the node, 100 units for boss missions and 50 otherwise, offset by
		// the part's position and by target_offset.
		Vector3 target = mMissionPartList [parindex].transform.localPosition + info.pos + new Vector3 (0f, height_offset, 0f) - target_offset;
		Holoville.HOTween.HOTween.To (transSelectSprite, 0.3f, new Holoville.HOTween.TweenParms ().Prop ("localPosition", target));

		if(openwindow)
		{
			WindowManager.GetInstance().OpenWindow(Config.WindowKey.MISSION,new System.Collections.ArrayList(){parindex,itemindex},true);
		}
	}
	
	private void OnDestroy () {
		// The event is static, so without this a destroyed list would still receive selections.
		EvtLevelMode_SelectLevel -= OnSelectLevel;
	}

	public void SavePos(){
		// The scroll position is kept only once every mission has been reached; otherwise init
		// recomputes it from the selected level.
		if(mFinishLevelMax >= SourcesManager.Instance.GetMissionTotal()){
			current_stage_map_offset = (int)self_tf.localPosition.x;
		}
	}
	
}
