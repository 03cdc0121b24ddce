/*
 * Static helpers that start HOTween tweens on transforms, NGUI widgets and UILabels and report
 * each finish to Lua. Each show method builds or reuses TweenParms and passes the target
 * GameObject as the completion parameter; the matching private callback takes it back out of
 * e.parms and calls a named function in main.lua with it. initialize must run before
 * showHotweenAlphaWindow, which reuses the shared localAlphaAnima.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class HotTweenManager : MonoBehaviour
{

    /// <summary>
    /// Shared parameter objects: the two number fields are rebuilt on each label call, while
    /// localScaleAnima and localAlphaAnima are only set by initialize.
    /// </summary>
    public static TweenParms localScaleAnima;
    public static TweenParms localAlphaAnima;
    public static TweenParms localNumberAnima;
    public static TweenParms localThousandNumberAnima;

    public static void initialize()
    {
        localScaleAnima = new TweenParms().Prop("localScale", new Vector3(1, 1, 1));
        localAlphaAnima = new TweenParms().Prop("alpha", 1);
    }

    public static bool showHotweenScaleWindow(Transform transform,float time,Vector3 target_scale,float delaytime,string easeType)
    {
        GameObject game_obj = transform.gameObject;

        HOTween.Restart(transform);
        TweenParms anima = new TweenParms();
        anima.Prop("localScale", target_scale);
        // TimeScaleIndependentUpdate lets the tween run while Time.timeScale is 0, such as in a
        // paused game.
        anima.UpdateType(UpdateType.TimeScaleIndependentUpdate);
        anima.OnComplete(scaleInComplete, new object[] { game_obj });
        if (delaytime != 0)
        {
            anima.Delay(delaytime);
        }
       
        if (easeType != null && !easeType.Equals(String.Empty))
        {
            
            // easeType must be an exact, case-sensitive EaseType member name, or Enum.Parse throws
            // ArgumentException; a null or empty easeType keeps the default ease.
            EaseType ease_type = (EaseType)(System.Enum.Parse(typeof(EaseType), easeType));
            anima.Ease(ease_type);
        }

        HOTween.To(transform, time, anima);

        return true;
    }
    private static void scaleInComplete(TweenEvent e)
    {
        // parms is the object[] given to OnComplete, so index 0 is the GameObject captured in
        // showHotweenScaleWindow.
        GameObject obj = (GameObject)((object[])e.parms)[0];
        
        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("callback_show_hotween_scale",obj);
    }

    public static bool showHotweenAlphaWindow(Transform transform)
    {
        XNSprite sprite = transform.gameObject.GetComponent<XNSprite>();
        HOTween.Restart(sprite);
        // Tweens alpha to 1 over 0.5 seconds; UpdateType changes the shared localAlphaAnima, which
        // must already exist through initialize or this line throws NullReferenceException.
        HOTween.To(sprite, 0.5f, localAlphaAnima.UpdateType(UpdateType.TimeScaleIndependentUpdate));

        return true;
    }

    /// <summary>
    /// Same flow as the scale window, but tweening localPosition and reporting through
    /// callback_show_hotween_position.
    /// </summary>
    public static bool showHotweenPositionWindow(Transform transform,float time,Vector3 target_position,float delaytime,string easeType)
    {
        GameObject game_obj = transform.gameObject;
        HOTween.Restart(transform);
        TweenParms anima = new TweenParms();
        anima.Prop("localPosition", target_position);
        anima.UpdateType(UpdateType.TimeScaleIndependentUpdate);
        anima.OnComplete(PositionInComplete, new object[] { game_obj });
        if (delaytime != 0)
        {
            anima.Delay(delaytime);
        }

        if (easeType != null && !easeType.Equals(String.Empty))
        {
            EaseType ease_type = (EaseType)(System.Enum.Parse(typeof(EaseType), easeType));
            anima.Ease(ease_type);
        }

        HOTween.To(transform, time, anima);

        return true;
    }
    private static void PositionInComplete(TweenEvent e)
    {
        GameObject obj = (GameObject)((object[])e.parms)[0];
        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("callback_show_hotween_position", obj);
    }

    public static bool showHotweenAlphaXNSprite(Transform transform,float time,float alpha)
    {
        GameObject game_obj = transform.gameObject;
        // Works on any UIWidget component of the object, with the target alpha and duration taken
        // from the caller.
        UIWidget widget = transform.gameObject.GetComponent<UIWidget>();
        HOTween.Restart(widget);
        HOTween.To(widget, time, new TweenParms().Prop("alpha",alpha).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(AlphaInComplete, new object[] { game_obj }));

        return true;
    }
    private static void AlphaInComplete(TweenEvent e)
    {
        GameObject obj = (GameObject)((object[])e.parms)[0];
        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("callback_show_hotween_alpha", obj);
    }

    /// <summary>
    /// increase_value is used as the duration in seconds, and labelValue is reset to source_value
    /// first so that each call counts up from that value.
    /// </summary>
    public static bool showHotweenLabelNumber(Transform transform,float increase_value,float source_value,float target_value)
    {
        GameObject game_obj = transform.gameObject;
        localNumberAnima = new TweenParms().Prop("labelValue", target_value);

        UILabel label = game_obj.GetComponent<UILabel>();
        label.labelValue = source_value;

        // Unlike the window tweens this uses UpdateType.Update, so the count halts while
        // Time.timeScale is 0; OnUpdate rewrites the text on each tween update.
        HOTween.To(label, increase_value,
               localNumberAnima.UpdateType(UpdateType.Update).OnUpdate(NumberInUpdate, new object[] { game_obj }).OnComplete(NumberInComplete, new object[] { game_obj })
            );
        return true;
    }
    private static void NumberInComplete(TweenEvent e)
    {
        GameObject obj = (GameObject)((object[])e.parms)[0];

        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("callback_show_hotween_label_number", obj);
    }
    private static void NumberInUpdate(TweenEvent e)
    {
        UILabel label = ((GameObject)((object[])e.parms)[0]).GetComponent<UILabel>();
        // Convert.ToInt32 rounds to nearest with ties to even, so 12.5 shows as 12 and 13.5 as 14.
        label.text = Convert.ToString(Convert.ToInt32(label.labelValue));
 
    }

    public static bool showHotweenLabelThousandNumber(Transform transform, float increase_value, float source_value, float target_value)
    {
        GameObject game_obj = transform.gameObject;
        localThousandNumberAnima = new TweenParms().Prop("labelValue", target_value);

        UILabel label = game_obj.GetComponent<UILabel>();
        label.labelValue = source_value;

        HOTween.To(label, increase_value,
               localThousandNumberAnima.UpdateType(UpdateType.Update).OnUpdate(ThousandNumberInUpdate, new object[] { game_obj }).OnComplete(ThousandNumberComplete, new object[] { game_obj })
            );
        return true;
    }
    private static void ThousandNumberComplete(TweenEvent e)
    {
        GameObject obj = (GameObject)((object[])e.parms)[0];

        LuaScriptMgr.Instance.DoFile("main.lua");
        LuaScriptMgr.Instance.CallLuaFunction("callback_show_hotween_thousand_label_number", obj);
    }
    private static void ThousandNumberInUpdate(TweenEvent e)
    {
        UILabel label = ((GameObject)((object[])e.parms)[0]).GetComponent<UILabel>();
        string value = Convert.ToString(Convert.ToInt32(label.labelValue));
        // N0 adds the current culture's group separators; for example, labelValue 1234567 shows as
        // "1,234,567" under an English culture.
        label.text = string.Format("{0:N0}",Convert.ToDecimal(value));
    }
}
