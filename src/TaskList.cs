/*
 * UI list for daily tasks. TaskList sizes itself from SourcesManager's task count, and the UIList
 * base calls ResetItem so that each TaskItem binds its auto-set widgets to one task index and
 * refreshes them. Items read their text and state from SourcesManager by that index instead of
 * being given values.
 */
using UnityEngine;

/*
每日任务的UI注册协议，即需要绑定一个UIList脚本，并绑定每项UIItem脚本或直接将item脚本注册至UIList脚本的集合中，并实现好InitData及ResetItem方法
*/

//任务项item
public class TaskItem : UIListitem{

	//内容
	public AutoSetLable content;//自动设置Lable脚本，因为游戏特殊性对Label的text操作模式为：将数据存放于本地，然后Lable再本地取数据，而不是给Label直接赋值
	//进度
	public AutoSetLable progress;
	//所获奖励
	public AutoSetLable  reword_count;
	//退镖子控件
	public AutoSetButtonLogic getreowrd;
	//退镖按钮状态
	public AutoSetSpriteAction getreword_btn_state;//自动设置Sprite集，会自动载入SourcesManager.Instance中的相关Texture
	//成就项背景
	public AutoSetXNSpriteOnIcon bg;
	//奖励类型
	public AutoSetSpriteAction reword;
	
	private int index;
	//重置数据
	public void ResetData(int index){
		this.index = index;
		SourcesManager sm = SourcesManager.Instance;
		content.arg = index;
		bg.arg = index;
		progress.arg = index;
		reword_count.arg = index;
		getreowrd.arg = index;
		// Picks sprite action 6 once progress has reached the goal value, and 7 before that.
		getreword_btn_state.action = sm.GetTaskProgress (index) >= sm.GetTaskFinished (index) ? 6:7;
		reword.action = sm.GetTaskReword (index);
		content.Refresh();
		bg.Refresh();
		progress.Refresh();
		reword_count.Refresh ();
		// The claim button is hidden once GetTaskState returns true for this index.
		getreword_btn_state.gameObject.SetActive (!sm.GetTaskState(index));
	}
}

//任务List
public class TaskList : UIList{
	/// <summary>
	/// The number of visible lines comes from the same config value that sets the daily task count.
	/// </summary>
	private void Start(){
		list_showline_max = (int)Configer.GetConfig ("data_系统_每日任务最大数.b");
		Refresh ();
	}

	//初始化数据，该操作的目的是识别UI是否能够被绘制在屏幕上，以及进行先行的排布
	public void InitData(){
		base.InitData();
	}
	
	//重置item数据，可以将预先放置在屏幕内的item通过调用ResetItemData方法进行数据(在这里也就是content数据)的重置，并刷新
	public override void ResetItem (UIListitem item, int index)
	{
		(item as TaskItem).ResetData (index);
	}

	public void Refresh(){
		total = SourcesManager.Instance.GetTaskListLen ();
		// With no tasks, Init and InitData are skipped and the existing items stay as they were.
		if(total > 0){
			Init ();
			InitData();
		}
	}
}
