/*
 * Window for the tutorial level entry; its lifecycle overrides defer to Window. LearnTutorials
 * starts a game through the main screen's shop and closes the current window.
 */
using UnityEngine;

/*
教程窗体的注册协议，通过将需要公用组件的单个或成对UILIst与UIItem绑定在窗体脚本的成员变量中，子窗口被初始化时将自动与列表绑定(方法为在窗体父类Window方法Awake中进行子类寻找)，需要在OnStart接口中实例化
因为新手关卡只是点击进入并播放教程，比较简单所以在这里并没有绑定UIList文件夹中的组件
*/
public class TutorialsWindow : Window
{
	public UIButtonMessage nextStep;
	public BoxCollider clickRect;

	public TutorialsWindow ()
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
		//继承窗体关闭
		base.Close ();
	}

	public void LearnTutorials()
	{
		// Requires a Main component on the current state content.
		Main m = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
		m.shop.GameStart();
		WindowManager.GetInstance().CloseWindow(false);
	}
}
