/*
 * Implements XIDataLoad by reading files and checking for them in StreamingAssets through
 * MiddleApi; load discards the length output.
 */
using System;

public class LoadScript : XIDataLoad {
	public LoadScript ()
	{
	}

	public Byte[] load(String file)
	{
		int len = 0;
		return MiddleApi.getFileDataFromStreamingAssets(file, ref len);
	}
	
	public bool hasFile(String file)
	{
        return MiddleApi.hasFileInStreamingAssets (file);
	}
}
