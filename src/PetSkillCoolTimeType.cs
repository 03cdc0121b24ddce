/*
 * Base for pet skills with an automatic cooldown. SkillUpdate counts it down only while the pet is
 * in Stay and skills are allowed. Once it is at or below zero, UseSkill is called every frame
 * until the subclass calls ResetSkillCooltime. _SkillUpdate runs every frame.
 */
using UnityEngine;

public abstract class PetSkillCoolTimeType : IPetSkill {

	float coolTime;
	float skillCoolTime;
	
	protected PetBase pet;
	
	public abstract void InitSkill(PetBase pet,float[] vauleParams,string configParams);
	public abstract void UninstallSkill();

	public void SkillUpdate () {
		if(pet.GetNowPetState() == PetBase.PetState.Stay){
			CheckSkillCoolTime();
		}
		_SkillUpdate();
	}
	
	/// <summary>
	/// InitSkill should call this and then ResetSkillCooltime. Otherwise skillCoolTime starts at 0
	/// and the skill fires on the first eligible frame.
	/// </summary>
	protected void SetCoolTime(float a){
		coolTime = a;
	}
	
	private void CheckSkillCoolTime(){
		if(!pet.GetCanUsedSkill()){
			return;
		}
		skillCoolTime -= Time.deltaTime;
		if(skillCoolTime <= 0.0f){
			UseSkill();
		}
	}
	
	protected void ResetSkillCooltime(){
		skillCoolTime = coolTime;
	}
	
	protected abstract void _SkillUpdate();
	
	protected abstract void UseSkill();
}
