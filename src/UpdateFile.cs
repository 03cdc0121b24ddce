/*
 * Runs the startup resource update as a Unity component. Start initializes the native library on
 * the first pass, then either schedules an immediate finish, defers a download-info fetch, or
 * starts an update. Update then polls the native update through CheckUpdate each frame, moving
 * from the file-info phase to the file-download phase by means of two enable flags. Completion and
 * errors are routed through SetNextFrameDoAfterUpdateFinish, which Update acts on only after its
 * third call. DoAfterUpdateFinished then sets a flag on the DownloadManager singleton so that a
 * later Update starts the game.
 */
using UnityEngine;

public class UpdateFile : MonoBehaviour
{
	/// <summary>
	/// Local error codes fed through SetNextFrameDoAfterUpdateFinish, one for a cancelled update
	/// and one for a skipped update.
	/// </summary>
	private static int ERRNO_CANCEL_UPDATE = 100;
	private static int ERRNO_DONT_UPDATE = 101;

	/// <summary>
	/// These flags select which polling phase CheckUpdate runs, and each path that sets one of them
	/// clears the other.
	/// </summary>
	private bool m_enable_get_update_info;
	private bool m_enable_download_files;
	private bool m_get_update_info_finish;
	private bool m_download_files_finish;
	private bool m_update_finish;

	/// <summary>
	/// Deferred actions that Update consumes once m_frame_count exceeds 3, with m_update_error
	/// holding the code to pass along.
	/// </summary>
	private bool m_next_frame_do_after_update_finish;
	private bool m_next_frame_get_download_info;
	private int m_update_error;
	private int m_frame_count;

	void Awake()
	{
	}

	void Start()
	{
		InitializePath();

		CheckNetworkState();
		// Without the account file, the first pass (update count 0) only initializes and skips
		// updating, while later passes run the update without calling Initialize.
		if(!CheckAccountFile())
		{
			int ucount = DownloadManager.getInstance().getUpdateCount(); 
			if(ucount == 0)
			{
				Initialize();
				SetNextFrameDoAfterUpdateFinish(ERRNO_DONT_UPDATE);
				return;
			}
			RunUpdate();
			return;
		}
		else
		{
			int ucount = DownloadManager.getInstance().getUpdateCount();
			if(ucount == 0)
			{
				// With the file present on the first pass, a network state other than 2 finishes
				// without updating, and state 2 defers FirstGetDownloadInfo to a later frame.
				int nState = MiddleApi.checkNetWorkState();
				if(nState != 2)
				{
					Initialize();
					SetNextFrameDoAfterUpdateFinish(ERRNO_DONT_UPDATE);
					return;
				}
				else
				{
					m_next_frame_get_download_info = true;
					return;
				}
			}
		}
		
		// Reached only when the account file exists and the update count is nonzero.
		Initialize();
		RunUpdate();
	}

	void Update()
	{
		++m_frame_count;
		// Since the count must exceed 3, these deferred actions run no earlier than the fourth
		// Update call, and each one runs once and ends that frame.
		if(m_next_frame_do_after_update_finish && m_frame_count>3)
		{
			DoAfterUpdateFinished(m_update_error); 
			m_next_frame_do_after_update_finish = false;
			return;
		}
		if(m_next_frame_get_download_info && m_frame_count>3)
		{
			FirstGetDownloadInfo();
			m_next_frame_get_download_info = false;
			return;
		}

		// The start flag is set by DoAfterUpdateFinished or FirstGetDownloadInfo, and it is
		// cleared here before GameStart so the game starts once.
		bool bToStart = DownloadManager.getInstance().hasStartGameInNextFrame(); 
		if(bToStart)
		{
			DownloadManager.getInstance().setStartGameInNextFrame(false);
			UpdateLogo.GetInstance().GameStart();
			return;
		}
		// Polling stops once DoAfterUpdateFinished sets m_update_finish.
		if(!m_update_finish)
			CheckUpdate();
	}

	private void CheckNetworkState()
	{
		int nState = MiddleApi.checkNetWorkState();
		if(nState == 0) // network lost
		{
			DllApi.lostNetwork();
		}
	}

	private bool CheckAccountFile()
	{
		string szFile = "data/st.ept4";
		// The native call fills the digest buffer and count, but only its success flag is used.
		byte[] md5 = new byte[256];
		int nums = 0;
		bool rt = DllApi.getEPT4FileInfoFromExternStreamingAssets(szFile, md5, ref nums);
		return rt;
	}
	
	private void SetNextFrameDoAfterUpdateFinish(int err)
	{
		m_next_frame_do_after_update_finish = true;
		m_update_error = err;
	}

	/// <summary>
	/// Resets the phase flags and progress, and loads the global config only on the first pass,
	/// returning false if that load fails.
	/// </summary>
	private bool Initialize()
	{
		m_enable_get_update_info = false;
		m_enable_download_files = false;
		m_update_finish = false;
		UpdateLogo.GetInstance().Progress = 0;
		
		int ucount = DownloadManager.getInstance().getUpdateCount();
		if(ucount == 0)
		{
			bool rt = LoadConf.LoadGlobalConf();
			if(!rt)
				return false;
		}

		return true;
	}
	
	private void InitializePath()
	{
		int ucount = DownloadManager.getInstance().getUpdateCount();
		// Native initialization runs only on the first pass, and a failure is logged while startup
		// continues.
		if(ucount == 0)
		{
			string sav_path = Application.persistentDataPath;
			string data_path = Application.dataPath;

			string s_tag_path = ExScript.getDiscributeVersion();
			bool rt = DllApi.initialize(Application.streamingAssetsPath,sav_path,data_path,s_tag_path);
			if(!rt)
			{
				Debug.LogError("*****fail to DllApi.initialize ************");
			}
		}
	}

	private bool RunUpdate()
	{
		Debugger.Log("------------------------------->runUpdate");
		// A full update first fetches file-update info and polls it in CheckUpdate, and otherwise
		// goes straight to downloading files.
		bool bFullUpdate = DownloadManager.getInstance().isFullUpdate();
		if(bFullUpdate)
		{
			m_enable_get_update_info = true;
			m_enable_download_files = false;
			UpdateLogo.GetInstance().ShowText = "正在初始化数据";
            bool rt = DllApi.startGetFileUpdateInfo();
			if(!rt)
				{
                    UpdateErrorCallback();
				return false;
			    }
		}
		else
		{
			GetFileListFinishCallback();
		}
		return true;
	}

	private void UpdateErrorCallback()
	{
		// Routes the native error number through the deferred finish, so a failed update ends
		// along the same DoAfterUpdateFinished path as a successful one.
		int err = DllApi.getUpdateErrno();
		Debugger.Log("****************updateErrorCallback, errno="+err.ToString());

		SetNextFrameDoAfterUpdateFinish(err);
	}

	private void GetFileListFinishCallback()
	{
		Debugger.Log("--------------------------GetFileListFinishCallback");
		
		bool rt = DllApi.startUpdateFiles();
		if(!rt)
		{
            UpdateErrorCallback();
		}
		else
		{
			UpdateLogo.GetInstance().ShowText = "正在努力加载中...";
			m_enable_download_files = true;
			m_enable_get_update_info = false;
			DownloadManager.getInstance().setStartUpdate(true);
		}
	}

	private void CancelUpdate()
	{
		Debugger.Log("-------------------------->CancelUpdate");
		m_enable_get_update_info = false;
		m_enable_download_files = false;
		SetNextFrameDoAfterUpdateFinish(ERRNO_CANCEL_UPDATE);
	}

	private bool IsUpdateFinish()
	{
		return m_update_finish;
	}

	private void ShowProcess()
	{
		float percentage = DllApi.getUpdatingPercentage();
		// The progress bar is made visible only once a positive percentage arrives, but the value
		// is assigned every time.
		if(percentage > 0)
		{
			UpdateLogo.GetInstance().setProcessVisible(true);
		}
		UpdateLogo.GetInstance().Progress = percentage;
	}

	private bool DoAfterUpdateFinished(int errno)
	{
		Debugger.Log("------------------->DoAfterUpdateFinished, errno="+errno.ToString());
		m_update_finish = true;
		// Runs for success and error codes alike: the count and full-update flag advance either
		// way, and the success time is recorded only for errno 0. If the native post-update step
		// fails, the download file stays locked and the start flag stays unset.
		DownloadManager.getInstance().increaseUpdateCount();
		DownloadManager.getInstance().setFullUpdate(false);
		UpdateLogo.GetInstance().Progress = 1.0f;

		if(errno == 0)
			DownloadManager.getInstance().setLastUpdateSuccessTime();
		DownloadManager.getInstance().setUpdateFinish(true);

		bool rt = DllApi.doAfterUpdated();
		if(!rt)
		{
			Debugger.LogError("*********fail to DllApi.doAfterUpdated");
			return false;
		}
		DownloadManager.getInstance().unlockDownloadFile();
		DownloadManager.getInstance().setStartGameInNextFrame(true);// 此处不直接启动游戏，由update函数最后赋值启动

		return true;
	}

	private void FirstGetDownloadInfo()
	{
		Debugger.Log("---------------------------->FirstGetDownloadInfo");
		// Runs the same native post-update step as DoAfterUpdateFinished, but here it comes before
		// Initialize and the download-info fetch.
		bool rt = DllApi.doAfterUpdated();
		if(!rt)
		{
			Debugger.LogError("*********fail to DllApi.doAfterUpdated");
			return;
		}

		Initialize();
		MiddleApi.firstTryToGetDownloadInfo();
		DownloadManager.getInstance().increaseUpdateCount();
		
		DownloadManager.getInstance().setStartGameInNextFrame(true);
	}

	private void CheckUpdate()
	{
		if(!m_enable_get_update_info && !m_enable_download_files)
			return;
		
		if(m_enable_get_update_info)
		{
			int errno = 0;
			// On success with errno 0, either everything is already current and finishing is
			// scheduled, or downloads begin. A nonzero errno is acted on only after the native
			// update thread has exited, so the check repeats on later frames until then.
			bool rt = DllApi.checkGetFileUpdateInfoFinished(ref errno);
			if(rt && errno == 0)
			{
				Debugger.Log("-----------------------> get file update info finished");
				m_enable_get_update_info = false;

				rt = DllApi.isUpdateFinished();
				if(rt)
				{
					SetNextFrameDoAfterUpdateFinish(errno);
				}
				else
				{
					GetFileListFinishCallback();
				}
			}
			else if(errno != 0)
			{
				rt = DllApi.checkUpdateThreadExit();
				if(rt)
				{
					m_enable_get_update_info = false;
                    UpdateErrorCallback();
				}
			}
			else
			{
				ShowProcess();
			}
		}
		else if(m_enable_download_files)
		{
			int errno = 0;
			// The download phase follows the same pattern: finish on success, wait for the update
			// thread to exit before reporting an error, and otherwise refresh progress.
			bool rt = DllApi.checkUpdateFilesFinished(ref errno);
			if(rt && errno == 0)  //下载完成
			{
				Debugger.Log("-------------------->update file finished");
				m_enable_download_files = false;
	            SetNextFrameDoAfterUpdateFinish(errno);
			}
			else if(errno != 0)
			{
				Debugger.Log("----------------------update file error, errno="+errno.ToString());
				rt = DllApi.checkUpdateThreadExit();
				if(rt)
				{
                    UpdateErrorCallback(); 
					m_enable_download_files = false;

				}
			}
			else
			{
				ShowProcess();
			}
		}
	}
}
