/*
 * Window holding the daily task list; its lifecycle overrides only defer to Window. Refresh
 * rebuilds the list from current SourcesManager data, so the list field must be assigned.
 */
using UnityEngine;

/*
每日任务及成就窗体的注册协议，通过将需要公用组件的成对UILIst与UIItem绑定在窗体脚本，在需要使用List时通过Window基类里的方法Awake方法寻找并注册窗体所包含的UIList
注意：但并不是List里的组件的Awake时就已经注册，如果需要注册则需要定义好UIList的主体继承类，同时将组件中的UIItem封装在定义的主体类中，这是为了避免私有数据被其他List操作。
另附：若窗体本身是一个List，则直接跟随继承窗体即可
*/
public class TaskWindow : Window
{
	public TaskList list;

	public TaskWindow ()
	{
	}

	protected override void OnStart (){
		base.OnStart ();
	}
	
	public override void Open ()
		
	{
		//继承窗体打开
		base.Open ();
	}
	
	//关闭作为缓冲期的关闭接口，在这里放入窗体的播放关闭动画等操作，动画播放完毕则应该调用Close方法
	public override bool BeginClose ()
	{
		return base.BeginClose ();
	}
	
	//窗体最终关闭接口，动画播放完毕时调用该方法
	public override void Close ()
	{
		base.Close ();
	}

	public void Refresh(){
		list.Refresh ();
	}
}
