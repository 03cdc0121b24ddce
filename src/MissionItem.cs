/*
 * Drives one level node on the mission select map. MissionList calls InitItem to store the level
 * and the highest reached level, and to turn the saved mission state into result (state 1
 * playable, above 1 cleared, otherwise locked). It then sets part_index and item_index. Start
 * reads the mission type and sets the visible icons, and Update keeps the background action, frame
 * and star sprite in step with that state.
 */
using System;
using UnityEngine;
/**
 * 选关地图子关卡挂在脚本
 * **/
public class MissionItem : MonoBehaviour
{
	public XNSprite spriteItemBG;//子关卡背景指示
	public XNSprite spriteItemLock;//子关卡锁住时的指示
	public XNSprite MissionStar;//关卡通关星级显示
	public GameObject boss_icon;//关卡的类型
	public UILabel labelLevelText;//默认子关卡数字显示数字文本
	public UITexture path_tex;//子关卡标记连接路径
	public Transform path_tf;
	public Transform self_tf;
	public UIButton btn;
    
	[HideInInspector]
	public int part_index;
	[HideInInspector]
	public int item_index;
	
	private bool isBossStage=false;
	private bool isShowStageNum=false;
	
	private int star;
	private int bg_frame;
	
	private int _finish_level_max=0;
	private int _level=0;

	//result:0:可挑战状态 1:已挑战状态 2：未解锁状态
	private int result=2;
	
	/// <summary>
	/// Both tables are indexed by result: the background action and lock visibility for playable,
	/// cleared and locked, in that order.
	/// </summary>
	private static int[] bg_action = new int[]{104,34,33};
	private static bool[] lock_visi = new bool[]{false,false,true};
	
	void Start(){
		InitData();
	}
	
	public void InitData()
	{
		isBossStage = MissionConfig.Single.mission_maps [part_index].item_info [item_index].type == MissionItemInfo.Type.BOSS;
		isShowStageNum = !lock_visi [result] && !isBossStage;
		bg_frame = isBossStage ? 1 : 0;
		boss_icon.SetActive (!lock_visi [result] && isBossStage);
		labelLevelText.gameObject.SetActive (isShowStageNum);
		if(isShowStageNum){
			labelLevelText.text = (_level + 1).ToString();
		}
		MissionStar.gameObject.SetActive (result == 1);
	}
	
	/**标记为第几个:__finish_levels 和目前为第几个关卡:_level 【用于显示选择关卡的箭头位置】**/
	public void InitItem(int finishLevelMax,int level)
	{
		_finish_level_max=finishLevelMax;
		_level = level;
		if(spriteItemBG == null){
			return;
		}
		star = SourcesManager.Instance.GetMissionState (_level);
		if(star == 1){
			result = 0;
		} else if(star > 1){
			result = 1;
		} else{
			result = 2;
		}
	}
	
	public void SetPath(Transform nexttf){
		if (nexttf != null) {
			Vector2 delta = (Vector2)(nexttf.position - self_tf.position);
			path_tf.localRotation = Quaternion.FromToRotation ((Vector2)Vector2.up, delta);
			// The path texture has two halves: the left half is used while the next level is below
			// the finished maximum, and the right half otherwise. For example, with
			// _finish_level_max 3, level 1 gets u 0 and level 2 gets u 0.5.
			path_tex.uvRect = new Rect(_level + 1 < _finish_level_max ? 0 : 0.5f,0,0.5f,1);
			// The path length follows the world distance to the next node, times 320.
			path_tex.height = (int)(delta.magnitude * 320);
		} else {
			path_tex.gameObject.SetActive(false);
		}
	}
	
	public void Update()
	{
		if(spriteItemBG != null) {
			if (spriteItemBG.Action != bg_action [result]) {
				spriteItemBG.Action = bg_action [result];
			}
			if(star != 1 && spriteItemBG.SequenceFrame != bg_frame){
				spriteItemBG.SequenceFrame = bg_frame;
			}
		}
		
		if(_level != MissionList.currentSelectLevel()){
			if(boss_icon.activeSelf){
				boss_icon.SetActive(false);
			}
		}
		
		if(star >= 2){
			int new_star = star - 2;
			if(MissionStar.SequenceFrame != new_star){
				MissionStar.SequenceFrame = new_star;
			}
		}
	}
	/**选择关卡之后，执行回调**/
	public void OnClickItemDown()
	{
		if(MissionList.EvtLevelMode_SelectLevel != null )
		{
			boss_icon.SetActive (!lock_visi[result] && isBossStage);
			DataBase.Instance.SaveCustom(MissionList.savekey, _level);
			MissionList.EvtLevelMode_SelectLevel (_level);
		}
	}
}
