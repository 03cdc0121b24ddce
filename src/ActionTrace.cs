/*
 * Singleton that sends a key and an optional content string, empty by default, to the native
 * UpLoadData method through ExScript.JNIMethod.
 */
using UnityEngine;

public class ActionTrace 
{
	private ExScript script;
	
	public static readonly ActionTrace instance = new ActionTrace();
	
	private ActionTrace()
	{
		script = ExScript.GetInstance();
	}
	

	public void upLoadData(string key,string content = "")
	{
		ExScript.JNIMethod ("UpLoadData",new object[]{key,content});
	}
}
