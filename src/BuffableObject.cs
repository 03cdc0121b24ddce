/*
 * Keeps an object's active buffs keyed by name, one instance per name. ApplyBuff either refreshes
 * an existing buff, or checks clash lists in both directions before cloning the template and
 * activating the copy. The removal methods delete a buff and drop it from the map.
 */
using UnityEngine;
using System.Collections.Generic;

//可添加buff的物体
public class BuffableObject : MonoBehaviour
{

    /// <summary>
    /// This map is created in Awake, so no buff can be applied before Awake runs.
    /// </summary>
    private Dictionary<string, Buff> activedBuffs;
    
    private void Awake()
    {
        activedBuffs = new Dictionary<string, Buff>();
    }

    public void ApplyBuff(Buff b, float duration)
    {
		// An empty BuffName falls back to the template object's name, which then becomes the key.
		string buffName = (b.BuffName == string.Empty) ? b.name : b.BuffName;
        if (activedBuffs.ContainsKey(buffName))
        {
            // A non-positive duration keeps the buff's current Duration and only restarts its
            // timer.
            if (duration > 0) {
                activedBuffs[buffName].Duration = duration;
            }
			activedBuffs [buffName].RefreshBuffTime();
			
		}
		else {
					
			// A new buff is refused outright if any buff it clashes with is already active.
			foreach (string cb in b.clashBuffs) {
				if (activedBuffs.ContainsKey(cb)) {
					return;
				}
			}
			
			
			// The keys are copied first because ClearBuffImmediately removes entries from the
			// dictionary inside the loop.
			string[] keys = new string[activedBuffs.Keys.Count];
			activedBuffs.Keys.CopyTo(keys, 0);
			
			for (int i = 0; i < keys.Length; i++) {
				string[] cbs = activedBuffs[keys[i]].clashBuffs;
				for (int j = 0; j < cbs.Length; j++) {		
					if (cbs[j].Equals(buffName) == true) {
						ClearBuffImmediately(keys[i]);
						break;
					}
				}
			}
			
			// The template is cloned so each object owns its own buff instance; the copy is stored
			// under the resolved key before it is activated.
			Buff newBuff = Instantiate (b) as Buff;
			if (newBuff.BuffName != buffName ) {
				newBuff.BuffName = buffName;
			}
			activedBuffs.Add (buffName, newBuff);
			if (duration > 0) {
				newBuff.Duration = duration;
			}
			newBuff.ActiveBuff (this); //激活该buff
		}
		
    }
	
	public void ApplyBuff(Buff b){
		ApplyBuff(b, 0);
	}

	public void RefreshBuffTime(string buffName){
		if (activedBuffs.ContainsKey (buffName)) {
			activedBuffs [buffName].RefreshBuffTime();
		}
	}

	public void RemoveBuffImmediately(string name)
	{
        if (activedBuffs.ContainsKey(name))
        {
            // This differs from ClearBuffImmediately only in passing false to
            // DeleteBuffImmediately.
            activedBuffs[name].DeleteBuffImmediately(false);
            activedBuffs.Remove(name);
        }
    }

    public void ClearBuffImmediately(string name) {
        if (activedBuffs.ContainsKey(name)) {
            activedBuffs[name].DeleteBuffImmediately(true);
            activedBuffs.Remove(name);
        }
    }
	
	public void DeleteAllBuffsImmediately(){
		string[] keys = new string[activedBuffs.Keys.Count];
		activedBuffs.Keys.CopyTo (keys, 0);
		foreach (string key in keys) {
			activedBuffs [key].DeleteBuffImmediately (true);
			activedBuffs.Remove (key);
		}
		
		activedBuffs.Clear ();
	}
        
}
