/*
 * Skill that sets GameData's dropSaveForPet to its first value, truncated to int, on install and
 * sets it to zero on uninstall.
 */
using UnityEngine;
using LitJson;
using Holoville.HOTween;

public class PetSkill_DropSave : IPetSkill {
	
	
	public void InitSkill(PetBase pet,float[] vauleParams,string configParams){
		GameData.GetInstance().dropSaveForPet = (int)vauleParams[0];
	}
	
	public void UninstallSkill(){
		GameData.GetInstance().dropSaveForPet = 0;
	}
	
	public void SkillUpdate(){
		
	}
	
}
