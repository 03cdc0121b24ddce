/*
 * Drives the beginner tutorial step by step from configuration. ShowTutorials spawns the lock
 * control prefab under the window root, attaches this component and wires the finger and dialog
 * clicks; Start then runs the first step. Each step advances the saved counter, then either opens
 * a configured window or runs a named command. It also moves the finger and dialog to their
 * configured positions, and the object destroys itself once the counter reaches the total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

//新手教程
public class Tutorials : MonoBehaviour {

	//UIWindow管理器
	private WindowManager wMgr;
	
	//手指
	private GameObject finger;
	//对话区域
	private GameObject textArea;
	//对话文字
	private UILabel textContent;
	
	private static Dictionary<string,int> jp;

	void Awake() {
		//获取UIWindow管理器
		wMgr = WindowManager.GetInstance();
	}

	// Use this for initialization
	void Start () {
		step();
	}

	public static void ShowTutorials()
	{
		GameObject part_ctrl = (GameObject)GameObject.Instantiate(Resources.Load("perfab/lock_ctrl"));
		Transform part_ctrl_trfm = part_ctrl.transform;
		part_ctrl_trfm.parent = WindowManager.GetInstance().root;
		part_ctrl_trfm.localPosition = Vector3.zero;
		part_ctrl_trfm.localScale = Vector3.one;
		Tutorials tut = part_ctrl.AddComponent<Tutorials>();
		TutorialsUI tut_ui = part_ctrl.GetComponent<TutorialsUI>();
		tut.finger = tut_ui.finger;
		tut.textArea = tut_ui.textArea;
		tut.textContent = tut_ui.text;
		UIEventListener.Get(tut_ui.finger).onClick = tut.ClickStep;
		UIEventListener.Get(tut_ui.textArea).onClick = tut.NextStep;
	}

	public static bool isFinished()
	{
		// Counts as finished only when the saved step equals the configured total exactly.
		int step = (byte)DataRWiter.GetData("dr_教程_步骤");
		int maxStep = (int)Configer.GetConfig("tutorials_总步骤数.i");
		return step == maxStep;
	}

	//点击对话框进入下一步
	public void NextStep(GameObject go){
		//手指出现时不处理此次点击
		if (finger.activeSelf) {
			return; 
		}
		// Saving before step stores the counter as advanced by the previous step; the increment
		// made below is written at the next click.
		DataRWiter.instance.SaveData( "dr" );
		step ();
	}

	//点击手指进入下一步
	public void ClickStep(GameObject go){
		DataRWiter.instance.SaveData( "dr" );
		step ();
	}

	//进入新一步
	private void step(){
		// The counter is stored as a byte, so it can count at most 255 steps.
		int step = (byte)DataRWiter.GetData("dr_教程_步骤");
		int maxStep = (int)Configer.GetConfig("tutorials_总步骤数.i");
		//判断还有没有下一步
		if (step < maxStep) {
			DataRWiter.SetData("dr_教程_步骤",(byte)(step + 1));
			// Config rows use the value before the increment, so a counter of 0 reads step 0's
			// config while the counter becomes 1.
			string label = "tutorials_步骤" + step;
			//进入新窗口
			int wid = (int)Configer.GetConfig(label + "_窗口.i");
			// A window id of 0 or more opens that window; a negative id makes this step run the
			// command below instead.
			if(wid >= 0){
				Config.WindowKey wkey = (Config.WindowKey)wid;
				// Nothing opens if that window is already the current one.
				if (wMgr.CurrentWindow () != wkey) {
					if (wkey == Config.WindowKey.MISSION) {
						// The mission window opens on top of the mission mode window, which is
						// opened first if needed, and it receives 0 and the step's parameter.
						if (wMgr.CurrentWindow () != Config.WindowKey.MISSION_MODE) {
							wMgr.OpenWindow (Config.WindowKey.MISSION_MODE,null,false);
						}
						wMgr.OpenWindow (wkey,new System.Collections.ArrayList(){0,Configer.GetConfig(label + "_参数.i")},(bool)Configer.GetConfig(label + "_蒙板.bl"));
					} else {
						wMgr.OpenWindow (wkey,null,(bool)Configer.GetConfig(label + "_蒙板.bl"));
					}
				}
			}
			//进入新指令
			else{
				string cmd = (string)Configer.GetConfig(label + "_执行.st");
				// The buy and game-start commands call into m, so they need a Main component on
				// the current state.
				Main m = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
				switch(cmd){
				case "空指令":
					//没有指令
					break;
				case "主菜单界面":
					WindowManager.GetInstance().CloseWindow(true);
					break;
				case "道具商店":
					//进入无尽模式
					m.InfinityMode();
					break;
				case "购买道具":
					SourcesManager.Instance.BuyShopItem((ushort)(int)Configer.GetConfig(label + "_参数.i"),1);
					m.RefreshShop();
					break;
				case "闯关模式":
					m.GameStart(MGameType.MissionMode, (int)Configer.GetConfig(label + "_参数.i"));
					// Destroy takes effect later in the frame, so the finger and dialog code below
					// still runs for this step.
					Destroy(gameObject);
					break;
				case "无尽模式":
					m.GameStart(MGameType.Normal, 0);
					Destroy(gameObject);
					break;
				}
			}
			//手指状态
			bool finger_active = (bool)Configer.GetConfig(label + "_指坐标_显示.bl");
			finger.SetActive(finger_active);
			if (finger_active) {
				Vector3 v = new Vector3(
					(int)Configer.GetConfig(label + "_指坐标_x.i"),
					(int)Configer.GetConfig(label + "_指坐标_y.i"));

				// Tweens over 0.3 seconds from the current spot instead of jumping.
				HOTween.To(finger.transform, 0.3f, new TweenParms().Prop("localPosition", v));
			}
			
			//对话框状态
			bool textArea_active = (bool)Configer.GetConfig(label + "_对话框_显示.bl");
			textArea.SetActive (textArea_active);
			if (textArea_active) {
				Vector3 v = new Vector3(
					(int)Configer.GetConfig(label + "_对话框_x.i"),
					(int)Configer.GetConfig(label + "_对话框_y.i"));
				HOTween.To(textArea.transform, 0.3f, new TweenParms().Prop("localPosition", v));
				textContent.text = (string)Configer.GetConfig(label + "_对话框_内容.st");
			}
		}
		else{
			// Once the counter reaches the total, the overlay removes itself.
			Destroy(gameObject);
		}
	}
}
