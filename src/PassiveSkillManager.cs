/*
 * Keeps at most one passive skill per id. ReadyPassive adds values to the stored skill with that
 * id, or else builds one through CreatePassiveObject, feeds it the values and stores it.
 * ActivatePassive calls every stored skill, newest first. CreatePassiveObject knows only id 0, so
 * readying any other id does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PassiveSkillManager {
	
	struct AddedPassive{
		public int id;
		public IPassiveSkill passeve;
	}
	
	List<AddedPassive> readiedPassives = new List<AddedPassive>();
	
	public PassiveSkillManager(){
	}
	
	public void ReadyPassive(int id,params float[] values){
		int index = -1;
		for(int i=readiedPassives.Count-1;i>=0;i--){
			if(id == readiedPassives[i].id){
				index = i;
				break;
			}
		}
		
		if(index != -1){
			readiedPassives[index].passeve.AddVaule(values);
		}
		else{
			IPassiveSkill passiveObject = CreatePassiveObject(id);
			if(passiveObject != null){
				AddedPassive p;
					p.id = id;
					p.passeve = passiveObject;
				p.passeve.AddVaule(values);
				readiedPassives.Add(p);
			}
		}
	}
	
	public void ActivatePassive(){
		for(int i=readiedPassives.Count-1;i>=0;i--){
			readiedPassives[i].passeve.ActivatePassive();
		}
	}
	
	IPassiveSkill CreatePassiveObject(int id){
		switch(id){
			case 0 : return new PassiveTest();
		}
		
		return null;
	}
}

public class PassiveTest : IPassiveSkill {
	
	public PassiveTest(){
	}
	
	public void ActivatePassive(){
		
	}
	
	public void AddVaule(float[] vaules){
		
	}
	
}
