/*
 * A pet that splits its semicolon-separated baseItemID in Start; the default "3;4" gives "3" and
 * "4". IsBaseItem then matches an id exactly against that list and returns false for null or
 * empty.
 */
using UnityEngine;

public class PetMakeItemForFood : PetBase {
	
	const int useSkillMultiSpeed = 3;
	
	public string baseItemID = "3;4";
	public ItemBase[] itemPrefabs;
	
	ItemBase targetItem;
	
	string[] baseItemIDs;
	
	protected override void Start(){
		base.Start();
		string[] arr = baseItemID.Split(';');
		baseItemIDs = new string[arr.Length];
		for(int i=0;i<baseItemIDs.Length;i++){
			baseItemIDs[i] = arr[i];
		}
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
