/*
 * Settings window whose buttons open other windows through WindowManager. Closing it saves the
 * settings unless the game runs offline.
 */
using UnityEngine;
using System.Collections;


public class SettingWindow : Window {	
	private WindowManager wMgr;

	protected override void OnStart () {
		// wMgr is set before base.OnStart and is used by the Open… handlers.
		wMgr = WindowManager.GetInstance();
		base.OnStart ();
	}

	public override void Open () {
		base.Open ();
	}
	
	public override bool BeginClose () {
		return base.BeginClose ();
	}
	
	public override void Close () {
		if (!Config.Instance.off_line) {
			SourcesManager.Instance.SaveSettings();
		}
		base.Close ();
	}
	
	public void OpenTutorials () {
	}
	
	public void OpenGiftCDkey () {
		wMgr.OpenWindow(Config.WindowKey.GIFT_CDKEY, null, false);
	}
	
	public void OpenAbout () {
		ArrayList parmas = new ArrayList ();
		// The alert text is a fixed prefix plus the string returned by the native call, passed as
		// the ALERT window's first parameter.
		string version = "1.0.0";
		version = IPAScript.GetInstance().JNIMethodGetString("GetAppVersion");
		parmas.Add("哆啦A梦跑酷v"+version);
		wMgr.OpenWindow(Config.WindowKey.ALERT, parmas, false);
	}
	
	public void OpenQandA () {
		wMgr.OpenWindow(Config.WindowKey.Q_AND_A, null, false);
	}
	
	public void OpenFeedback () {
	}
}
