/*
 * Reads the encrypted global.conf through MiddleApi and parses it as JSON. It passes the login
 * host and port to DllApi, sets ExScript's local-network flag, and registers each download URL. It
 * returns false when the file is empty or the login info is invalid, and in that case it registers
 * no URLs.
 */
using UnityEngine;
using LitJson;

class LoadConf
{
    public LoadConf()
    {
    }

    static public bool LoadGlobalConf()
    {
        string str = MiddleApi.getEPT4FileData("global.conf"+MyConfig.ENCRYPT_FILE_EXT);

        if (0 == str.Length)
        {
            Debugger.LogError("********* fail to load global.conf ************");
            return false;
        }
        
        JSONNode root = JSON.Parse(str);
        string strLoginHost = root["login_host"].ToString();
        int loginPort = root["login_port"].AsInt;
        if (strLoginHost.Length <= 0 || loginPort <= 0)
        {
            Debugger.LogError("******invalid login info");
            return false;
        }
        DllApi.setLoginServerInfo(strLoginHost, loginPort);

        // Only the value 1 turns the local network on; any other value turns it off.
        int localnetwork = root["localNetwork"].AsInt;
        if (localnetwork == 1)
            ExScript.localnetwork = true;
        else
            ExScript.localnetwork = false;

        JSONArray urlArray = root["download_url"].AsArray;
        for (int i = 0; i < urlArray.Count; i++)
        {
            string url = urlArray[i].ToString();
            DllApi.addDownloadUrl(url);
        }
        return true;
    }
}
