/*
 * Holds callbacks keyed by event id and fires each one when its native work completes, then
 * removes it. Only the download-info event has a check: success passes the download size, an error
 * passes -1 once the update thread has exited, and anything else waits for a later poll.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AsynEventId
{
	public static int ID_GET_DOWNLOAD_INFO = 1;
}

public class AsynEventManager
{
	Dictionary<int,AsynEventDelegate> m_event_dict = new Dictionary<int, AsynEventDelegate> ();
	/// <summary>
	/// New registrations are staged here and merged at the start of checkEvents, so a callback that
	/// registers while the loop runs never changes m_event_dict during enumeration.
	/// </summary>
	Dictionary<int,AsynEventDelegate> m_temp_event_dict = new Dictionary<int, AsynEventDelegate> ();

	public AsynEventManager ()
	{
	}

	static AsynEventManager s_Instance = new AsynEventManager ();
	public static AsynEventManager getInstance ()
	{
		return s_Instance;
	}

	public void registerEvent (int event_id, AsynEventDelegate callback)
	{
		// Add throws if this id is already staged; merging also throws if the id is still pending.
		m_temp_event_dict.Add (event_id, callback);
	}

	public void checkEvents ()
	{
		foreach (var item in m_temp_event_dict)
		{
			m_event_dict.Add (item.Key, item.Value);
		}
		m_temp_event_dict.Clear ();

		List<int> event_key_list = new List<int>();
		foreach (var item in m_event_dict)
		{
			int event_id = item.Key;
			AsynEventDelegate callback = item.Value;
			if (event_id == AsynEventId.ID_GET_DOWNLOAD_INFO)
			{
				int get_download_info_error_code = 0;
				bool check_finished = DllApi.checkGetFileUpdateInfoFinished (ref get_download_info_error_code);
				if (check_finished && get_download_info_error_code == 0)
				{
					int download_size = DllApi.getDownloadSize ();
					if (download_size == 0)
					{
						// last time downloaded successfully
						DownloadManager.getInstance ().setLastUpdateSuccessTime ();
					}
					// Finished ids are collected and removed after the loop, since removing them
					// inside it would change the dictionary being enumerated.
					event_key_list.Add (event_id);
					callbackEvent (event_id, download_size);
				}
				else if (get_download_info_error_code != 0)
				{
					bool exit_status = DllApi.checkUpdateThreadExit();
					if (exit_status)
					{
						event_key_list.Add (event_id);
						callbackEvent (event_id, -1);
					}
				}
			}
		}

		for (int i = 0; i < event_key_list.Count; i++)
		{
			int event_id = event_key_list[i];
			m_event_dict.Remove (event_id);
		}
	}

	public void callbackEvent (int event_id, System.Object value)
	{
		if (m_event_dict.ContainsKey(event_id))
		{
			AsynEventDelegate callback = m_event_dict [event_id];
			callback (value);
		}
	}
}
