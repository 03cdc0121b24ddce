/*
 * Holds one shared set of flags, lock flags, an update counter and the time of the last successful
 * update, all reached through getInstance. Most members just set or read a field. canUpdate
 * compares the stored success time with the clock to allow an update either when none has
 * succeeded or when a day has passed. StartUpdate loads the scene named "update".
 */
using UnityEngine;

public class DownloadManager{

    private int m_last_update_success_time = 0;
    private int m_update_count = 0;
    private bool m_first_get_download_info = true;
    private bool m_download_in_next_frame = false;
    private bool m_is_full_update = false;
    private bool m_lock_get_download_info = false;
    private bool m_lock_download_file = false;
    private bool m_start_update = false;
    private bool m_update_finish = false;
    private bool m_logic_initialized = false;
    private bool m_start_game_in_next_frame = false;
    
    /// <summary>
    /// Created once, when the class is first used; every getInstance call returns this object, so
    /// all callers share its state.
    /// </summary>
    private static DownloadManager s_Instances = new DownloadManager();

    public static DownloadManager getInstance()
    {
        return s_Instances;
    }

    public void setFirstGetDownloadInfo(bool value)
    {
        m_first_get_download_info = value;
    }

    public bool isFirstGetDownloadInfo()
    {
        return m_first_get_download_info;
    }

    public void setStartGameInNextFrame(bool value)
    {
        m_start_game_in_next_frame = value;
    }

    public bool hasStartGameInNextFrame()
    {
        return m_start_game_in_next_frame;
    }

    public void setLogicInitialized(bool value)
    {
        m_logic_initialized = value;
    }

    public bool isLogicInitialized()
    {
        return m_logic_initialized;
    }

    public void setUpdateFinish(bool value)
    {
        m_update_finish = value;
    }

    public bool isUpdateFinish()
    {
        return m_update_finish;
    }

    public void setFullUpdate(bool value)
    {
        m_is_full_update = value;
    }

    public bool isFullUpdate()
    {
        return m_is_full_update;
    }

    public void setStartUpdate(bool value)
    {
        m_start_update = value;
    }

    public bool hasStartUpdate()
    {
        return m_start_update;
    }
    
    /// <summary>
    /// The locks are only flags: locking twice equals locking once, and nothing here blocks anyone,
    /// so callers must check the matching is…Locked method themselves.
    /// </summary>
    public void lockGetDownloadInfo()
    {
        m_lock_get_download_info = true;
    }

    public void unlockGetDownloadInfo()
    {
        m_lock_get_download_info = false;
    }

    public bool isGetDownloadInfoLocked()
    {
        return m_lock_get_download_info;
    }

    public void lockDownloadFile()
    {
        m_lock_download_file = true;
    }

    public void unlockDownloadFile()
    {
        m_lock_download_file = false;
    }

    public bool isDownloadFileLocked()
    {
        return m_lock_download_file;
    }
    
    public int getUpdateCount()
    {
        return m_update_count;
    }
    
    public void increaseUpdateCount()
    {
        m_update_count += 1;
    }
    
    public void setLastUpdateSuccessTime()
    {
        // Seconds from 1970-1-1 to now, both in local time, which is the same clock canUpdate
        // uses. ToInt32 rounds the double to the nearest whole second.
        int now_time = System.Convert.ToInt32(System.DateTime.Now.Subtract(System.DateTime.Parse("1970-1-1")).TotalSeconds);
        m_last_update_success_time = now_time;
    }

    public int getLastUpdateSuccessTime()
    {
        return m_last_update_success_time;
    }

    public void setDownloadInNextFrame(bool value)
    {
        m_download_in_next_frame = value;
    }

    public bool hasDownloadInNextFrame()
    {
        return m_download_in_next_frame;
    }

    public bool canUpdate()
    {
        int now_time = System.Convert.ToInt32(System.DateTime.Now.Subtract(System.DateTime.Parse("1970-1-1")).TotalSeconds);

        // Zero means no success has been recorded, so an update is allowed.
        if (m_last_update_success_time == 0)
        {
            return true;
        }
        else if (m_last_update_success_time > 0 && now_time < m_last_update_success_time)
        {
            // The clock is earlier than the stored time, so the stored time is moved back to now,
            // and a new 24-hour wait starts.
            m_last_update_success_time = now_time;
            return false;
        }
        else if (now_time >= m_last_update_success_time + 24*3600)
        {
            // 24*3600 is 86400 seconds: a success stored at 1000 allows updates again from 87400
            // on.
            return true;
        }
        
        return false;        
    }

    public void StartUpdate()
    {
        // Application.LoadLevel switches to the scene named "update".
        Application.LoadLevel("update");
    }
}
