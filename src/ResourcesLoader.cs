/*
 * Reads configuration and loads prefabs at startup, then serves them through getters.
 * LoadAllResourcesLoader must run before PrestrainAllResoures or any getter. It initialises
 * GameData, builds one hidden obstacle template per config entry, registers fight items with
 * GameIdManager, stores per-obstacle scores and prizes in GameData, and finds the Bonus and Boss
 * theme ids. PrestrainAllResoures then sends each template through ObjectFactory once, so that
 * copies exist before they are needed. The floor getters index the ResourcesData tables by floor
 * id and theme id.
 */
using UnityEngine;
using LitJson;

public class ResourcesLoader : MonoBehaviour {

	public string floorPath;
	private Floor floorPrefab;

	private int bonusThemeID;
	private int bossThemeID;

	public Sprite cloudSprite;

	/// <summary>
	/// Keyed by the obstacle "id". The values are template components on scene objects parented
	/// under this loader, not loaded assets.
	/// </summary>
	private System.Collections.Generic.Dictionary<int,ObstacleBase> obstaclePrefabs;
	public string itemPath;
	public string[] itemNames;
	/// <summary>
	/// Keyed by the item_index string from item.json.
	/// </summary>
	private System.Collections.Generic.Dictionary<string,ItemBase> itemPrefabs;

	private GameObject storyEndpointPrefab;

	public string tutorialsEndPointPath;
	private GameObject tutorialsEndpointPrefab;

	public string tutorialsTipsPath;
	private ItemBase tutorialsTipsPrefab;

	public string dokodemoTransferPath;
	private DokodemoTransfer dokodemoTransferPrefab;

	public string dokodemoStartingPath;
	private Dokodemo dokodemoStartingPrefab;

	
	public void LoadAllResourcesLoader(){
		float currtime = Time.realtimeSinceStartup;

		Transform transform = this.transform;
		
		//初始化游戏全局数据
		GameData globalData = GameData.GetInstance ();
		// Global data is initialised first because the item and obstacle sections below add
		// entries to its dictionaries.
		globalData.InitGlobalData (); 

		// The path is joined directly to "floor", so floorPath needs its trailing separator; for
		// example, "Prefabs/" gives "Prefabs/floor".
		floorPrefab = Resources.Load<Floor>(floorPath + "floor");

		//每个关卡用到的障碍物预制实例
		obstaclePrefabs = new System.Collections.Generic.Dictionary<int, ObstacleBase>();
		string str = MiddleApi.getFileDataFromConfig("map/obstacle_config.json");
		JSONArray temp_JsonObstacle = JSON.Parse(str)["obstacles"].AsArray;

		// Each entry in "obstacles" becomes one template, but only when it defines a "default"
		// state.
		for(int i=0;i<temp_JsonObstacle.Count;i++){
			JSONClass temp_JsonDic = temp_JsonObstacle[i].AsObject;
			int id = temp_JsonDic["id"].AsInt;
			string name = temp_JsonDic["name"].ToString();
			bool dcd = temp_JsonDic["can_not_damage"].AsBool;

			int type = temp_JsonObstacle[i]["type"].AsInt;
			JSONArray typeParams = temp_JsonObstacle[i]["type_params"].AsArray;

			// The handle values are cast from integers straight to the enum, so the config numbers
			// must match its members.
			ObstacleBase.HitTestHandle roleUpHitHandle = (ObstacleBase.HitTestHandle)temp_JsonDic["up_handle"].AsInt;
			ObstacleBase.HitTestHandle roleDownHitHandle = (ObstacleBase.HitTestHandle)temp_JsonDic["down_handle"].AsInt;
			ObstacleBase.HitTestHandle roleLeftHitHandle = (ObstacleBase.HitTestHandle)temp_JsonDic["left_handle"].AsInt;
			Vector2 size = new Vector2(temp_JsonDic["size"][0].AsInt,temp_JsonDic["size"][1].AsInt);
			Vector2 hitSize = new Vector2(temp_JsonDic["hit_size"][0].AsInt,temp_JsonDic["hit_size"][1].AsInt);
			Vector2 hitCenter = new Vector2(temp_JsonDic["hit_center"][0].AsInt,temp_JsonDic["hit_center"][1].AsInt);
			//表示状态集合
			System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>();
			// keys and vaules are parallel lists: the state name at index j belongs to the config
			// at index j.
			System.Collections.Generic.List<ObstacleBase.OnceStateConfig> vaules = new System.Collections.Generic.List<ObstacleBase.OnceStateConfig>();
			JSONArray temp_JsonStateList = temp_JsonDic["state"].AsArray;
			for (int j=0;j<temp_JsonStateList.Count;j++ ){
				JSONClass temp_JsonState = temp_JsonStateList[j].AsObject;
				string state = temp_JsonState["state"].ToString();
				string dsin = temp_JsonState["action"]["sin"].ToString();
				int dfps = temp_JsonState["action"]["fps"].AsInt;

				ObstacleBase.StateAnimaLoopType loopType = (ObstacleBase.StateAnimaLoopType)temp_JsonState["action_mode"].AsInt;
				ObstacleBase.StateSkipType skipType = (ObstacleBase.StateSkipType)temp_JsonState["skip_type"].AsInt;
				string skipTarget = temp_JsonState["skip_target"].ToString();

				JSONArray temp_JsonSkipParams = temp_JsonState["skip_params"].AsArray;
				float[] skipParams = new float[temp_JsonSkipParams.Count];
				for(int k=0;k<skipParams.Length;k++){
					// Skip parameters are read with AsInt, so they hold whole numbers even though
					// the array is float.
					skipParams[k] = temp_JsonSkipParams[k].AsInt;
				}

				ObstacleBase.OnceStateConfig onceStateConfig;
				onceStateConfig = new ObstacleBase.OnceStateConfig();
				onceStateConfig.InitTheme();
				onceStateConfig.loopType = loopType;
				// "sin" must have the form "file:action"; for example, "obs/rock:idle" gives file
				// "res/obs/rock" and action "idle". A wrong part count is only logged; with no
				// colon, dstrs[1] then throws IndexOutOfRangeException.
				string[] dstrs = dsin.Split(new char[]{':'});
				if(dstrs.Length!=2){
					Debug.LogError("障碍物:"+name+" 状态:"+state+" 默认主题动作路径错误");
				}
				onceStateConfig.defaultThemeFile = "res/"+dstrs[0];
				onceStateConfig.defaultThemeAction = dstrs[1];
				onceStateConfig.defaultThemeFps = dfps;

				onceStateConfig.skipType = skipType;
				onceStateConfig.skipTarget = skipTarget;
				onceStateConfig.skipParams = skipParams;

				JSONClass temp_JsonThemeList = temp_JsonState["action_theme"].AsObject;
				// The keys of "action_theme" are theme numbers written as strings, such as "3".
				// int.Parse throws on any key that is not numeric.
				foreach(System.Collections.Generic.KeyValuePair<string,JSONNode> temp_JsonTheme in temp_JsonThemeList){
					int tTheme = int.Parse(temp_JsonTheme.Key);
					int tfps = temp_JsonTheme.Value["fps"].AsInt;
					string[] tstrs = temp_JsonTheme.Value["sin"].ToString().Split(new char[]{':'});
					if(tstrs.Length!=2){
						Debug.LogError("障碍物:"+name+" 状态:"+state+" 主题:"+tTheme+" 动作路径错误");
					}
					onceStateConfig.AddThemeFile(tTheme,"res/"+tstrs[0]);
					onceStateConfig.AddThemeAction(tTheme,tstrs[1]);
					onceStateConfig.AddThemeFps(tTheme,tfps);
				} 

				keys.Add(state);
				vaules.Add(onceStateConfig);
			}
			
			// The template shows the default state's default-theme file and action, paused, on the
			// "Landform" layer at order 100.
			if(keys.Contains("default")){
				int inext_default = keys.IndexOf("default");
				ObstacleBase.OnceStateConfig onceStateConfig_default = vaules[inext_default];
				GameObject obstacle = new GameObject("Obstacle_"+id);
				XSprite xsprite = XSpriteUtility.AddXSpriteComponent(obstacle , onceStateConfig_default.defaultThemeFile);
				xsprite.ActionName = onceStateConfig_default.defaultThemeAction;
				xsprite.targetAction = xsprite.Action;
				xsprite.Pause();
				xsprite.SortingLayer = "Landform";
				xsprite.SortingOrder = 100;

				ObstacleBase obstacleBase = null;
				// type selects the component: 0 base, 1 spring, 2 cannon, 3 missile. Any other
				// value leaves obstacleBase null, and the assignments below then throw
				// NullReferenceException.
				if(type==0){
					obstacleBase = obstacle.AddComponent<ObstacleBase>();
				}else if(type==1){
					obstacleBase = obstacle.AddComponent<ObstacleSpring>();
				}else if(type ==2){
					obstacleBase = obstacle.AddComponent<ObstacleCannon>(); 
				}else if(type ==3){
					obstacleBase = obstacle.AddComponent<ObstacleMissile>();
					// The missile warning line is on only when type_params[0] is 1. An empty array
					// or any other value turns it off.
					if(typeParams.Count>0 && typeParams[0].AsInt==1){
						(obstacleBase as ObstacleMissile).openWarningLine = true;
					}else{
						(obstacleBase as ObstacleMissile).openWarningLine = false;
					}
				}
				obstacleBase.dontCanDamage = dcd;
				obstacleBase.roleUpHitHandle = roleUpHitHandle;
				obstacleBase.roleDownHitHandle = roleDownHitHandle;
				obstacleBase.roleLeftHitHandle = roleLeftHitHandle;

				obstacleBase.size = size;
				obstacleBase.hitSize = hitSize;
				obstacleBase.hitCenter = hitCenter;

				//让障碍物出现在屏幕外
				obstacleBase.CacheTranform.localPosition = new Vector2(-2000,-2000);

				obstacleBase.obstacleStateKeys= keys;
				obstacleBase.obstacleStateVaules = vaules;

				// Parenting the template under the loader keeps it in the scene; ObjectFactory
				// later clones it from here.
				obstacleBase.CacheTranform.parent = transform;
				
				// Dictionary.Add throws if two config entries share an id.
				obstaclePrefabs.Add(id,obstacleBase);
			}else{
				Debug.LogError("障碍物:"+name+" 不包含default状态");
			}
		}

		itemPrefabs = new System.Collections.Generic.Dictionary<string, ItemBase>();
		string itemIdStr = MiddleApi.getFileDataFromConfig("item/item_id.json");
		JSONNode itemIdNode = JSON.Parse(itemIdStr);

		string itemconfStr = MiddleApi.getFileDataFromConfig("item/item.json");
		JSONArray items = JSON.Parse(itemconfStr)["module_define"].AsArray;
		for(int i=0; i<items.Count; i++)
		{
			// Only items whose handler is "fight_handler" are registered and loaded.
			if(items[i]["item_handler"].ToString().Equals("fight_handler")){
				string item_index = (string)items[i]["item_index"];
				// item_id.json is keyed by item_index: its "i" field gives the numeric id and its
				// "f" field the resource name under itemPath.
				int item_id = itemIdNode[item_index]["i"].AsInt;
				string item_name = itemIdNode[item_index]["f"];

				GameIdManager.AddItem(item_index,item_id); 
				
				ItemBase itemBase = Resources.Load<ItemBase>(itemPath+item_name);
				itemPrefabs.Add(item_index,itemBase);
				// Each registered item starts with a usage count of 0. A repeated item_index makes
				// these Add calls throw.
				globalData.saveInfo_ItemUsedTimers.Add(item_index,0);
			}
		}

		string item_confStr_fight = MiddleApi.getFileDataFromConfig ("item/item_fight.json");
		globalData.InitItemData (item_confStr_fight); 

		string obstacleStr = MiddleApi.getFileDataFromConfig ("fight/obstacle.json");
		JSONArray obstacles = JSON.Parse (obstacleStr) ["module_define"].AsArray;
		for (int i=0; i<obstacles.Count; i++) {
			string temp_obstacle_index= (string)obstacles[i]["obstacle_index"];
			// Rows with an empty obstacle_index are skipped.
			if(!string.IsNullOrEmpty(temp_obstacle_index)){
				int obstacle_index = obstacles[i]["obstacle_data_index"].AsInt;
				int normal_score = obstacles[i]["obstacle_normal_score"].AsInt;
				int quick_fall_score = obstacles[i]["obstalce_quick_fall_score"].AsInt;
				// Prize cells are array-like strings; for example, "[1,2,3]" becomes
				// {"1","2","3"}.
				string[] temp_fall_prize_lv1 = ChangeExcelArrayString(obstacles[i]["obstalce_quick_fall_prize_lv1"].ToString());
				string[] temp_fall_prize_lv2 = ChangeExcelArrayString(obstacles[i]["obstalce_quick_fall_prize_lv2"].ToString());
				string[] temp_fall_prize_lv3 = ChangeExcelArrayString(obstacles[i]["obstalce_quick_fall_prize_lv3"].ToString());
				GameIdManager.AddObstacle(temp_obstacle_index,obstacle_index);
				globalData.saveInfo_ObstacleDetroyTimers.Add(temp_obstacle_index,0);
				globalData.obstacleData_normalScore.Add(temp_obstacle_index,normal_score); 
				globalData.obstacleData_quickFallScore.Add(temp_obstacle_index,quick_fall_score); 

				globalData.obstacleData_quickFallPrize_lv1.Add(temp_obstacle_index,temp_fall_prize_lv1); 
				globalData.obstacleData_quickFallPrize_lv2.Add(temp_obstacle_index,temp_fall_prize_lv2); 
				globalData.obstacleData_quickFallPrize_lv3.Add(temp_obstacle_index,temp_fall_prize_lv3); 
			}
		}

		// A missing "Bonus" name is only logged. IndexOf then returns -1, and indexing themeIndexs
		// with -1 throws.
		int bonus = ResourcesData.themeNames.IndexOf("Bonus");
		if(bonus < 0) {
			Debug.Log("主题配置错误：缺少\"Bonus\".");
		}
		bonusThemeID = ResourcesData.themeIndexs[bonus];

		// The same lookup is repeated for "Boss", reusing the bonus variable.
		bonus = ResourcesData.themeNames.IndexOf("Boss");
		if(bonus < 0) {
			Debug.Log("主题配置错误：缺少\"Boss\".");
		}
		bossThemeID = ResourcesData.themeIndexs[bonus];

		tutorialsEndpointPrefab = Resources.Load<GameObject>(tutorialsEndPointPath);
		tutorialsTipsPrefab = Resources.Load<ItemBase>(tutorialsTipsPath);

		dokodemoTransferPrefab = Resources.Load<DokodemoTransfer>(dokodemoTransferPath);
		dokodemoStartingPrefab = Resources.Load<Dokodemo>(dokodemoStartingPath);
	}
	
	/// <summary>
	/// Removes only the first '[' and the first ']', then splits on commas. For example, "[a,b]"
	/// gives {"a","b"}, and an empty string gives one empty element.
	/// </summary>
	private string[] ChangeExcelArrayString(string str){
		if (str.Contains ("[")) {
			str = str.Remove (str.IndexOf ('['), 1);
		}
		if (str.Contains ("]")) {
			str = str.Remove (str.IndexOf (']'), 1);
		}
		string[] m_array = str.Split (new char[]{ ',' });
		return m_array;
	}


	//预先实例化所有的障碍物
	public void PrestrainAllResoures(){

		// ObjectFactory must already be initialised. Each template is copied under the element
		// layer once; if Prestrain returns false, the copy is returned to the pool, which happens
		// only if it reports itself as used.
		foreach (int i in obstaclePrefabs.Keys) {
			IFactoryObject fo = ObjectFactory.CreateObject((IFactoryObject)GetObstaclePrefab(i),MGameMain.GetInstance().elementLayer);
			if(!fo.Prestrain()){
				ObjectFactory.DeteleObject(fo);
			}
		}

		// The tutorial endpoint is not pooled: it is instantiated and destroyed straight away.
		GameObject a =( Instantiate(tutorialsEndpointPrefab) as GameObject);
		Destroy(a);

		IFactoryObject temp_obj3 = ObjectFactory.CreateObject((IFactoryObject)dokodemoTransferPrefab,MGameMain.GetInstance().elementLayer);
		if(!temp_obj3.Prestrain()){
			ObjectFactory.DeteleObject(temp_obj3);
		}

		IFactoryObject temp_obj4 = ObjectFactory.CreateObject((IFactoryObject)dokodemoStartingPrefab,MGameMain.GetInstance().elementLayer);
		if(!temp_obj4.Prestrain()){
			ObjectFactory.DeteleObject(temp_obj4);
		}
	}


	/// <summary>
	/// theme and id are not used; the one loaded floor prefab is always returned.
	/// </summary>
	public Floor GetFloorPrefab(int theme, int id) {

		return floorPrefab;
	}

	public ObstacleBase GetObstaclePrefab(int id){
		return obstaclePrefabs[id];
	}

	public ItemBase GetItemPrefab(int order){
		// Converts a display order to the string id through GameIdManager.itemOrderToID, then
		// looks it up. An id that is not registered throws KeyNotFoundException.
		return GetItemPrefab(GameIdManager.itemOrderToID[order]);
	}

	public ItemBase GetItemPrefab(string id){
		return itemPrefabs[id];
	}
	
	public int GetItemIndex(ItemBase prefab){
		// Linear search by Equals that returns the item's order, or -1 when the prefab is not
		// among the loaded items.
		foreach(System.Collections.Generic.KeyValuePair<string,ItemBase> item in itemPrefabs){
			if(item.Value.Equals(prefab)){
				return GameIdManager.itemIdToOrder[item.Key];
			}
		}
		return -1;
	}

	public string GetItemId(ItemBase prefab){
		// Same search as GetItemIndex, but returns the string key, or null when the prefab is not
		// found.
		foreach(System.Collections.Generic.KeyValuePair<string,ItemBase> item in itemPrefabs){
			if(item.Value.Equals(prefab)){
				return item.Key;
			}
		}
		return null;
	}

	public GameObject GetStoryEndpoint() {
		return storyEndpointPrefab;
	}

	public DokodemoTransfer GetDokodemoTransferPrefab() {
		return dokodemoTransferPrefab;
	}

	public Dokodemo GetDokodemoStartingPrefab() {
		return dokodemoStartingPrefab;
	}
	
	public GameObject GetTutorialsEndpint() {
		return tutorialsEndpointPrefab;
	}

	public ItemBase GetTutorialsTips() {
		return tutorialsTipsPrefab;
	}

	/// <summary>
	/// 获得地面纹理
	/// </summary>
	/// <returns>The floor sprite.</returns>
	/// <param name="theme">主题.</param>
	/// <param name="id">地面类型.</param>
	public Sprite GetFloorSprite(int id, int theme) {
		// The tables are indexed [floor id][theme]. This method takes id first, whereas
		// GetFloorPrefab takes theme first.
		return ResourcesData.floorSprites[id][theme];
	}

	public Vector2 GetFloorSize(int id, int theme) {
		return ResourcesData.floorSizes[id][theme];
	}

	/// <summary>
	/// 云椡
	/// </summary>
	/// <returns>The cloud sprite.</returns>
	public Sprite GetCloudSprite() {
		return cloudSprite;
	}

	public Sprite GetBossFloorSprite(int index) {
		// Boss floors use index as the floor id together with the Boss theme id found at load
		// time.
		return ResourcesData.floorSprites[index][bossThemeID];
	}
	
	public Vector2 GetBossFloorSize(int index) {
		return ResourcesData.floorSizes[index][bossThemeID];
	}

	public Sprite GetBonusFloorSprite() {
		// The Bonus floor always uses floor id 0 with the Bonus theme id.
		return ResourcesData.floorSprites[0][bonusThemeID];
	}

	public Vector2 GetBonusFloorSize() {
		return ResourcesData.floorSizes[0][bonusThemeID];
	}
}
