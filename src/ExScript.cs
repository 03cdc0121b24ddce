/*
 * Bridges the game to the Android activity through JNI for login, device queries, payments,
 * channel checks and logging, and receives calls back on this GameObject, whose name it registers
 * through SetMsgReciver. After login the Java side calls LogincSuccess, which loads the
 * merchandise table for the current operator into two static maps between goods name and pay code.
 * Buy builds an order number in a per-platform format and passes the pay code to the Java Buy
 * method; RechargeResult maps the reply back through Recharge.OnResult. The maps, the success mark
 * and the chosen object name are static, so they outlive any single instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using LitJson;

public class ExScript : MonoBehaviour {

	private static ExScript _instance;

    /// <summary>
    /// While true, Buy returns early unless it is called in test mode with gm_state set.
    /// </summary>
    public static bool localnetwork = true;
    private static bool isDebug = false;//是否是debug模式

    //充值回调
    private System.Action<int,string> cb;
    /// <summary>
    /// Time of the last Buy attempt that passed the two-second throttle.
    /// </summary>
    private float touch_time;

    private float game_init_time;

    /// <summary>
    /// Set by SetOperatorID; it selects the order-number format in Buy and the pay-code column in
    /// LogincSuccess.
    /// </summary>
    private static int platform_id = 0;

    private string mer_table = string.Empty;

    /// <summary>
    /// fail_mark is set to "fail" in Buy; success_mark is the startup time recorded at login. Both
    /// go to the Java Buy call and are compared against the reply in Recharge.OnResult.
    /// </summary>
    private string fail_mark;
    private static string success_mark;
    private static string ojb_name;
    private static bool is_paying;

    private static int pass_run;

    private static string[] mdfk;

    /// <summary>
    /// Goods name to pay code; a_merchandise_vk holds the reverse, pay code to goods name.
    /// </summary>
    private static Dictionary<string, string> a_merchandise_kv;
    private static Dictionary<string, string> a_merchandise_vk;
    private void Awake()
	{
		_instance = this;
        bool first_iniit = false;
        // The maps are static, so they are created only once per process, not once per instance.
        if(a_merchandise_kv == null)
        {
            first_iniit = true;
            a_merchandise_kv = new Dictionary<string, string>();
            a_merchandise_vk = new Dictionary<string, string>();
        }

        GetMobileDebug();
        is_paying = false;
        randName();

        XLoader.instance.mono = this;
    }

	public static ExScript GetInstance()
	{
		return _instance;
	}

    public void OnBeginLoad() {
        
        this.game_init_time = Time.time;
    }

    public static String getDiscributeVersion() {
        return JNIMethodGetString("GetAppVersion");
    }

    public static String getPlatformName() {
        return JNIMethodGetString("GetChannelName");
    }

    private float getLoadTime() {
        return Time.time - game_init_time;
    }
    
    public void DoLogin(string account) {
        
        StartCoroutine(Channel());
        JNIMethod("login", account);
    }

    public string[] getDeviceInfo() {
        string deviceinfo = JNIMethodGetString("GetDeviceInfo");
        return deviceinfo.Split(',');
    }

    public string getPhoneNumber() {
        return JNIMethodGetString("GetPhoneCardInfo");
    }

    public string getChannel() {
        return JNIMethodGetString("GetChannel");
    }

    public int getPlatformID() {
        return platform_id;
    }

    //金币改变记录
    public void LdMoneyFlow(bool flow, int ocount,
       int count, int reason, int reasonsub,
       string extstr) {
    }

    //游戏资源改变流水
    public void LdSourceFlow(int type,bool flow,int aftcount,
                              int count,int reason,int reasonsub,
                              string extstr) {
    }

    //游戏道具改变流水
    public void LdItemFlow(int item,int itemtype,bool flow,
            int aftcount,int count,int reason,int reasonsub,
            string extstr) {
    }

    //记录游戏中使用货币购买物品情况
    public void LdItemMoneyFlow(int mtype,int money,int aftmoney,
                                 int itemtype,int item,int count,int aftcount) {
    }

    //loading 完毕
    public void OnLoadCompleted() {
    }

    //添加游戏执行次数
    public void OnRunBegin(int id) {
    }

    //添加游戏执行成功
    public void OnRunSuccess(int id) {
    }

    //添加游戏失败次数
    public void OnRunFail(int id,string reason) {
    }

    private void randName() {
        if(ojb_name == null || ojb_name.Length == 0)
        {
            string chars = "abcdefghijklmnopqrstuvwxyz";
            int index = UnityEngine.Random.Range(0, chars.Length);
            // Uses the alphabet from a random start to the end: index 23 gives "xyz", index 0
            // gives all 26 letters.
            gameObject.name = chars.Substring(index, chars.Length - index);
            ojb_name = gameObject.name;
            SetMsgReciver(gameObject.name);
        }
        else
        {
            // Later instances take the stored name and re-register only when their own name
            // differs.
            if(!gameObject.name.Equals(ojb_name))
            {
                gameObject.name = ojb_name;
                SetMsgReciver(ojb_name);
            }
        }
    }

    void Update()
    {
        //判断手机返回键
        if (Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Menu)) {
            // The back or menu key pauses the game in the Loading and GameFight scenes and asks
            // the Java side to exit anywhere else.
            if(Application.loadedLevelName.Equals("Loading") || Application.loadedLevelName.Equals( "GameFight"))
            {
                GameEventCanter.GetInstance().TriggerEvent_MGame_GamePause();
            }
            else
            {
                JNIMethod("ExitGame");
            }
        }
    }

    public void OnResume(string info) {
        // Uses the same scene check as the back key, so resuming inside those scenes pauses the
        // game.
        if(Application.loadedLevelName.Equals("Loading") || Application.loadedLevelName.Equals( "GameFight"))
        {
            GameEventCanter.GetInstance().TriggerEvent_MGame_GamePause();
        }
    }

    //购买
    public void Buy(String idx, float money, bool gm_state = false, string orderid="")
    {
        DeviceLog("==================1");
        // A second attempt within two seconds of the last one that passed this check shows a
        // notice and stops.
        if(Time.realtimeSinceStartup - touch_time < 2f)
        {
            MiddleApi.showNoticeWindow("操作过于频繁,请稍后再操作。");
            return;
        }

        DeviceLog("==================2");
        bool is_run = false;
        touch_time = Time.realtimeSinceStartup;

        // touch_time is already updated, so even an attempt stopped here restarts the two-second
        // window.
        is_run = localnetwork&&(!gm_state);
        if(is_run)
        {
            return;
        }

        DeviceLog("==================3");
        MiddleApi.callbackPaySdkEnter(idx);

        fail_mark = "fail";
        //测试模式特殊处理
        if(gm_state)
        {
            // Test mode fakes a reply of the form "paycode,success_mark,0,result", which
            // RechargeResult and Recharge.OnResult accept as a success without any Java call.
            RechargeResult(string.Format("{0},{1},0,result", ExScript.a_merchandise_kv[idx],ExScript.success_mark));
            return ;
        }

        DeviceLog("==================4");

        //获取时间
        DeviceLog("==================5");
        System.DateTime nowTime = System.DateTime.Now;
        DeviceLog("==================6");
        string sz = "000000000000000";
        string userId = orderid;
        string outTradeNo = orderid;
        string isMisscall = orderid.Length > 0? "0" : "1";
        DeviceLog("==================7");
        //毫秒-秒-分-小时
        string thisDayTime = nowTime.Millisecond.ToString() + nowTime.Second.ToString() + nowTime.Minute.ToString() + nowTime.Hour.ToString();
        // The parts are joined without padding, so the length varies; it is left-padded with zeros
        // or cut to 9. Example: 12:05:07.045 gives "45"+"7"+"5"+"12" = "457512", which becomes
        // "000457512".
        int lack = 9 - thisDayTime.Length;
        if(lack > 0)
        {
            thisDayTime = sz.Substring(0, lack) + thisDayTime;
        }
        if(lack < 0)
        {
            thisDayTime = thisDayTime.Substring(0, 9);
        }
        //填充不足
        string date = (nowTime.Month * 30 + nowTime.Day).ToString();

        // date is month times 30 plus day, e.g. 104 for March 14. Without a supplied orderid,
        // isMisscall is "1" and the order is date plus time, e.g. "104000457512", left-padded to
        // 14 characters.
        switch(platform_id)
        {
        case 4:
            {
                // Case 4 then sends "e", isMisscall and the 14-character id, e.g.
                // "e100104000457512"; a supplied orderid longer than 14 characters makes lack
                // negative and Substring throws.
                if(orderid.Length == 0)
                {
                    orderid = date + thisDayTime;
                }
                lack = 14 - orderid.Length;
                userId = sz.Substring(0, lack) + orderid;
                outTradeNo = "e" + isMisscall + userId;
                DeviceLog("==================8.4");
                JNIMethod("Buy", ExScript.a_merchandise_kv[idx], money, outTradeNo, fail_mark, success_mark);
            }
            break;
        case 1:
        case 2:
            {
                // Same format as case 4 but prefixed with "c".
                if(orderid.Length == 0)
                {
                    orderid = date + thisDayTime;
                }
                lack = 14 - orderid.Length;
                userId = sz.Substring(0, lack) + orderid;
                DeviceLog("==================8.1.2");
                outTradeNo = "c" + isMisscall + userId;
                JNIMethod("Buy", ExScript.a_merchandise_kv[idx], money, outTradeNo, fail_mark, success_mark);
            }
            break;
        case 3:
            {
                //android 5个 
                string version = JNIMethodGetString("GetAppVersion");
                // A five-character version gets a leading zero to make six; the version and the
                // channel id, padded to three characters, are used only when an orderid is
                // supplied.
                if(version.Length == 5)
                {
                    version = "0" + version;
                }

                string api = JNIMethodGetString("GetPlatformChannelID");
                lack = 3 - api.Length;
                api = sz.Substring(0, lack) + api;
                if(orderid.Length == 0)
                {
                    // Without an orderid: the year padded to 8 characters, the date-time id padded
                    // to 14, and "u" + id + isMisscall + year.
                    string year = nowTime.Year.ToString();
                    lack = 8 - year.Length;
                    userId = sz.Substring(0, lack) + year;
                    orderid = date + thisDayTime;
                    lack = 14 - orderid.Length;
                    orderid = sz.Substring(0, lack) + orderid;
                    outTradeNo = "u" + orderid + isMisscall + userId;
                }
                else
                {
                    // With an orderid: it is padded to 8 characters and the trade number is "u" +
                    // channel id + version + pay code + isMisscall + padded orderid.
                    lack = 8 - orderid.Length;
                    userId = sz.Substring (0, lack) + orderid;
                    outTradeNo = "u" + api + version + ExScript.a_merchandise_kv[idx] + isMisscall+ userId;
                }

                JNIMethod("Buy", ExScript.a_merchandise_kv[idx], money, outTradeNo, fail_mark, success_mark);
            }
            break;
        case 5:
            {
                // Same format as case 4 but prefixed with "n".
                if(orderid.Length == 0)
                {
                    orderid = date + thisDayTime;
                }
                lack = 14 - orderid.Length;
                userId = sz.Substring(0, lack) + orderid;

                  DeviceLog("==================8.5");	
                outTradeNo = "n" + isMisscall + userId;
                JNIMethod("Buy", ExScript.a_merchandise_kv[idx], money, outTradeNo, fail_mark, success_mark);
            }
            break;
        // Other platform ids send no purchase; the logging below still runs.
        default:
              DeviceLog("==================8.xx");		
            break;
        }
          DeviceLog("p:" + platform_id);	
          DeviceLog("o:" + outTradeNo);	
          DeviceLog("==================9");		
        DeviceLog ("android");



    }

    //计费回调
    public void Paying(String idx)
    {
        // Marks a payment in progress and reports a RechargeRequest event carrying the pay code;
        // RechargeResult clears the flag.
        is_paying = true;
        //idx也就是paycode
        ExScript.JNIMethod("BDServiceEvt", "RechargeRequest",idx,1);
    }

    //设置Unity端接收此消息的对象
    public void SetMsgReciver(string goName)
    {
        ExScript.JNIMethod ("SetMsgReciver", goName);
    }

    //3-电信 2-移动 4-MM 5-联通wo
    public void SetOperatorID(string id) {
        // Throws FormatException if the operator id is not an integer.
        platform_id = int.Parse(id);
        DeviceLog("p:" + platform_id);
    }

    public void SetMerTabel(string table) {
        mer_table = table;
    }

    public void LogincSuccess(String account) {
        string[] key = new string[] {"unity", "mmkey","mckey", "wokey", "hekey"}; 
        //这个是对应渠道字段
        int ctype = platform_id>4||platform_id<1?1:platform_id;
        // Platform ids outside 1 to 4, including 5, use index 1, so index 0 is never selected.
        string key_name = key[ctype];


        //获取与服务端交互参数
        string mer_str;
        // A non-empty mer_table selects a suffixed merchandise file instead of the default one.
        if(mer_table != null && mer_table.Length > 0)
        {
            mer_str = "sdk/merchandise" + mer_table + ".json";
        }
        else
        {
            mer_str = "sdk/merchandise.json";
        }
        string str = MiddleApi.getFileDataFromConfig(mer_str);
        JSONArray jsonArray = JSONNode.Parse(str).AsArray;
        for (int i = 0, iCount = jsonArray.Count; i < iCount; i++)
        {
            // Entries without this column or with pay code 0 are skipped; a non-numeric code makes
            // int.Parse throw.
            string t_code = (string)jsonArray[i][key_name];
            if(t_code == null)
            {
                continue;
            }

            int p_code = int.Parse(t_code);
            if(p_code == 0)
            {
                continue;
            }

            var key1 = jsonArray[i]["name"].ToString();
            
            // Dictionary.Add throws ArgumentException on a repeated name or code, including on a
            // second login in the same process, since the maps are static.
            a_merchandise_kv.Add(key1, t_code);
            a_merchandise_vk.Add(t_code, key1);
        }

        // Recharge.OnResult accepts a result as successful only if its second field equals this
        // value.
        success_mark = Time.realtimeSinceStartup.ToString();
        DependenceLogic.Single.onLogined();
        StartCoroutine(Channel());
    }

    public string GetGoodsID(string code) {
        // Returns an empty string for an unknown pay code.
        if(a_merchandise_vk.ContainsKey(code))
        {
            return a_merchandise_vk[code];
        }
        return string.Empty;
    }

    public void RechargeResult(String result) {
        DeviceLog("RechargeResult result:" + result);
        // A reply must contain a comma after its first character; its first field is the pay code
        // and must exist in a_merchandise_vk, or the lookup throws KeyNotFoundException.
        if (result.IndexOf(",") > 0) {
            String[] rstr = result.Split(',');//结果中如果是qqpay，则长度为6，如果是alipay，则长度为5
            DeviceLog("OnResult:"+rstr.Length);

            Recharge.OnResult(rstr, ExScript.a_merchandise_vk[rstr[0]], fail_mark, success_mark);
        }
        is_paying=false;
    }

    public void GetMobileDebug() {
        //returns debug_test都是测试模式
        string debugMode = JNIMethodGetString("GetMobileDebug");
        // Device logging is on only when the Java side returns exactly "debug_test".
        isDebug = debugMode.Equals("debug_test");
    }

    //打印日志
    public static void DeviceLog(string msg) {
        if (isDebug) {
            JNIMethod("Log", msg);
        }
    }

    //调用无类型无参数的方法
    public static void JNIMethod(string name)
    {
        // Each helper looks up the current activity again and disposes both Java wrappers when
        // done; the overloads differ only in arguments and return type.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jca = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jca.Call(name);
            }
        }
    }

    //调用无类型有参数的方法
    public static void JNIMethod(string name, params object[] arg)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jca = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jca.Call(name, arg);
            }
        }
    }


    //调用返回string且无参数的方法
    public static string JNIMethodGetString(string name)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jca = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                string result = jca.Call<string>(name);
                return result;
            }
        }
    }

    //调用返回string类型的方法
    public static string JNIMethodGetString(string name, params object[] arg)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jca = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                string result = jca.Call<string>(name, arg);
                return result;
            }
        }
    }

    //调用返回int且无参象的方法
    public static int JNIMethodGetInt(string name)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jca = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                int result = jca.Call<int>(name);
                return result;
            }
        }
    }
    
    //调用返回int类型的方法
    public static int JNIMethodGetInt(string name, params object[] arg)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jca = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                int result = jca.Call<int>(name, arg);
                return result;
            }
        }
    }

    public IEnumerator Channel() {
        WWWForm form=new WWWForm();
        //获取序列号
        form.AddField("usercode", SystemInfo.deviceUniqueIdentifier); 
        //获取渠道
        form.AddField("channel", JNIMethodGetString("GetPlatformChannelID"));

        // Posts the device identifier and channel id; on success any reply longer than 9
        // characters sets the more-games state to 1, and the reply is always passed to the Java
        // CheckChannel method. On error nothing further happens.
        WWW w = new WWW ("http://www.channel-host.example/DoraemonQRun/Channel.php", form);
        yield return w;
        if (w.error == null) {
            if(w.text.Length>9)
            {
                MiddleApi.setMoreGameState(1);
            }
            JNIMethod("CheckChannel", w.text);
        }
    }

    public void Buy(String idx, float money, string orderid) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // This overload runs the SDK buy call on the Android UI thread and passes idx and orderid
        // as given, without mapping idx to a pay code.
        jo.Call("runOnUiThread", new AndroidJavaRunnable ( () => {
            // 在UI线程调用另一个 Java 插件
            using (AndroidJavaClass jc_in = new AndroidJavaClass("com.polo.doraemon.SDKTool"))
            {
                jc_in.CallStatic("buy", idx, orderid, fail_mark, success_mark);
            }
        } ) );
    }

}
