/*
 * Releases the download-info lock, converts the callback value to an integer size and passes it to
 * the download-layout check.
 */
using UnityEngine;

public class AsynEventHandler
{
	public AsynEventHandler ()
	{
	}

	
	public static void getDownloadInfoCallback (System.Object value)
	{
		DownloadManager.getInstance ().unlockGetDownloadInfo ();
		int download_size = System.Convert.ToInt32 (value);
		GameManager.tryShowDownloadLayout (download_size);
	}
	

}
