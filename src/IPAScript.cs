/*
 * Bridges purchases and messages to the current Android activity through UnityPlayer. Buy
 * throttles requests, calls the activity's _Buy and stores cb. RechargeSuccess and RechargeFail
 * receive the product index as a string, log the outcome and pass cb 0 or 1 with the parsed index.
 * GetInstance returns the object set in Awake, or looks up the component on the object named
 * android_recv.
 */
using UnityEngine;
using System.Collections;

public class IPAScript : MonoBehaviour
{

    private static IPAScript _instance;
    public System.Action<int, int> cb;//buy result,product id

    /// <summary>
    /// Realtime of the last Buy that got through, used for the two-second throttle.
    /// </summary>
    public float touch_time;

    public static IPAScript GetInstance()
    {
        if (_instance == null)
        {
            _instance = GameObject.Find("android_recv").GetComponent<IPAScript>();
        }
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
   
    }

    public void Buy(int idx, System.Action<int, int> cb)
    {
        // Example: a Buy at 10.0 s followed by one at 11.5 s gives 1.5 < 2, so the second shows an
        // alert and is dropped; touch_time stays 10.0.
        if (Time.realtimeSinceStartup - touch_time < 2)
        {
            WindowManager.GetInstance().OpenWindow(Config.WindowKey.ALERT, new ArrayList { "操作过于频繁,请稍后再操作!" });
            return;
        }

        JNIMethod("_Buy", idx);
        // cb is kept after a result arrives, so every later result also reaches it until another
        // Buy replaces it.
        this.cb = cb;
        touch_time = Time.realtimeSinceStartup;
    }

    public void SetMsgReciver(string goName)
    {
        JNIMethod("_SetMsgReciver", goName);
    }

    public void RechargeSuccess(string index)
    {
        if (cb != null)
        {
            ActionTrace.instance.upLoadData(index.ToString() + "收费点支付", "成功");
            // int.Parse throws on an index that is not a number, and this happens after the upload
            // call.
            cb.Invoke(0, int.Parse(index));
        }
    }

    public void RechargeFail(string index)
    {
        if (cb != null)
        {
            ActionTrace.instance.upLoadData(index.ToString()+"收费点支付", "失败");
            cb.Invoke(1, int.Parse(index));
        }

    }

    public void SetPushAlertWindow()
    {
        Sales.Instance.ShowAlertWindow = true;
    }

    public void JNIMethod(string name)
    {
        // Each call gets fresh Java references, and using disposes them before returning.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(name);
            }
        }
    }

    public void JNIMethod(string name, params object[] arg)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(name, arg);
            }
        }
    }

    public string JNIMethodGetString(string name, params object[] arg)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return jo.Call<string>(name, arg);
            }
        }
    }

    public int JNIMethodGetInt(string name, params object[] arg)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return  (int)jo.Call<int>(name, arg);
            }
        }
    }


}
