/*
 * Process-wide singleton whose Load coroutine requests a file under the streaming assets path and
 * invokes the optional callback once the request finishes.
 */
using UnityEngine;
using System.Collections;

public class RoleInfoConfig {
	
	public string[] dora_skill_name;
	public string[] dora_skill_info;
	
	public string[] role_skill_name;
	public string[] role_skill_info;
	
	public delegate void CallBack ();
	public static readonly RoleInfoConfig Single = new RoleInfoConfig();
	
	public IEnumerator Load (string file, CallBack onLoaded) {
		WWW www = new WWW (VTools.GetStreamingAssetsPath()+file);
		yield return www;
		if (onLoaded != null) {
			onLoaded();
		}
	}
}
