/*
 * When its cooldown expires, this pet skill sends the pet to the farthest qualifying base item
 * ahead and swaps that item for a random one from a configured list. InitSkill reads the cooldown
 * and item duration from the pet's values and the item lists from the config JSON. UseSkill picks
 * the target and puts the pet into UsedSkill. _SkillUpdate steers until the pet arrives, and
 * SkillOver spawns the item and returns to Stay.
 */
using UnityEngine;
using LitJson;
using Holoville.HOTween;
using System.Collections.Generic;

public class PetSkill_MakeItemForFood : PetSkillCoolTimeType {
	
	const int useSkillMultiSpeed = 3;
	ItemBase targetItem;
	string[] baseItemIDs;
	MGameMain gamemain;
	public ItemBase[] itemPrefabs;
	
	float? itemDuration;

	public override void InitSkill(PetBase pet,float[] vauleParams,string configParams){
		this.pet = pet;
		SetCoolTime(vauleParams[0]);
		ResetSkillCooltime();
		
		// A second value of 0 means no override, so spawned items keep their own duration.
		itemDuration = vauleParams[1] == 0 ? null : (float?)vauleParams[1];
			
		gamemain = MGameMain.GetInstance();
		JSONClass json = JSON.Parse(configParams).AsObject;
		JSONNode target = json["target_item_index"];
		// Both lists accept either a single string or an array.
		if(target is JSONArray){
			JSONArray arr = target.AsArray;
			baseItemIDs = new string[arr.Count];
			for(int i=0;i<baseItemIDs.Length;i++){
				baseItemIDs[i] = (string)arr[i];
			}
		}
		else{
			baseItemIDs = new string[]{ (string)target};
		}
		
		string[] makeItemList;
		JSONNode make = json["make_item_index"];
		if(make is JSONArray){
			JSONArray arr = make.AsArray;
			makeItemList = new string[arr.Count];
			for(int i=0;i<makeItemList.Length;i++){
				makeItemList[i] = (string)arr[i];
			}
		}
		else{
			makeItemList = new string[]{  (string)make};
		}
		itemPrefabs = new ItemBase[makeItemList.Length];
		for(int i=0;i<makeItemList.Length;i++){
			// Each entry is "p;name" for the resource loader's item prefabs. Any other prefix
			// loads through the pet-only path table, so every entry needs a part after ';'.
			string[] itemMsg = makeItemList[i].Split(';');
			//默认目录
			if(itemMsg[0] == "p"){
				itemPrefabs[i] = gamemain.resourcesLoader.GetItemPrefab(itemMsg[1]);
			}
			//额外目录
			else{
				itemPrefabs[i] = Resources.Load<ItemBase>(pet.GetPetOnlyItemPath(itemMsg[1]));
			}
		}
	}
	
	public override void UninstallSkill(){
		itemPrefabs = null;
		targetItem = null;
		gamemain = null;
	}

	protected override void _SkillUpdate () {
		if(pet.GetNowPetState() == PetBase.PetState.UsedSkill){
			// Follows the item while its IsUsed is true. Otherwise the item is dropped and the pet
			// keeps heading for the last point.
			if(targetItem != null){
				if(targetItem.IsUsed()){
					pet.SetSeekTargetPoint(targetItem.CacheTranform.localPosition);
				}
				else{
					targetItem = null;
				}
			}
			pet.SeekUpdate();
			// Within 30 units the swap happens.
			if((pet.GetSeekTargetPoint() - (Vector2)(pet.CacheTransform.localPosition)).sqrMagnitude < 30 * 30){
				SkillOver();
			}
		}
	}
	
	protected override void UseSkill(){
		// Example: a pet at x 200 with petMoveSpeed 200 needs 600/600 = 1 second to reach x 800. A
		// role speed of 300 then widens the limit to x < 1100.
		float skillMoveTime = Mathf.Abs(800 - pet.CacheTransform.localPosition.x) / (gamemain.petMoveSpeed * useSkillMultiSpeed);
		float roleMoveX = gamemain.Player.GetNowSpeed() * skillMoveTime;
		List<ItemBase> stageItemList = gamemain.gameFlow.GetOnSceneItemList();
		int stageItemCount = stageItemList.Count;
		int targetIndex = -1;
		float xPos = gamemain.roleBebinPosition.x + 300;
		// xPos only grows, so the loop ends on the rightmost item that matches. A match has
		// AffectedType Node, lies between the role's start x + 300 and the limit, and sits between
		// the role's start height and 640.
		for(int i = 0 ; i < stageItemCount ; i++){
			Vector2 pos = stageItemList[i].GetPosition();
			if(IsBaseItem(stageItemList[i].itemID) && stageItemList[i].nowAffectedType == ItemBase.AffectedType.Node){
				if(stageItemList[i].GetPosition().x < 800 + roleMoveX
				&& pos.x > xPos 
				&& pos.y < 640 
				&& pos.y > gamemain.roleBebinPosition.y){
					targetIndex = i;
					xPos = stageItemList[i].GetPosition().x;
				}
			}
		}
		// With no match the cooldown stays expired, so UseSkill tries again next frame.
		if(targetIndex != -1){
			targetItem = stageItemList[targetIndex];
			// Leaving Stay stops the cooldown from ticking while the pet travels.
			pet.ChangePetState(PetBase.PetState.UsedSkill);
			pet.SetSeekSpeedMulti( useSkillMultiSpeed);
			pet.PlayUseSkillAudio();
			GameData.GetInstance().saveInfo_PET_SKILL_COUNT++;
		}
	}
	
	private void SkillOver(){
		pet.ChangXSpriteAction(pet.makeItemAcionInfo);
		if(itemPrefabs.Length > 0){
			// Random.Range with int bounds excludes the maximum, so any prefab index can be drawn.
			ItemBase preitem = itemPrefabs[UnityEngine.Random.Range(0, itemPrefabs.Length)];
			ItemBase item = ObjectFactory.CreateObject(preitem,gamemain.elementLayer) as ItemBase;
			Transform tr = item.transform;
			tr.localPosition = pet.GetSeekTargetPoint();
			tr.localScale = Vector3.one * 1.2f;
			// Pops the new item from 4x scale down to 1.2x over 0.2 seconds.
			HOTween.From(tr,0.2f,new TweenParms().Prop("localScale",Vector3.one * 4.0f));
			gamemain.gameFlow.AddElementOnMoveList(item);
			item.StickItem();
			item.isStageItem = false;
			item.itemID = gamemain.resourcesLoader.GetItemId(preitem);
			if(itemDuration != null){
				item.duration = itemDuration;
			}
		
			// If the target stopped being used, targetItem is already null and nothing is deleted.
			if(targetItem != null){
				ObjectFactory.DeteleObject(targetItem);
			}
			targetItem = null;
		}
		pet.ChangePetState(PetBase.PetState.Stay);
		ResetSkillCooltime();
		// Speed 3 lasts until the Stay branch finds the pet back at the pull point.
		pet.SetSeekSpeedMulti(3);
	}
	private bool IsBaseItem(string id){
		if(!string.IsNullOrEmpty(id)){
			for(int i=0;i<baseItemIDs.Length;i++){
				if(id.Equals(baseItemIDs[i])){
					return true;
				}
			}
		}
		return false;
	}
	
}
