/*
 * Checks the server for a newer app version and offers the download. HTTP is a singleton whose
 * coroutines send a request and report to an INetWorkEvent, with FAIL and the error text or
 * SUCCESS and the response body. VersionUpdata.Update runs the check on the given MonoBehaviour,
 * using the app version and channel from native calls. OnEvent and then the alert's OnMessage
 * decide the byte callback. It gets 1 when the download is chosen, and 0 when there is no network,
 * the request fails, no update is offered or the update is declined.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
public class HTTP
{
	public const string abcdefg = "http://api.game-updates.example/";
	private HTTP()
	{
		
	}
	public static readonly HTTP instance = new HTTP();
	public IEnumerator GetVersion(string channel, INetWorkEvent recv)
	{
		WWWForm form = new WWWForm();
		form.AddField("channel", channel);
		WWW w = new WWW(HTTP.abcdefg + Config.Instance.updata_script_dir, form);
		// Yielding the WWW suspends the coroutine until the request finishes.
		yield return w;
		if (w.error != null)
		{
			recv.OnEvent(Config.Code.FAIL, w.error);
		}
		else
		{
			recv.OnEvent(Config.Code.SUCCESS, w.text);
		}
	}
	public IEnumerator UpdateVersion(string channel, string version, INetWorkEvent recv)
	{
		WWW w = new WWW(string.Concat(new string[]
		{
			"http://api.game-updates.example/index.php?r=game/upgrade&appid=YOUR_APP_ID&channelid=",
			channel,
			"&version=",
			version
		}));
		yield return w;
		if (w.error != null)
		{
			recv.OnEvent(Config.Code.FAIL, w.error);
		}
		else
		{
			recv.OnEvent(Config.Code.SUCCESS, w.text);
		}
	}
	
}
public class VersionUpdata : INetWorkEvent, AlertBoxMessageCallBack
{
	private WWW update_net;
	private MonoBehaviour _mono;
	private Action<byte> _callback;
	private string new_version;
	private string download_url;
	private string channel;
	private string gameName;
	public void Update(MonoBehaviour mono, Action<byte> callback)
	{
		this._mono = mono;
		this._callback = callback;
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			string text = "1.0.0";
			IPAScript instance = IPAScript.GetInstance();
			text = instance.JNIMethodGetString("GetAppVersion", new object[0]);
			this.channel = instance.JNIMethodGetString("GetChannel", new object[0]);
			this._mono.StartCoroutine(HTTP.instance.UpdateVersion(this.channel, text, this));
		}
		else
		{
			// Without network the callback gets 0 at once and no request is made.
			this._callback(0);
		}
	}
	public void OnEvent(Config.Code code, object netparams = null)
	{
		if (code == Config.Code.FAIL)
		{
			this._callback(0);
			return;
		}
		string json = (string)netparams;
		JSONClass asObject = JSONNode.Parse(json).AsObject;
		// A nonzero code signals a new version, and its download address is read from result.url.
		// An alert opens with this object as its listener, so the choice comes back through
		// OnMessage.
		if (asObject["code"].AsInt != 0)
		{
			JSONClass asObject2 = asObject["result"].AsObject;
			this.download_url = asObject2["url"].ToString();
			this.gameName = "哆啦A梦快跑";
			ArrayList arrayList = new ArrayList();
			arrayList.Add(this.gameName + "新版本己经上线,\n请更新最新版本!");
			arrayList.Add(this);
			WindowManager.GetInstance().OpenWindow(Config.WindowKey.ALERT, arrayList, false, null, null, null);
		}
		else
		{
			this._callback(0);
		}
	}
	public void OnMessage(int selected)
	{
		// Choice 0 reports 0, and choice 1 reports 1 and then starts the native APK download. Any
		// other value does nothing.
		if (selected != 0)
		{
			if (selected == 1)
			{
				this._callback(1);
				IPAScript.GetInstance().JNIMethod("DownLoadAPK", new object[]
				{
					this.download_url
				});
			}
		}
		else
		{
			this._callback(0);
		}
	}
	private IEnumerator loadNewVersionUrl(string url)
	{
		this.update_net = new WWW(url);
		yield return this.update_net;
		if (this.update_net.isDone)
		{
			// The file name keeps the slash found by LastIndexOf, so a url ending in /game.apk is
			// written to /mnt/sdcard//game.apk.
			FileStream fileStream = File.Open("/mnt/sdcard/" + url.Substring(url.LastIndexOf('/')), FileMode.Create);
			if (fileStream != null)
			{
				fileStream.Write(this.update_net.bytes, 0, this.update_net.bytes.Length);
				fileStream.Flush();
				fileStream.Close();
				fileStream.Dispose();
				this.update_net = null;
				IPAScript.GetInstance().JNIMethod("InstallNewVersion", new object[]
				{
					url
				});
			}
		}
	}
}
