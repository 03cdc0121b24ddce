using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;

/// <summary>
/// 热更新
/// </summary>
public class HotUpdate {
	public MonoBehaviour actuator;

	//第一次导出sd卡数据信息和后来已经存储的sd卡数据信息
	private Dictionary<string, string[]> sdDataInfo;

	private string severUrl="ftp://127.0.0.1";

	public HotUpdate(MonoBehaviour mono, string server){
		actuator = mono;
		sdDataInfo = new Dictionary<string, string[]>();
		severUrl = server;
	}

	/* Event_OnAskCheckUpdateOn3G
	 * Event_OnAskCheckUpdateOnSdcardFileError
	 * Event_OnDownloadBegin
	 * Event_OnDownloadProgressChange
	 * Event_OnHotUpdateOver
	 */

	//正在使用3G网络是否需要检查更新
	public Action<string,Action<bool>> Event_OnAskCheckUpdateOn3G;

	//数据文件错误是否检查更新
	public Action<string,Action<bool>> Event_OnAskCheckUpdateOnSdcardFileError;

	//开始下载
	public Action Event_OnDownloadBegin;

	//下载进度变化
	public Action<float> Event_OnDownloadProgressChange;

	//检查完成
	public Action Event_OnHotUpdateOver;

	//开始下载
	public void CheckAndUpdate(){
		switch (Application.internetReachability) {
		case NetworkReachability.NotReachable:
			{
				actuator.StartCoroutine(CheckUpdateForLocal());
			}
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			{
				if(Event_OnAskCheckUpdateOn3G != null)
					Event_OnAskCheckUpdateOn3G("你现在正处于运营商网络,下载更新可能会产生流量费用,是否需要检查更新?", (need)=>{
							if(need)
								actuator.StartCoroutine(CheckUpdateForNetwork());
							else
								actuator.StartCoroutine(CheckUpdateForLocal());
					});
			}
			break;
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			{
				actuator.StartCoroutine(CheckUpdateForNetwork());
			}
			break;
		}
	}

	//使用网络
	private IEnumerator CheckUpdateForNetwork(){
		//读取更新信息
		WWW www = new WWW(severUrl + "/U.txt");
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			//没有网络用本地文件
			actuator.StartCoroutine(CheckUpdateForLocal());
			yield break;
		}
		//解析
		string[] ss = www.text.Trim().Split('\n');
		string[,] waitUpdateInfo = new string[ss.Length, 4];
		int willUpdateCount = 0;
		www = null;
		bool needDownload = false;
		for (int i = 0 ; i < ss.Length ; i ++) {
			string[] sss = ss[i].Trim().Split(' ');
			if(sss.Length >= 3 && GetDataFilePath(sss[0]) != null){
				waitUpdateInfo[i,0] = sss[0];
				waitUpdateInfo[i,1] = sss[1];
				waitUpdateInfo[i,2] = sss[2];
				//检查的文件已经存在,如果存在,对比下描述文件的MD5
				string sdcardFilePath = GetDataFilePath(sss[0]);
				if(File.Exists(sdcardFilePath)&& GetSDcardFileMD5(sdcardFilePath) == sss[2]){
					//文件存在,并且和服务器描述文件的MD5匹配,不需要更新
					waitUpdateInfo[i,3] = "0";
				}else{
					needDownload = true;
					//有一个文件文件不存在或者不匹配
					string apkPath = GetAssetPathForWWW() + "/" + waitUpdateInfo[i,0];
					using(WWW w = new WWW(apkPath)){
						yield return w;
						if(string.IsNullOrEmpty(w.error)&&waitUpdateInfo[i,1] == GetMD5(w.bytes)){
							//apk里面可以直接获得更新文件
							waitUpdateInfo[i,3] = "1";
						}else{
							//apk里面文件不符合更新要求,需要从服务器获取
							waitUpdateInfo[i,3] = "2";
						}
						willUpdateCount++;
					}
				}
			}
		}
		if (needDownload && Event_OnDownloadBegin != null) {
			Event_OnDownloadBegin();
		}
		//进行更新
		int updateIndex = 0;
		string sdInfoString = string.Empty;
		int dowloadCount = waitUpdateInfo.GetLength (0);
		for (int i = 0 ; i < dowloadCount ; i ++) {
			if(waitUpdateInfo[i,3] == null)
				continue;
			//0的不更新
			if(waitUpdateInfo[i,3] != "0"){
				string path = waitUpdateInfo[i,3]=="1"?GetAssetPathForWWW():severUrl;
				path += "/"+waitUpdateInfo[i,0];
				//1的先复制,保证更新期间游戏能正常运行
				//2的直接更新
				using(WWW w = new WWW(path)){
					while(true){
						if(Event_OnDownloadProgressChange != null){
							float all = (float)i+w.progress;
							float div = all / (float)dowloadCount;
							if(Event_OnDownloadProgressChange != null)
								Event_OnDownloadProgressChange(div);
						}
						if(w.isDone)
							break;
						yield return 0;
					}
					if(!string.IsNullOrEmpty(w.error)){
						//下载失败,不覆盖本地文件,使用本地文件
						actuator.StartCoroutine(CheckUpdateForLocal());
						yield break;
					}
					using (FileStream fs = File.Create(GetDataFilePath(waitUpdateInfo[i,0]))) {
						fs.Write (w.bytes, 0, w.bytes.Length);
						fs.Close ();
					}
				}

				updateIndex++;
			}
			sdInfoString += waitUpdateInfo[i,0]+" "+waitUpdateInfo[i,1]+" "+waitUpdateInfo[i,2];
			if( i < waitUpdateInfo.GetLength(0) - 1 ) 
				sdInfoString+='\n';
		}

		//存储信息文件
		using (FileStream fs = File.Create(Application.persistentDataPath + "/info.txt")) {
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sdInfoString);
			fs.Write (bytes, 0, bytes.Length);
			fs.Close ();
		}

		if (Event_OnHotUpdateOver != null) {
			Event_OnHotUpdateOver();
		}
	}

	//数据现在豆本地
	private IEnumerator CheckUpdateForLocal(){
		bool needNetworkDown = false;
		//检查data数据是否OK
		bool sdhaveInfo = false;
		string[,] dataInfos = null;
		if(File.Exists(Application.persistentDataPath + "/info.txt")){
			sdhaveInfo = true;
			using(WWW w = new WWW(GetPersistentDataPathForWWW() + Path.DirectorySeparatorChar + "info.txt")){
				yield return w;
				string[] infoStrs = w.text.Trim().Split('\n');
				dataInfos = new string[infoStrs.Length, 3];
				for(int i = 0 ; i < infoStrs.Length ;i++){
					string[] onceInfoStr = infoStrs[i].Trim().Split(' ');
					dataInfos[i,0] = onceInfoStr[0];
					dataInfos[i,1] = onceInfoStr[1];
					dataInfos[i,2] = onceInfoStr[2];
				}
			}
			for(int i = 0; i < dataInfos.GetLength(0) ; i ++){
				using(FileStream ffs = new FileStream(Application.persistentDataPath + "/" + dataInfos[i,0], FileMode.Open)){
					int len = (int)ffs.Length;
					byte[] data = new byte[len];
					ffs.Read(data,0,len);
					ffs.Close();
					if(GetMD5(data)!=dataInfos[i,2]){
						needNetworkDown = true;
						break;
					}
				}
			}
		}
		if (needNetworkDown) {
			//弹框提示是否用网络更新数据?
			//结果
			//没数据:1.退出游戏.2.去网上更新
			//有数据:用sd卡里的数据,重新导出数据
			if(Event_OnAskCheckUpdateOnSdcardFileError != null)
				Event_OnAskCheckUpdateOnSdcardFileError("数据文件出错,需要从新下载,是否检查更新",(select)=>{
						if(select)
							actuator.StartCoroutine(CheckUpdateForNetwork());
						else
							Application.Quit();
				});
		} else {
			List<int> apkMoreSdList = new List<int>();
			List<int> sdMoreApkList = new List<int>();
			//读取apk内的info.txt
			string[,] apkdataInfos;
			using(WWW www = new WWW(GetAssetPathForWWW()+"/info.txt")){
				yield return www;
				string[] apkInfos = www.text.Trim().Split('\n');
				apkdataInfos = new string[apkInfos.Length, 3];
				for(int i = 0 ; i < apkInfos.Length ; i ++){
					string[] info = apkInfos[i].Trim().Split(' ');
					apkdataInfos[i,0] = info[0];
					apkdataInfos[i,1] = info[1];
					int li = apkdataInfos[i,0].LastIndexOf('/');
					apkdataInfos[i,2] = li == -1 ? apkdataInfos[i,0] : apkdataInfos[i,0].Substring(li+1);
				}
			}
			//比较2个info
			//检查apk存储位置
			if(sdhaveInfo){
				for(int i = 0 ; i < apkdataInfos.GetLength (0) ; i ++){
					for( int j = 0 ; j < dataInfos.GetLength (0) ; j++){
						if(apkdataInfos[i,0] == dataInfos[j,0]){
							if(int.Parse(apkdataInfos[i,1]) > int.Parse(dataInfos[j,1])){
								apkMoreSdList.Add(i);
							}else if(int.Parse(apkdataInfos[i,1])<int.Parse(dataInfos[j,1])){
								sdMoreApkList.Add(i);
							}
						}
					}
				}
			}else{
				//新添加到一系
				for(int i = 0 ; i < apkdataInfos.GetLength (0) ; i ++){
					apkMoreSdList.Add(i);
				}
			}
			//同步
			if(apkMoreSdList.Count>0 && sdMoreApkList.Count == 0) {
				//只有apk更新
				for(int i = 0 ; i < apkMoreSdList.Count; i ++){
					using(WWW w = new WWW(GetAssetPathForWWW() + "/" + apkdataInfos[apkMoreSdList[i],0])){
						yield return w;
						using (FileStream fs = File.Create(Application.persistentDataPath + "/"+apkdataInfos[apkMoreSdList[i],2])) {
							fs.Write (w.bytes, 0, w.bytes.Length);
							fs.Close ();
						}
					}
				}
				string newInfoSTr = string.Empty;
				//准备sdkinfo资料
				for(int i = 0 ; i < apkdataInfos.GetLength(0) ; i ++){
					using(WWW tw = new WWW(GetAssetPathForWWW() + "/" + apkdataInfos[i,0])){
						yield return tw;
						newInfoSTr += apkdataInfos[i,2] + ' ' + apkdataInfos[i,1] + ' ' + GetMD5(tw.bytes);
						if(i < apkdataInfos.GetLength(0)-1)
							newInfoSTr+='\n';
					}
				}
				//存储信息文件
				using (FileStream fs = File.Create(Application.persistentDataPath + "/info.txt")) {
					byte[] bytes = System.Text.Encoding.UTF8.GetBytes(newInfoSTr);
					fs.Write (bytes, 0, bytes.Length);
					fs.Close ();
				}
				if (Event_OnHotUpdateOver != null) {
					Event_OnHotUpdateOver();
				}
			}else if(apkMoreSdList.Count > 0 && sdMoreApkList.Count > 0){
				//出错的,这个时候sd卡里的文件信息与apk里的对不上
				Event_OnAskCheckUpdateOnSdcardFileError("数据文件出错,需要从新下载,是否检查更新",(select)=>{
						if(select)
							actuator.StartCoroutine(CheckUpdateForNetwork());
						else
							Application.Quit();
				});
			}else{
				//什么都不做
				if (Event_OnHotUpdateOver != null) {
					Event_OnHotUpdateOver();
				}
			}
		}
	}

	//获得本地已经存在的文件MD5
	private string GetSDcardFileMD5(string path){
		using(FileStream fs = new FileStream(path, FileMode.Open)){
			int len = (int)fs.Length;
			byte[] data = new byte[len];
			fs.Read(data,0,len);
			fs.Close();
			string md5 = GetMD5(data);
			return md5;
		}
	}

	//获得枚举MD5
	private string GetMD5(byte[] data){
		MD5 md5Str = new MD5CryptoServiceProvider();
		byte[] md5 = md5Str.ComputeHash(data);
		string valueMd5 = String.Empty;
		foreach(byte b in md5){
			valueMd5 += Convert.ToString(b,16);
		}
		return valueMd5;
	}

	private string GetAssetPathForWWW(){
		string path = 
			#if UNITY_ANDROID||UNITY_IPHONE
				Application.streamingAssetsPath;
		#else
				Application.dataPath + Path.DirectorySeparatorChar + "StreamingAssets";
		#endif
		return path;
	}
	
	private string GetDataFilePath(string name){
		if(string.IsNullOrEmpty(name))
			return null;
		try{
			string root = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(Path.Combine(root, name));
			return full.StartsWith(root, StringComparison.Ordinal) ? full : null;
		}catch(ArgumentException){
			return null;
		}
	}

	private string GetPersistentDataPathForWWW(){
		return "file://"+Application.persistentDataPath.Replace('/', Path.DirectorySeparatorChar);
	}
}
