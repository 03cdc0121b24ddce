/*
 * Level-select window that lines itself up with the Main screen and hides Main's second gift icon
 * while open. CloseSelf shows the icon again, and Close saves the map scroll position first.
 */
using UnityEngine;

/**
 * 日常窗口->探险窗口，用于进入探险地图选关的窗体界面**/
public class MissionModeWindow : Window
{
	public MissionList list;
	public AutoSetLable total_star;
	protected override void OnStart ()
	{
		base.OnStart ();
		total_star.Refresh ();
		Main m = StateManager.GetInstance ().GetCurrentStateContent ().GetComponent<Main> ();
		m.gift_icon [1].SetActive (false);
		Transform main_tran = m.transform;
		Transform win_tran = transform;
		win_tran.localPosition = main_tran.localPosition;
	}
	
	public override void Open ()
	{
		base.Open ();
	}
	
	public override void CloseSelf ()
	{
		base.CloseSelf ();
		Main m = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
		m.gift_icon[1].SetActive (true);
	}
	
	public override bool BeginClose ()
	{
		return base.BeginClose ();
	}
	
	public override void Close ()
	{
		list.SavePos ();
		base.Close ();
	}
}
