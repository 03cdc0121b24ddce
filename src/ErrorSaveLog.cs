/*
 * Copies Unity error-level log messages into ErrorLog.txt under the persistent data path through a
 * single lazily created instance. StartSaveLog creates it, which deletes the old file and hooks
 * the log callback. OverSaveLog unhooks it and drops the instance, so a later StartSaveLog starts
 * a new file.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class ErrorSaveLog{
	private static ErrorSaveLog esl;
	private bool stared;
	private List<string> mWriteTxt;
	private string outpath;
	
	private ErrorSaveLog(){
		mWriteTxt = new List<string>();
		outpath = Application.persistentDataPath +"/ErrorLog.txt";
		if (File.Exists (outpath))
			File.Delete (outpath);
		Application.RegisterLogCallback (LogCallback);
		stared = true;
	}
	
	~ErrorSaveLog(){
		Clear();
	}
	
	private void Clear(){
		if (stared) {
			Application.RegisterLogCallback(null);
			stared = false;
		}
	}
	
	private void LogCallback(string condition, string stackTrace, LogType type){
		// Only LogType.Error passes here; warnings, asserts and exceptions are not written.
		if (type == LogType.Error) {
			mWriteTxt.Add(condition);
			mWriteTxt.Add(stackTrace);
			if(mWriteTxt.Count>0){
				// Each buffered line is appended with its own writer and then removed, so the
				// buffer is empty when the callback returns.
				string[] cache = mWriteTxt.ToArray();
				foreach(string t in cache){
					using (StreamWriter sw = new StreamWriter(outpath, true, Encoding.UTF8)) {
						sw.WriteLine(t);
					}
					mWriteTxt.Remove(t);
				}
			}
		}
	}
	
	//public method.
	public static void StartSaveLog(){
		if (esl == null) {
			esl = new ErrorSaveLog();
		}
	}
	
	public static void OverSaveLog(){
		if (esl != null) {
			esl.Clear();
		}
		esl = null;
	}
}
