/*
 * Holds XSpriteActionInfo entries with priority levels in three parallel lists that always share
 * indices; the constructor adds the base entry at level 0. Add and Remove identify entries by
 * GetHashCode, and GetTopAction returns the entry with the highest level.
 */
using UnityEngine;
using System.Collections.Generic;

public class XSpriteActionGroup 
{
	private List<int> actionHashs;
	private List<XSpriteActionInfo> actionInfos;
	private List<int> actionLevel;

	public XSpriteActionGroup(XSpriteActionInfo baseInfo){
		actionHashs = new List<int>();
		actionHashs.Add (baseInfo.GetHashCode ());
		
		actionInfos = new List<XSpriteActionInfo>();	
		actionInfos.Add (baseInfo);

		actionLevel = new List<int>();
		actionLevel.Add(0);
	}

	public void Add(XSpriteActionInfo info, uint level){
		int hash = info.GetHashCode ();
		// An entry whose hash is already present is ignored, so adding it again does not change
		// its level.
		if (!actionHashs.Contains (hash)) {
			actionHashs.Add(hash);
			actionInfos.Add(info);
			actionLevel.Add((int)level);
		}
	}

	public void Remove(XSpriteActionInfo info){
		int hash = info.GetHashCode ();
		if (actionHashs.Contains (hash)) {
			
			// The same index is removed from all three lists to keep them aligned. The base entry
			// can be removed too, and on an empty group GetTopAction reads index -1 and throws.
			int index = actionHashs.FindIndex (
				delegate(int i){
				return i.Equals(hash);
			}
			);
			
			actionHashs.RemoveAt(index);
			actionInfos.RemoveAt(index);
			actionLevel.RemoveAt(index);
		}
	}

	public XSpriteActionInfo GetTopAction(){
		int index = -1;
		int maxLevel = -1;
		for (int i = 0; i < actionLevel.Count; i ++) {
			// The strict comparison makes the earliest entry win a tie. A level above int.MaxValue
			// becomes negative after the cast, so it never beats the base entry.
			if(actionLevel[i] > maxLevel) {
				index = i;
				maxLevel = actionLevel[i];
			}
		}
		return actionInfos [index];
	}

}
