/*
 * Formats a message from a pattern and its arguments with string.Format, then writes it to the
 * Unity console as a log, warning or error.
 */
using UnityEngine;

public static class Debugger {

    public static void Log(string str,params object[] args)
    {
        str = string.Format(str,args);

        UnityEngine.Debug.Log(str);
    }
    
    public static void LogWarning(string str,params object[] args)
    {
        str = string.Format(str,args);
        
        UnityEngine.Debug.LogWarning(str);
    }
    
    public static void LogError(string str,params object[] args)
    {
        str = string.Format(str,args);
        
        UnityEngine.Debug.LogError(str);
    }
}
