/*
 * On start, adds the current role's pet's first skill value, truncated to int, to GameData's
 * dropSaveForPet.
 */
using UnityEngine;

public class PetDropSave : PetBase {

	protected override void Start(){
		base.Start();
		GameData.GetInstance().dropSaveForPet += (int)GameData.GetInstance().petDatas[GameData.GetInstance().roleDatas[ GameData.GetInstance().currectUsedRoleSuffix].usedPetID].petSkillParams[0];
	}
}
