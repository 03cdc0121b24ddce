/*
 * Claims the reward of one daily task by id. It marks the task's slot as claimed, lowers the saved
 * claimable count and saves. It then grants the configured reward, refreshes the task window if it
 * is current, shows the reward window and refreshes the main screen.
 */
using UnityEngine;

public class TaskReowrdCmd{
	private int id;
	public TaskReowrdCmd(int id){
		this.id = id;
	}

	public void Get(){
		string path = "task_" + id;
		int reword = (int)Configer.GetConfig (path + "_奖励类型.i");
		int count = (int)Configer.GetConfig (path + "_奖励数量.i");
		DataRWiter.SetData ("everyday_每日任务_" + SourcesManager.Instance.GetTaskIndexByID (id) + "_内容_是否完成", true);
		// Balances the increment that CheckTaskCondition made when this task first reached its
		// goal.
		short des = (short)DataRWiter.GetData ("everyday_可领取_数量");
		DataRWiter.SetData ("everyday_可领取_数量", (short)(des - 1));
		DataRWiter.instance.SaveData ("everyday");
		RewordDataRefresh.Execute(new int[,]{{reword , count}});
		TaskWindow w = WindowManager.GetInstance().GetCurrentWindowInstance().GetComponent<TaskWindow>();
		if(w != null){
			w.list.Refresh();
		}
		WindowManager.GetInstance().OpenWindow(Config.WindowKey.SHOW_GET,new System.Collections.ArrayList(){1,reword,count},false);
		Main m = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
		if(m != null){
			m.RefreshFundUI();
			m.RefreshEnergyVisi();
			m.RefreshShop();
			m.task_red_mark.Refresh();
		}
	}
}
