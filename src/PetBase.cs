/*
 * Drives a pet sprite that follows the player. Update picks a target point for the current
 * PetState, moves toward it through SeekUpdate, then ticks whatever IPetSkill is equipped. Clip
 * changes go through ChangXSpriteAction, and when a clip ends the XSprite play-over callback
 * chooses the next one, usually a weighted random idle. Start loads the skill config before
 * EquippedSkill so the lookup tables exist, and EquippedSkill builds the skill from the current
 * role's pet data. A separate unique-skill cooldown, advanced only in Stay and SkyMode, gates the
 * skill that the global event triggers.
 */
using UnityEngine;
using Holoville.HOTween;
using LitJson;
using System.Collections.Generic;

[RequireComponent(typeof(XSprite),typeof(MagnetObject))]
public class PetBase : MonoBehaviour {
	
	public enum PetState{
		Stay,
		UsedSkill,
		PullRole,
		UsedMagent,
		BossMode,
		SkyMode
	}
	
	/// <summary>
	/// Width and height of the hit rectangle that GetRectOnWorld centres on the pet's world
	/// position.
	/// </summary>
	public Vector2 size = new Vector2(100.0f,100.0f);
	
	public Effect effectPull;
	public Vector2 effectPullPosition = new Vector2();
	public Vector2 firePoint = new Vector2();
	public int petIconIndex = 0;
	/// <summary>
	/// Idle clips chosen at random and weighted by each entry's prob. ChangeNormalAction expects at
	/// least one entry.
	/// </summary>
	public NormalAction[] normalActions;
	public int pullAction = 0;
	public XSpriteActionInfo magnetAction;
	public XSpriteActionInfo waitBossAction;
	public XSpriteActionInfo deadAction;
	public XSpriteActionInfo roleHurtAction;
	public XSpriteActionInfo roleThreeJumpAction;
	public XSpriteActionInfo roleUseItemAction;
	public XSpriteActionInfo attackAction;
	public XSpriteActionInfo beginAttackAction;
	public XSpriteActionInfo useUniqueSkillAction;
	public XSpriteActionInfo makeItemAcionInfo;
	
	public float uniqueSkillCastTime;
	
	protected PetState petState = PetState.Stay;
	
	Vector2 seekPosition = new Vector2();
	[HideInInspector]
	public float coolTime = 3.0f;
	float skillCoolTime = 4.0f;
	
	protected MGameMain gamemain;
	
	protected Transform myTransform;
	protected GameObject myGameObject;
	public Transform CacheTransform{
		get{
			return myTransform;
		}
	}
	public GameObject CachedGameObject{
		get{
			return myGameObject;
		}
	}
	
	protected XSprite xSprite;
	/// <summary>
	/// Velocity carried between frames by SeekUpdate, in units per second.
	/// </summary>
	Vector2 nowSpeed;
	protected Vector2 targetPosition;
	protected Transform targetFood;
	/// <summary>
	/// Scales petMoveSpeed in SeekUpdate. Pull, magnet and skill states raise it, and the Stay
	/// branch puts it back to 1 once the pet has caught up.
	/// </summary>
	float multiSpeed = 1.0f;
	/// <summary>
	/// Sub-phase inside PullRole and UsedMagent: 0 while still seeking, 1 once the pet has arrived.
	/// It is reset to 0 whenever either state is entered.
	/// </summary>
	int secondLeveState = 0;
	
	bool canUsedSkill = false;
	
	/// <summary>
	/// Sum of all normalActions weights, filled once in Start and used as the upper bound of the
	/// random draw.
	/// </summary>
	float normalActionAllProb = 0.0f;
	
	
	/// <summary>
	/// When set, clip endings and mode exits return to the attack clip instead of an idle one.
	/// </summary>
	bool attackModing = false;
	
	Effect effectPullObject;
	
	public MagnetObject Magent{
		get{
			return magent;
		}
	}
	
	/// <summary>
	/// Frames per second at playSpeed 1. ChangXSpriteAction and GetBeginAttackAnimaTimer both scale
	/// by it.
	/// </summary>
	float xSpriteBaseFPS;
	
	void Awake(){
		myTransform = transform;
		myGameObject = gameObject;
		magent = GetComponent<MagnetObject>();
		xSprite = GetComponent<XSprite>();
		magent.centerPoint = Vector2.zero;
		xSpriteBaseFPS = 60.0f;
	}
	
	protected virtual void Start(){
		gamemain = MGameMain.GetInstance();
		// Subscribed here and removed in OnDestroy, so a destroyed pet no longer reacts to the
		// unique-skill event.
		GameEventCanter.GetInstance().Event_MGame_UseDoraUniqueSkill += UseUniqueSkill;
		nowSpeed = Vector2.zero;
		// In tutorial mode pet skills start banned until CancelBanUseSkill is called.
		if(GameData.GetInstance().gameMode != GameData.GAME_MODE_TUTORIALS){
			canUsedSkill = true;
		}
		if(effectPull){
			effectPullObject = ObjectFactory.CreateObject(effectPull,myTransform) as Effect;
			effectPullObject.Prestrain();
			effectPullObject = null;
		}
		xSprite.CallBack_PlayOver += OnCallBack_xSpritePlayOver;
		
		for(int i=0;i<normalActions.Length;i++){
			normalActionAllProb += normalActions[i].prob;
		}
		
		// LoadSkillConfig must run first, because EquippedSkill reads skillTypes, skillIcons and
		// skillConfigParams, and those tables are only created there.
		LoadSkillConfig();
		EquippedSkill();
	}
	
	void OnDestroy(){
		xSprite.CallBack_PlayOver -= OnCallBack_xSpritePlayOver;
		GameEventCanter.GetInstance().Event_MGame_UseDoraUniqueSkill -= UseUniqueSkill;
	}
	
	void Update (){
		// While there is no player, nothing moves and the equipped skill is not updated.
		if(gamemain.Player == null){
			return;
		}
		switch(petState){
		case PetState.Stay :
			GameCharacter player = gamemain.Player;
			Vector2 position = player.GetPosition();
			// Keeps the follow target from dropping below the role's starting height.
			if(position.y < gamemain.roleBebinPosition.y){
				position = new Vector2(position.x,gamemain.roleBebinPosition.y);
			}
			// In low position the vertical offset is the role's centre height instead of
			// petPositionFromRole.y.
			if(lowPosition){
				targetPosition = position + new Vector2(gamemain.petPositionFromRole.x,gamemain.Player.GetCenterForRole().y);
			}
			else{
				targetPosition = position + gamemain.petPositionFromRole;
			}
			
			SeekUpdate();
			// A raised speed from pull, magnet or a skill is kept until the pet is at or left of
			// the player's pull point. Then it drops back to 1.
			if(multiSpeed != 1.0f){
				if(myTransform.position.x <=  player.GetPosition().x + player.petPullPoint.x){
					multiSpeed = 1.0f;
				}
			}
			UniqueSkillSystemUpdate();
			break;
		case PetState.PullRole :
			GameCharacter role = gamemain.Player;
			switch(secondLeveState){
			case 0 :
				
				
				// Aims one frame's climb ahead of the pull point so the pet catches a rising role.
				// Within 20 units it snaps onto the point and moves to phase 1.
				targetPosition = (Vector2)(role.GetPosition()) + role.petPullPoint + Vector2.up * gamemain.roleUpSpeed * Time.deltaTime;
				SeekUpdate();
				if((targetPosition - (Vector2)myTransform.localPosition).sqrMagnitude < 20 * 20){
					myTransform.position = (Vector3)((Vector2)(role.GetPosition()) + role.petPullPoint);
					secondLeveState = 1;
				}
				break;
			case 1 :
				// Phase 1 glues the pet to the pull point every frame without seeking.
				myTransform.localPosition = (Vector3)((Vector2)(role.GetPosition()) + role.petPullPoint);
				break;
			}			
			break;
		case PetState.UsedSkill :
			break;
		case PetState.UsedMagent :
			switch(secondLeveState){
			case 0 :
				SeekUpdate();
				// Stops seeking once within 5 units (squared distance 25) of the magnet target.
				// The pet then stays put until ExitMagnet.
				if(((Vector2)targetPosition - (Vector2)myTransform.localPosition).sqrMagnitude < 25){
					secondLeveState = 1;
				}
				break;
			case 1 :
				break;
			}
			break;
		case PetState.BossMode :
			break;
		case PetState.SkyMode :
			// Sky mode places the pet at a fixed offset of 50 left and 100 up from the player,
			// with no seeking.
			myTransform.localPosition = (Vector3)(Vector2)gamemain.Player.GetPosition() + new Vector3(-50,100,0);
			UniqueSkillSystemUpdate();
			break;
		}

		// The equipped skill is ticked after the state logic in every state. With no pet equipped,
		// currectSkill is null and this is skipped.
		if(currectSkill != null){
			currectSkill.SkillUpdate();
		}
	}
	
	/// <summary>
	/// Called by XSprite when a clip finishes. Idle clips chain into another random idle, and the
	/// one-shot reaction clips fall back to idle. The attack intro moves into the attack clip, and
	/// the unique-skill clip first runs its pending callback.
	/// </summary>
	protected virtual void OnCallBack_xSpritePlayOver(){
		for(int i=0;i<normalActions.Length;i++){
			if(xSprite.Action == normalActions[i].actionID){				
				ChangeNormalAction();
				return;
			}
		}
		if(xSprite.Action == roleHurtAction.actionID
		|| xSprite.Action == roleThreeJumpAction.actionID
		|| xSprite.Action == roleUseItemAction.actionID){
			ChangeNormalAction();
		}
		else if(xSprite.Action == beginAttackAction.actionID){
			ChangXSpriteAction(attackAction);
		}
		else if(xSprite.Action == useUniqueSkillAction.actionID){
			if(uniqueSkillActionOver != null){
				uniqueSkillActionOver();
				// Cleared after the call so each PlayUseUniqueSkillAnima callback runs only once.
				uniqueSkillActionOver = null;
			}
			if(attackModing){
				ChangXSpriteAction(attackAction);
			}
			else{
				ChangeNormalAction();
			}
		}
		else if(xSprite.Action == makeItemAcionInfo.actionID){
			ChangeNormalAction();
		}
	}
	
	public PetState GetNowPetState(){
		return petState;
	}

	public void ChangePetState(PetState ps){
		petState = ps;
	}
	
	/// <summary>
	/// Weighted pick. With weights 1 and 3, the draw falls in 0..4. A draw of 2.5 passes the first
	/// running sum 1 and stops at 4, giving index 1. A draw of 0.5 stops at index 0. The clip plays
	/// once, so the play-over callback picks again.
	/// </summary>
	protected void ChangeNormalAction(){
		float prob = Random.Range(0.0f,normalActionAllProb);
		int pointIndex = 0;
		float sumProb = 0.0f;
		for(int i=0;i<normalActions.Length;i++){
			sumProb += normalActions[i].prob;
			if(prob > sumProb){
				pointIndex++;
			}
			else{
				break;
			}
		}
		XSpriteActionInfo info = new XSpriteActionInfo();
		info.actionID = normalActions[pointIndex].actionID;
		info.loop = 1;
		info.playSpeed = normalActions[pointIndex].speed;
		ChangXSpriteAction(info);
	}
	
	public void ChangXSpriteAction(XSpriteActionInfo info){
		// Does nothing while the XSprite is disabled. Otherwise it restarts from frame 0, where
		// playSpeed 1 means 60 frames per second and 0.5 means 30.
		if(xSprite.enabled){
			xSprite.frameSpeed = info.playSpeed * xSpriteBaseFPS;
			xSprite.Action = info.actionID;
			xSprite.LoopTimes = info.loop;
			xSprite.SequenceFrame = 0;
			xSprite.Play();
		}
	}
	
	/// <summary>
	/// addMax is the change needed to reach the desired velocity, so adding it sets nowSpeed to
	/// exactly that velocity. Beyond petMaxStayDistance it is full speed; between the two distances
	/// it is scaled by distance over petMaxStayDistance; inside petMinStayDistance it is zero.
	/// Example: max 100, distance 50, petMoveSpeed 200 and multiSpeed 1 give speed 100. The tests
	/// use squared lengths to avoid square roots.
	/// </summary>
	public void SeekUpdate(){
		Vector2 gap = (Vector2)targetPosition - (Vector2)myTransform.localPosition;
		float gapMagnit = gap.sqrMagnitude;
		Vector2 addMax = gap.normalized * gamemain.petMoveSpeed * multiSpeed - nowSpeed;
		if(gapMagnit > gamemain.petMaxStayDistance * gamemain.petMaxStayDistance){
			nowSpeed = nowSpeed + addMax;
		}
		else if(gapMagnit > gamemain.petMinStayDistance * gamemain.petMinStayDistance){
			nowSpeed = (nowSpeed + addMax) * gap.magnitude / gamemain.petMaxStayDistance;
		}
		else{
			nowSpeed = Vector2.zero;
		}

		if(nowSpeed != Vector2.zero){
			myTransform.localPosition += (Vector3)nowSpeed * Time.deltaTime;
		}
	}
	public void SetSeekTargetPoint(Vector2 pos){
		targetPosition = pos;
	}
	public Vector2 GetSeekTargetPoint(){
		return targetPosition;
	} 
	public void SetSeekSpeedMulti(float multi){
		multiSpeed = multi;
	}
	
	///////////////////////////技能/////////////////////////////
	
	Dictionary<string,string> skillTypes;
	Dictionary<string,int> skillIcons;
	Dictionary<string,string> skillConfigParams;
	Dictionary<string,string> petOnlyItems;
	/// <summary>
	/// Reads pet_skill_config.json. Each module_define entry is stored under its skill_index in
	/// three tables, and skill_params is kept as raw JSON text for the skill's InitSkill to parse.
	/// Dictionary.Add throws on a repeated skill_index or item name.
	/// </summary>
	void LoadSkillConfig(){
		string datas = MiddleApi.getFileDataFromConfig("skill/pet_skill_config.json");
		JSONNode json = JSON.Parse(datas);
		skillTypes = new Dictionary<string, string>();
		skillIcons = new Dictionary<string, int>();
		skillConfigParams = new Dictionary<string, string>();
		JSONArray arr = json["module_define"].AsArray;
		for(int i=0;i<arr.Count;i++){
			string id = (string)arr[i]["skill_index"];
			string type = (string)arr[i]["skill_type"];
			int icon = arr[i]["skill_icon"].AsInt;
			string confParam = arr[i]["skill_params"].ToString();
			skillTypes.Add(id,type);
			skillIcons.Add(id,icon);
			skillConfigParams.Add(id,confParam);
		}
		petOnlyItems = new Dictionary<string, string>();
		// item_pet_only maps item names to resource paths, later returned by GetPetOnlyItemPath.
		JSONClass obj = json["item_pet_only"].AsObject;
		foreach(KeyValuePair<string,JSONNode> kv in obj){
			petOnlyItems.Add(kv.Key,(string)kv.Value);
		}
	}
	public string GetPetOnlyItemPath(string name){
		// Throws KeyNotFoundException for a name missing from item_pet_only.
		return petOnlyItems[name];
	}
	
	/// <summary>
	/// Builds the skill from the current role's pet. An empty or "0" pet id means no skill and
	/// sends icon -1. Otherwise the pet's skill id selects the type, the parameters and the config
	/// text. An unknown type leaves no skill, but its icon is still sent. Ids missing from petDatas
	/// or the tables throw.
	/// </summary>
	public void EquippedSkill(){
		GameData gameData = GameData.GetInstance();
		string usedPetID = gameData.GetCurrectRoleData().usedPetID;
		if(string.IsNullOrEmpty(usedPetID) || usedPetID == "0"){
			currectSkill = null;
			GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangePetIcon(-1);
			return;
		}
		string petSkillId = gameData.petDatas[usedPetID].petSkillId;
		float[] petSkillParams = gameData.petDatas[usedPetID].petSkillParams;
		string petSkillConfigParam = skillConfigParams[petSkillId];
		switch(skillTypes[petSkillId]){
		case "make_item_for_item":
			 currectSkill = new PetSkill_MakeItemForFood();
			currectSkill.InitSkill(this,petSkillParams,petSkillConfigParam);
			break;
		case "drop_save":
			currectSkill = new PetSkill_DropSave();
			currectSkill.InitSkill(this,petSkillParams,petSkillConfigParam);
			break;
		default :
			currectSkill = null;
			break;
		}
		GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangePetIcon(skillIcons[petSkillId]);
	}
	public void ClearSkill(){
		currectSkill = null;
	}
	/// <summary>
	/// Uninstalls the old skill first so it can reset the game data it set, such as the drop-save
	/// value, then equips again from current data.
	/// </summary>
	public void ChangeSkill(){
		if(currectSkill != null){
			currectSkill.UninstallSkill();
		}
		EquippedSkill();
	}

	public void PlayUseSkillAudio() {
		AudioManager.Instance().Play(AudioIDManager.Single.petUseSkillAudio);
	}
	
	public void CancelBanUseSkill(){
		canUsedSkill = true;
	}
	public void BanUseSkill(){
		canUsedSkill = false;
	}
	public bool GetCanUsedSkill(){
		return canUsedSkill;
	}
	/// <summary>
	/// Read by the Stay branch of Update to choose the lower follow height.
	/// </summary>
	bool lowPosition = false;
	public void LowPositionEnabled(bool islow){
		lowPosition = islow;
	}
	
	/// <summary>
	/// Acts only while the system is open, the cooldown is at zero and not paused. It restarts the
	/// full cooldown and pauses it until the spawned skill reports completion through the
	/// StartSkill callback. It also disables the button, plays the cast clip, and spawns the skill
	/// at the current pet's position plus firePoint.
	/// </summary>
	protected void UseUniqueSkill(){
		if(uSkillSytemOpening && uSkill_CoolTimerNow == 0 && !uSkillCollTimePause){
			uSkillCollTimePause = true;
			uSkill_CoolTimerNow = uSkill_CoolTimerMax;
			GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_SkillButtonStateChange(false);
			GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_SkillButtonVauleChange(uSkill_CoolTimerNow,uSkill_CoolTimerMax);
			
			PlayUseUniqueSkillAnima(null);
			
			DoraUniqueSkill skill = ObjectFactory.CreateObject( gamemain.currentPetUniqueSkill,gamemain.elementContainer) as DoraUniqueSkill;
			skill.cacheTransform.position = MGameMain.GetInstance().currentPet.CacheTransform.position + (Vector3)firePoint;
			
			skill.StartSkill(uniqueSkillCastTime,delegate() { 
				uSkillCollTimePause = false; 
			});
		}
	}
	
	/////////////////专属技能/////////////////////
	
	public void OpenUniqueSkillSystem() {
		uSkillSytemOpening = true;
		uSkillCollTimePause = false;
		// Opening starts a full cooldown, so the button shows disabled until the cooldown runs
		// out.
		uSkill_CoolTimerNow = uSkill_CoolTimerMax;
		GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_SkillButtonVisble(true);
		GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_SkillButtonStateChange(false);
		GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_SkillButtonVauleChange(uSkill_CoolTimerNow,uSkill_CoolTimerMax);
	}
	public void CloseUniqueSkillSystem() {
		uSkillSytemOpening = false;
		GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_SkillButtonVisble(false);
	}
	
	protected float uSkill_CoolTimerMax = 5.0f;
	protected float uSkill_CoolTimerNow = 0.0f;
	
	protected bool uSkillSytemOpening = false;
	bool uSkillCollTimePause = false;
	
	/// <summary>
	/// Counts the cooldown down, clamped at zero. The button is enabled only on the frame the
	/// cooldown reaches zero, and the value is sent every frame while open and unpaused. This is
	/// called only from the Stay and SkyMode branches, so the cooldown stands still in other
	/// states.
	/// </summary>
	protected void UniqueSkillSystemUpdate() {
		if(uSkillSytemOpening && !uSkillCollTimePause){
			if(uSkill_CoolTimerNow > 0){
				uSkill_CoolTimerNow = Mathf.Max(uSkill_CoolTimerNow  - Time.deltaTime,0);
				if(uSkill_CoolTimerNow == 0){
					GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_SkillButtonStateChange(true);
				}
			}
			GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_SkillButtonVauleChange(uSkill_CoolTimerNow,uSkill_CoolTimerMax);
		}
	}
	
	
	/// <summary>
	/// One-shot action run when the unique-skill clip finishes. Null means there is nothing to run.
	/// </summary>
	System.Action uniqueSkillActionOver = null;
	public void PlayUseUniqueSkillAnima(System.Action onComplate) {
		uniqueSkillActionOver = onComplate;
		ChangXSpriteAction(useUniqueSkillAction);
	}
	
	//////////////////////////////////////////
	
	public void GotoPullRole(){
		petState = PetState.PullRole;
		multiSpeed = 5.0f;
		canUsedSkill = false;
		secondLeveState = 0;
		if(xSprite){
			xSprite.Action = pullAction;
		}
	}
	public void ExitPullRole(){
		petState = PetState.Stay;
		// Speed 3 lasts until the Stay branch sees the pet back at the pull point.
		multiSpeed = 3.0f;
		if(effectPullObject){
			effectPullObject.OverEffect();
			effectPullObject = null;
		}
		if(xSprite){
			if(attackModing){
				ChangXSpriteAction(attackAction);
			}
			else{
				ChangeNormalAction();
			}
		}
	}
	
	public void PlayUseItemAction(){
		if(petState == PetState.Stay){
			ChangXSpriteAction(roleUseItemAction);
		}
	}
	
	public void ResetPetPositionFromRole(){
		myTransform.localPosition = (Vector3)((Vector2)gamemain.Player.GetPosition() + gamemain.petPositionFromRole);
	}
	
	public void ResetPetPositionForRoleDoko(){
		myTransform.localPosition = (Vector3)((Vector2)gamemain.Player.GetPosition() + new Vector2(gamemain.petPositionFromRole.x,gamemain.Player.GetCenterForRole().y*0.5f));
	}
	
	/// <summary>
	/// World-space rectangle of the given size centred on the pet. For example, at (400,300) with
	/// size 100x100 it spans 350..450 by 250..350.
	/// </summary>
	public Rect GetRectOnWorld(){
		Vector2 pos = (Vector2)myTransform.position;
		return new Rect(pos.x - size.x * 0.5f,pos.y - size.y * 0.5f,size.x,size.y);
	}
	
	public Vector2 GetPostion(){
		return (Vector2)myTransform.localPosition;
	}

	public void WaitBossMode(){
		ChangXSpriteAction(waitBossAction);
	}
	
	public void EnterAttackMode(){
		ChangXSpriteAction(beginAttackAction);
		GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowOpenWeaponTips();
		if(!attackModing){
			attackModing = true;
		}
	}
	
	public void ExitAttackMode(){
		ChangeNormalAction();
		attackModing = false;
	}
	
	
	public void EnterSkyMode(){
		petState = PetState.SkyMode;
	}
	public void ExitSkyMode(){
		petState = PetState.Stay;
	}
	
	public void EnterRoleDeadMode(){
		BanUseSkill();
		ChangXSpriteAction(deadAction);
	}
	
	public void ExitRoleDeadMode(){
		if(attackModing){
			ChangXSpriteAction(attackAction);
		}
		else{
			ChangeNormalAction();
		}
		CancelBanUseSkill();
	}

	public void PlayRoleHurtAction(){
		ChangXSpriteAction(roleHurtAction);
	}

	public void PlayRoleThreeJumpAction(){
		ChangXSpriteAction(roleThreeJumpAction);
	}
	
	/// <summary>
	/// Length of the attack intro in seconds: frame count over 60 times playSpeed, so 30 frames at
	/// speed 1 gives 0.5.
	/// </summary>
	public float GetBeginAttackAnimaTimer(){
		return ((float)xSprite.GetSpriteTotalFrames(beginAttackAction.actionID) / ((float)xSpriteBaseFPS * beginAttackAction.playSpeed)) ;
	}
	
	public void UsedMagnet(){
		// Flies to a fixed point at triple speed. The UsedMagent branch of Update stops the pet on
		// arrival.
		targetPosition = new Vector2(650,320);
		petState = PetState.UsedMagent;	
		multiSpeed = 3.0f;
		magentOpening = true;
		secondLeveState = 0;
		ChangXSpriteAction(magnetAction);
	}
	public void ExitMagnet(){
		petState = PetState.Stay;
		multiSpeed = 3.0f;
		magentOpening = false;
		ChangeNormalAction();
	}
	
	[HideInInspector]
	public bool magentOpening = false;
	MagnetObject magent;
	static Dictionary<string,int> hz;
	
	IPetSkill currectSkill;
}
