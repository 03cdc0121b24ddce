/*
 * Config-driven sales pushes. Sales is a singleton that resolves a push key into a function entry.
 * Gift pushes open the GIFT window while the purchase limit allows, and other pushes go through
 * PushAlert, either after the player confirms an ALERT window or straight away. PushAlert stores
 * the function's parameter array in the codes dictionary it shares with Sales, keyed by price id,
 * then starts the purchase. CheckPush later reads those parameters back by that id.
 */
using System.Collections.Generic;
using System;
using LitJson;
using System.Collections;

public class Sales
{
    /// <summary>
    /// When false, non-gift pushes skip the alert and go straight to the purchase.
    /// </summary>
    public bool ShowAlertWindow;
    public enum Object
    {
        GIFT,LEVEL_UP,MULPITLE
    }

    private Dictionary<string, int[]> codes;

    static public readonly Sales Instance = new Sales();
    Sales()
    {
        codes = new Dictionary<string, int[]>();
    }

    /// <summary>
    /// Finds the first entry in the key's check-field array whose text contains check, then uses
    /// that same index into the push array to pick the push key. With no match nothing happens and
    /// the callback is not called.
    /// </summary>
    public void Push(string key, string check, Action<int,int> callback = null)
    {
        JSONArray array = (JSONArray)Configer.GetConfig("sales_" + key + "_判断字段.arr");
        int count = array.Count;
        int selected = -1;
        for (int i = 0; i < count; ++i)
        {
            if (array[i].ToString().IndexOf(check) >= 0)
            {
                selected = i;
                break;
            }
        }
        if (selected >= 0)
        {
            array = (JSONArray)Configer.GetConfig("sales_" + key + "_推送.arr");
            Push((string)array[selected], callback);
        }
    }

    public void Push(string key, Action<int, int> callback = null)
    {
        PushObject obj = new PushObject();
        string function = (string)Configer.GetConfig("sales_" + key + "_功能.st");

        // An empty function name reports result 1 to the callback at once, the same value used for
        // a declined or exhausted push.
        if (function.Length < 1)
        {
            if (callback != null) callback(1, 0);
            return;
        }
        
        obj.type = (Object)((int)Configer.GetConfig("sales_" + key + "_类型.i")); 
        obj.id = (int)Configer.GetConfig(function + "_价格.i");

        // 连续推送
        JSONArray array = (JSONArray)Configer.GetConfig("sales_" + key + "_后续推送.arr");
        int count = array.Count;

        if (count > 0)
        {
            obj.continue_push = new int[count,2];
            for (int i = 0; i < count; i += 2)
            {
                obj.continue_push[i, 0] = array[i].AsInt;
                obj.continue_push[i, 1] = array[i + 1].AsInt;
            }
        }

        WindowManager wm = WindowManager.GetInstance();
        if (obj.type == Object.GIFT)
        {
            SourcesManager sm = SourcesManager.Instance;
            // Gift ids start at 200, so id 203 reads gift_name[3]. A configured limit of 0 means
            // no limit; otherwise the window opens only while the bought count is below the limit.
            int gift_id = (int)Configer.GetConfig(function + "_ID.i");
            string gift_key = "gift_" + sm.gift_name[gift_id - 200];
            int times = (int)Configer.GetConfig(gift_key + "_购买数.i");
            int donw_times = (short)DataRWiter.GetData("active_己入手礼包_" + sm.gift_name[gift_id - 200]);
            if (times == 0 || donw_times < times)
            {
                ArrayList arr = new ArrayList();
                arr.Add(gift_id);
                // The GIFT window receives both the id and the callback, so the callback result
                // comes from that window.
                arr.Add( callback );
                wm.OpenWindow(Config.WindowKey.GIFT,arr);
            }
            else
            {
                if (callback != null) callback(1, 0);
            }
        }
        else
        {
            PushAlert alert = new PushAlert();
            alert.codes = codes;
            alert.obj_id = obj.id;
            alert.function = function;
            alert.callback = callback;
            if (ShowAlertWindow)
            {            
                WindowManager wmgr = wm;
                // The alert opens on the next frame through the window manager's coroutine. It
                // shows the function's description text and uses the PushAlert as its confirm
                // callback.
                wm.StartCoroutine(DelayFunction.InvokeNextFrame(() =>
                {
                    WindowManager wmm = wmgr;
                    ArrayList args = new ArrayList();
                    args.Add(Configer.GetConfig(function + "_说明.st"));
                    args.Add(alert);
                    wmm.OpenWindow(Config.WindowKey.ALERT, args);
                }));
            }
            else
            {
                alert.OnMessage(1);
            }
        }
    }

    /// <summary>
    /// The key is the price id in decimal. Returns null when no purchase with that id has been
    /// started.
    /// </summary>
    public int[] CheckPush(int code)
    {
        string key = System.Convert.ToString(code);
        if (codes.ContainsKey(key))
        {
            return codes[key];
        }
        return null;
    }
}

class PushAlert : AlertBoxMessageCallBack
{
    public Dictionary<string, int[]> codes;
    public int obj_id;
    public string function;
    public Action<int, int> callback;
    /// <summary>
    /// Confirming replaces any earlier parameter entry for this price id before buying, so the
    /// latest push's parameters take effect. Declining reports result 1.
    /// </summary>
    public void OnMessage(int selected)
    {
        if (selected == 1)
        {
            string key = System.Convert.ToString(obj_id);
            if (codes.ContainsKey(key))
            {
                codes.Remove(key);
            }
            JSONArray array = (JSONArray)Configer.GetConfig(function + "_参数.arr");
            int count = array.Count;
            int[] values = new int[count];
            for (int i = 0; i < count; ++i)
            {
                values[i] =  array[i].AsInt;
            }
            codes.Add(key, values);
            IPAScript.GetInstance().Buy(obj_id, callback);
        }
        else
        {
            if (callback != null) callback(1, 0);
        }
    }
}

public class PushObject
{
    public Sales.Object type;
    public int id;

    public int[,] continue_push;
}
