/*
 * On start, adds the current role's pet's first skill value to GameData's probDropSaveOnceProb.
 */
using UnityEngine;

public class PetDropSaveOnce : PetBase {

	protected override void Start(){
		base.Start();	
		GameData.GetInstance().probDropSaveOnceProb += GameData.GetInstance().petDatas[GameData.GetInstance().roleDatas[ GameData.GetInstance().currectUsedRoleSuffix].usedPetID].petSkillParams[0];
	}
}
