/*
 * P/Invoke declarations for one native library, covering config and script file reads,
 * StreamingAssets, sockets, login and hot update. Each extern maps straight to an exported C
 * function: strings are marshalled as ANSI char* by default, ref int as int*, and byte[] as a
 * pinned pointer to the array that native code can write into. The methods hold no state of their
 * own, so any order between calls is kept by the native library and by the C# callers.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class DllApi
{
    /// <summary>
    /// Name passed to every DllImport below; the runtime adds the platform's library prefix and
    /// extension when it loads the library.
    /// </summary>
    const string DllApiName = "unity3dDll";


    /**
     * 加载配置文件里服务器。
     * @param const char* file_path 设定配置的路径。
     * @param char* buff 输出缓冲区地址。
     * @param int buff_size 缓冲区大小。
     * @param int& file_size 真正的文件大小。
     * @return bool 读配置成功,如果缓冲区不够，查询file_size也算成功。
     */
    [DllImport(DllApiName)]
    public static extern bool
        getFileDataFromConfig(string file_path, byte[] buff, int buff_size, ref int file_size);

    /// <summary>
    /// Per the comment above getFileDataFromConfig, a too-small buffer still succeeds and reports
    /// file_size, so buff can be sized either from this int or from a first call.
    /// </summary>
    [DllImport(DllApiName)]
    public static extern int
        getFileSizeFromConfig(string file_path);

    /**
     * 加载应用缓存里的文件。
     * @param const char* file_path 文件路径。
     * @param char* buff 输出缓冲区地址。
     * @param int buff_size 缓冲区大小。
     * @param int& file_size 真正的文件大小。
     * @return bool 读文件成功,如果缓冲区不够，查询file_size也算成功。
     */
    [DllImport(DllApiName)]
    public static extern bool
        getFileDataFromScript(string file_path, byte[] buff, int buff_size, ref int file_size);

    /// <summary>
    /// Takes the same buff, buff_size and file_size arguments as the config and script readers,
    /// here for a path under StreamingAssets.
    /// </summary>
    [DllImport(DllApiName)]
    public static extern bool
        getFileDataFromStreamingAssets(string file_path, byte[] buff, int buff_size, ref int file_size);
    [DllImport(DllApiName)]
    public static extern int
        getFileSizeFromStreamingAssets(string file_path);
    [DllImport(DllApiName)]
    public static extern bool
        hasFileInStreamingAssets(string file_path);

    [DllImport(DllApiName)]
    public static extern bool
        isValidAppHomePath();
    [DllImport(DllApiName)]
    public static extern bool
        isValidInternalHomePath();

    /// <summary>
    /// The EPT4 functions all take a StreamingAssets file_path; real_path and data are byte arrays
    /// that the caller allocates, and data_len gives native code the number of bytes of data.
    /// </summary>
    [DllImport(DllApiName)]
    public static extern bool getEPT4FileDataFromStreamingAssets(string file_path, byte[] buff, int buff_size, ref int file_size);
    [DllImport(DllApiName)]
    public static extern bool getEPT4FileInfoFromStreamingAssets(string file_path, byte[] real_path, ref int file_size);
    [DllImport(DllApiName)]
    public static extern void saveEPT4FileDataToExternStreamingAssets(string file_path, byte[] data, int data_len);
    [DllImport(DllApiName)]
    public static extern bool getEPT4FileInfoFromExternStreamingAssets(string file_path, byte[] real_path, ref int file_size);
	
	
	/**
     * 获取上次更新之后的配置文件的版本号
    */
    [DllImport(DllApiName)]
    public static extern void
        getLastUpdateVersion(byte[] version);
	
    [DllImport(DllApiName)]
    public static extern int
        getFileSizeFromScript(string file_path);
	
    [DllImport(DllApiName)]
    public static extern bool
        hasScriptFile(string file_path);
    /**
     * 判断是否有文件。
     * @param const char* file_path 文件路径。
     * @return bool 是否包含文件。
     */
    [DllImport(DllApiName)]
    public static extern bool
        hasFileInConfig(string file_path);

  
    /**
     *处理socket网络，由unity 主进程进行轮训。
     */
    [DllImport(DllApiName)]
    public static extern void
        sendMsgToGameServer(int msg_id, int msg_len, byte[] msg_data);
    [DllImport(DllApiName)]
    public static extern void
        startNetwork();
    [DllImport(DllApiName)]
    public static extern void
        disconnectWithServer(int host_id);

    [DllImport(DllApiName)]
    public static extern void
        disconnectWithAllServer();

    /// <summary>
    /// Returns nothing, so results reach C# only through the per-host queries that follow:
    /// isBadNetwork, getNextMessageSize, getNextMessage and isConnected.
    /// </summary>
    [DllImport(DllApiName)]
    public static extern void
        processNetwork();

    [DllImport(DllApiName)]
    public static extern bool
        isBadNetwork(int host_id, ref int err);

    [DllImport(DllApiName)]
    public static extern int
        getNextMessageSize(int host_id);

    /// <summary>
    /// msg must be allocated before the call because native code writes into the array; msg_id and
    /// msg_len come back through the ref ints. GameManager.processMessage takes the same four
    /// values and decodes msg_len bytes as UTF-8.
    /// </summary>
    [DllImport(DllApiName)]
    public static extern bool
        getNextMessage(int host_id, ref int msg_id, ref int msg_len, byte[] msg);

    [DllImport(DllApiName)]
    public static extern bool
        isConnected(int host_id);

    /**
     * 处理登录相关的函数，当前版本先做成阻塞的形式，调用者要自己轮邢调用
     */
    [DllImport(DllApiName)]
    public static extern bool
        isLoginFailture(ref int err);

    /// <summary>
    /// The login setters return void, so a failure shows only through isLoginFailture and its ref
    /// err.
    /// </summary>
    [DllImport(DllApiName)]
    public static extern void
        setPlatformName(string platform_name);
    [DllImport(DllApiName)]
    public static extern bool
        isEmptyPlatformName();
    [DllImport(DllApiName)]
    public static extern void
        setUniqueCode(string unique_code);
    [DllImport(DllApiName)]
    public static extern void
        setLoginServerInfo(string host, int port);
    [DllImport(DllApiName)]
    public static extern int
        getAccountId();
	
    [DllImport(DllApiName)]
    public static extern void
        setSelectGameServerInfo(string host, int port);
    [DllImport(DllApiName)]
    public static extern void
        setKeepAliveInterval(int interval);

    /// <summary>
    /// destroy returns nothing, so of the two only initialize reports success or failure back to
    /// C#.
    /// </summary>
    [DllImport(DllApiName)]
    public static extern bool 
		initialize(string internal_home_path, string extern_home_path, string app_home_path, string dis_version);
	
    [DllImport(DllApiName)]
    public static extern void 
		destroy();

    [DllImport(DllApiName)]
    public static extern bool
        doAfterUpdated();

    [DllImport(DllApiName)]
    public static extern void
        getTempFile();
	
	[DllImport(DllApiName)]
    public static extern void
        getSessionLock(string file_path, byte[] value);
	
	[DllImport(DllApiName)]
    public static extern void
        cleanSessionBuff(string file_path, byte[] value);
        /**
     * 处理热更新函数
     */
    [DllImport(DllApiName)]
    public static extern bool
        startUpdateFiles();
    /// <summary>
    /// Each start call returns only a bool, and the check functions below report completion as a
    /// bool plus an error code written through errcode, to be polled until they return true.
    /// </summary>
    [DllImport(DllApiName)]
    public static extern bool
        startGetFileUpdateInfo();
    [DllImport(DllApiName)]
    public static extern bool
        checkUpdateFilesFinished(ref int errcode);
    [DllImport(DllApiName)]
    public static extern bool
        checkGetFileUpdateInfoFinished(ref int errcode);
    [DllImport(DllApiName)]
    public static extern int
        getDownloadSize();
    /// <summary>
    /// Progress is returned as a float, while getDownloadSize and getUpdateErrno give the size and
    /// error code as ints.
    /// </summary>
    [DllImport(DllApiName)]
    public static extern float
        getUpdatingPercentage();
    [DllImport(DllApiName)]
    public static extern bool
        isUpdateFinished();
    [DllImport(DllApiName)]
    public static extern void
        addDownloadUrl(string download_url);
    [DllImport(DllApiName)]
    public static extern int
        getUpdateErrno();
    [DllImport(DllApiName)]
    public static extern bool
        checkUpdateThreadExit();
    [DllImport(DllApiName)]
    public static extern bool
        checkABFunc();

    [DllImport(DllApiName)]
    public static extern void
        lostNetwork();
}
