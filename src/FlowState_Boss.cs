/*
 * Runs one boss encounter inside the game flow, from the boss's entrance to the hand-back to the
 * normal stage. Init picks the boss and instantiates it hidden. It also reads the global and
 * per-boss JSON configs and one timeline file into prefab arrays, packed skill rows and VTimeline
 * actions. Enter lays out the running distance and starts the entrance animation, and StateUpdate
 * then drives every frame by switching on nowState. Killing the boss leads through BossDead to a
 * bonus run or straight to BossModeExit, and running out of time leads through BossEscape to an
 * exit or a mission loss. BossModeExit places a transfer door, and the Exiting sub-steps fade to
 * white, rebuild the stage and set change to StateChange.Exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;

public class FlowState_Boss: FlowState {
	/// <summary>
	/// Caches the two singletons and creates loopEffectObjects once per instance. Enter only clears
	/// that dictionary, so looping effects are tracked per encounter.
	/// </summary>
	public FlowState_Boss(MGameFlow flow, GameFlowState state):base(flow, state){
		gameMain = MGameMain.GetInstance();
		gameData = GameData.GetInstance();
		bossItemEffectPrefab = Resources.Load<Effect_BossItemEffect>("Element/Effect/Effect_BossItemUse");
		demomPrefab = Resources.Load<Buttle_BM_Demom>("BM-Buttle/BM-Buttle_Demon");
		loopEffectObjects = new Dictionary<string, Effect>();
	}

	private const int SKILL_DATA_ANIMA_PARAM_COUNT = 4;
	private const int SKILL_DATA_OBSTACLE_PARAM_COUNT = 5;
	private const int SKILL_DATA_EFFECT_PARAM_COUNT = 7;
	private const int SKILL_DATA_SOUND_PARAM_COUNT = 3;

	/// <summary>
	/// Default only; Coro_LoadBossJsonData overwrites it from the boss JSON or from a mission's
	/// custom time before the timer ever runs.
	/// </summary>
	private float bossEscapeTime = 45;   //boss在场时间

	private Type[] weaponTypes = new Type[5] {
		typeof(WeaponNormal),
		typeof(WeaponNormal),
		typeof(WeaponNormal),
		typeof(WeaponNormal),
		typeof(WeaponNormal)
	};

	/// <summary>
	/// Exclusive upper bound for the random id in GainDorayaki, so with 3 the id is 0, 1 or 2.
	/// </summary>
	private int doraemonItemCount = 3;
	
	#region Fields
	private int bossHpMax;
	/// <summary>
	/// Lowered by CheckButtleHitBoss and clamped at 0, which triggers BossDead in StateUpdate.
	/// </summary>
	private int bossHpNow;
	/// <summary>
	/// Last HP value sent to the GUI; StateUpdate fires the HP-change event and the death check
	/// only when bossHpNow differs from it.
	/// </summary>
	private int bossHpLast;
	/// <summary>
	/// Set by InitHp to the HP mark a tenth below full, e.g. 900 for a 1000 HP boss.
	/// </summary>
	private int nextFallDorayakiHp;
	
	/// <summary>
	/// Scroll position in the same space as nextFloorDistance. A floor's local x is
	/// nextFloorDistance - rundedDistance, so both must change together.
	/// </summary>
	private float rundedDistance;
	/// <summary>
	/// Reset in LoadNewData and advanced only while nowState is Bossing and the player is alive and
	/// unpaused.
	/// </summary>
	private float bossActionTimer;
	private float nextFloorDistance;
	/// <summary>
	/// Seconds counted toward bossEscapeTime; it stays put while timerStopTime is above zero.
	/// </summary>
	private float bossStartedTime;
	/// <summary>
	/// StateUpdate drains this by deltaTime down to 0, and the escape clock resumes only once it
	/// reaches 0.
	/// </summary>
	private float timerStopTime; //timer暂停时间
	/// <summary>
	/// Read from the boss JSON in Init and applied as the stage speed in Enter.
	/// </summary>
	private float mapSpeed;
	
	/// <summary>
	/// Screen-white amount in the range 0..1 during Exiting. Step 1 raises it by 2 per second, so
	/// it reaches 1 after about half a second. Step 2 lowers it by 3 per second.
	/// </summary>
	private float whiteValue;
	
	private MGameMain gameMain;
	private GameData gameData;
	
	private Boss currentBoss;
	
	private List<Vector2> floorNodes;
	
	/// <summary>
	/// Parallel to obstacleParams; both are indexed by the obstacle id stored in obstacle skill
	/// rows.
	/// </summary>
	private ObstacleBoss[] bossObPrefabs;
	private Dictionary<string, object>[] obstacleParams;
	private string[] bossAudioClips;
	private Effect[] bossEffectPrefabs;
	/// <summary>
	/// Packed skill data indexed as [skill][timeline entry][float]. Slot 0 of each row is the time
	/// and slot 1 is the type code (0 anima, 1 obstacles, 2 effects, 3 sound, 4 shake) that
	/// InitBossTimeLine switches on.
	/// </summary>
	private float[][][] bossSkillData;
	private int[][] bossActions;
	/// <summary>
	/// LoadNewData assigns this same array reference to bossActions; it does not copy it.
	/// </summary>
	private int[][] prestrainBossAction;
	private int currectActionIndex;
	
	private int[][][] bossActionGroups;
	
	/// <summary>
	/// Number of consecutively numbered timeline files for the current boss, counted by
	/// CheckActionFileCount.
	/// </summary>
	private int actionFilesCount;
	
	private BossState nowState;
	/// <summary>
	/// Sub-step of Exiting: 0 waits for the transfer door, 1 fades to white and rebuilds, and 2
	/// fades back.
	/// </summary>
	private int stateStep;
	/// <summary>
	/// Cursor into bonusData's parallel item arrays; RefreshBonusData advances it one item at a
	/// time.
	/// </summary>
	private int nextBounsItemIndex;
	
	#endregion
	
	private Effect_BossGlobalEffect bossEffectPrefab;
	/// <summary>
	/// Created when the entrance finishes. It is ended either in BossDeadOver (normal mode) or in
	/// Exiting step 1, and the field is nulled so it is ended only once.
	/// </summary>
	private Effect bossMaskEffect;
	private Effect_BossItemEffect bossItemEffectPrefab;
	
	private Buttle_BM_Demom demomPrefab;
	/// <summary>
	/// Parallel to bmItemButtleAttack; both are filled from item_buttle in the global config and
	/// indexed by bIndex in FireItemButtle.
	/// </summary>
	private Buttle[] bmItemButtles;
	private int[] bmItemButtleAttack;
	
	public override void Init (Action onComplete)
	{
		
		// Takes the queued boss id and then advances the queue, clamped to the last path. For
		// example, with 3 boss paths and nextBossID 2, the id stays 2 and the last boss repeats.
		gameMain = MGameMain.GetInstance();
		gameData = GameData.GetInstance();
		currectBossID = gameMain.nextBossID;
		gameMain.nextBossID = Mathf.Min(gameMain.nextBossID + 1, gameMain.bossPaths.Length - 1);
		currentBoss = Resources.Load<Boss>(gameMain.bossPaths[currectBossID].bossPath);
		
		// Spawned at x 1000 and kept inactive until BossIn. Coro_LoadBossJsonData writes into this
		// instance, so it has to exist before that call.
		currentBoss = (Boss)MonoBehaviour.Instantiate(currentBoss, new Vector2(1000, gameMain.roleBebinPosition.y), Quaternion.identity);
		currentBoss.CacheTransform.parent = gameMain.elementLayer;
		currentBoss.CacheGameObject.SetActive(false);
		// Effect resources are numbered from 1 while currectBossID is 0-based.
		bossEffectPrefab = Resources.Load<Effect_BossGlobalEffect>("Element/Boss/BossEffect" + (currectBossID + 1));
		
		// The bonus stage is chosen only in normal mode. Bonusing, the state that reads bonusData,
		// is entered only from the normal-mode branch of BossDeadOver.
		if (GameData.GetInstance().gameMode == GameData.GAME_MODE_NORMAL) {
			int index = UnityEngine.Random.Range (0, gameMain.bossBounsStageDatas.Length);
			bonusData = gameMain.bossBounsStageDatas[index];
			nextBounsItemIndex = 0;
		}
		
		// Fresh timelines for each Init, so actions scheduled for a previous boss are dropped.
		mainTimeline = new VTimeline();
		childTimelines = new List<VTimeline>();
		
		// Mission boss levels get floors laid end to end from -256 until the next slot reaches
		// 1500. With floors 512 wide, they go at -256, 256, 768 and 1280, and the loop stops at
		// 1792.
		if (gameData.gameMode == GameData.GAME_MODE_MISSION && gameMain.missionType == MGameMain.MissionType.boss) {
			
			
			
			nextFloorDistance = -256f;
			while (nextFloorDistance < 1500) {
				
				Floor prefabFloor = gameMain.resourcesLoader.GetFloorPrefab (0, 0);
				Floor floor = (Floor) ObjectFactory.CreateObject (prefabFloor, gameMain.bonustimeElementLayer);
				floor.SetBossFloor (RandomOneFloorID());

				Transform floorTransform = floor.transform;
				floorTransform.localScale = Vector3.one;
				floor.SetPosition(new Vector3(nextFloorDistance, 0f));
				gameFlow.AddElementOnMoveList(floor);
				
				nextFloorDistance += floor.width;	
				
			}
			
		}
		
		// Order matters: Coro_LoadBossJsonData fills bossSkillData and the prefab arrays that the
		// timeline closures built by LoadTimelineJsonData index into.
		LoadBossGlobalJsonData();
		Coro_LoadBossJsonData();
		LoadTimelineJsonData();
		
		
		// Invoked synchronously, after all config is loaded.
		if (null != onComplete) {
			onComplete();
		}
		
	}
	
	private OnceStageData bonusData;
	private float bonusStartX;
	
	private bool lockCamera;
	
	private bool playedLasttimeAudio = false;
	
	public override void Enter ()
	{
		
		role = gameMain.Player;
		gameMain.currentStageStepID += 1;
		// Cleared for the whole encounter and set back in Exit.
		gameData.allowBonus = false;
		
		
		float maxDistance = 0;
		bossStartedTime = 0;
		playedLasttimeAudio = false;
		carnivalRoleDeading = false;
		// HP snapshot that Exiting restores after a carnival death if HP ended lower.
		savedHp = gameData.Once_hp;
		List<Floor> floorList = gameFlow.GetOnSceneFloorList();
		// Scans for the rightmost themed floor (themeID not 0). Because maxDistance starts at 0,
		// only floors with x above 0 count.
		int index = -1;
		for (int i = floorList.Count - 1; i >= 0; i --) {
			if (floorList[i].FloorType == FloorType.Floor && floorList[i].themeID != 0) {
				Vector3 pos = floorList[i].GetPosition();
				if (pos.x > maxDistance) {
					maxDistance = pos.x;
					index = i;
				}
			}
		}
		
		// With no match, rundedDistance and nextFloorDistance keep their current values, for
		// example the end of the floors prebuilt by Init on mission boss levels.
		if (index != -1) {
			// Puts the next floor slot at that floor's right edge. With a floor at x 800 and 400
			// wide, rundedDistance is -1200, and the first spawn lands at local x 0 - (-1200) =
			// 1200.
			rundedDistance = -(maxDistance + floorList[index].width);
			nextFloorDistance = 0;
		}
		
		floorNodes = new List<Vector2>();
		
		// ComeOn only scrolls; the entrance animation's callback moves the state to Bossing.
		nowState = BossState.ComeOn;
		loopEffectObjects.Clear();
		
		BossIn();
		
		if (gameData.gameMode == GameData.GAME_MODE_MISSION) {
			// Mission mode blocks all input until CallBack_BossComeonComplete lifts the ban.
			gameMain.Player.SetKeyBanState(ControlButton.All, true);
		}
		gameMain.ChangeBgMusic(MGameMain.GameMusicType.boss);
		gameMain.Player.BanSkill();
		gameMain.Player.SetSkillSlideVisble(false);
		
		GameEventCanter.GetInstance().TriggerEvent_MGame_ChangeDistanceProgressVisle(false);
		gameMain.ChangeCurrentStageSpeed(mapSpeed);
		
		//狂欢地图死亡后转场逻辑
		if (gameMain.nowCarnivaling) {
			// The callback is removed again in Exit, which also ends carnival mode.
			gameFlow.SetCarnivalDeadCallBack(OnPlayerDeadForCarnival);
		}
		
		// Paired with the unsubscriptions in Exit; a second Enter without an Exit would subscribe
		// the handlers twice.
		GameEventCanter.GetInstance().Event_BossMode_GainDorayaki += GainDorayaki;
		GameEventCanter.GetInstance().Event_BossMode_FireButtleForGainItem += FireItemButtle;
		
	}
	
	public override void Exit ()
	{
		// Restores what Enter disabled: the bonus flag, the distance progress bar and the skills.
		// It also hides the boss HP slider.
		gameData.allowBonus = true;
		GameEventCanter.GetInstance().Event_BossMode_GainDorayaki -= GainDorayaki;
		GameEventCanter.GetInstance().Event_BossMode_FireButtleForGainItem -= FireItemButtle;
		
		GameEventCanter.GetInstance().TriggerEvent_GUI_BossHpSliderVisbleChange(PguiBossHpSlider.Type.Boss, false);
		GameEventCanter.GetInstance().TriggerEvent_MGame_ChangeDistanceProgressVisle(true);
		change = StateChange.None;
		gameMain.Player.CanclBanSkill();
		gameMain.Player.SetSkillSlideVisble(true);
		
		if (gameMain.nowCarnivaling) {
			gameFlow.ClearCarnivalDeadCallBack();
			gameMain.nowCarnivaling = false;
		}
	}
	
	private void BossIn() {
		// Shows the warning, which CallBack_BossComeonComplete hides when the entrance animation
		// ends.
		GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowWarning(true);
		currentBoss.CacheGameObject.SetActive(true);
		currentBoss.StartComeonAnimation(CallBack_BossComeonComplete, 2f);
		// Published so other systems can reach the boss; it is nulled again on death, escape or
		// exit.
		gameMain.currentBoss = currentBoss;
		if (gameMain.currentPet != null) {
			gameMain.currentPet.WaitBossMode ();
		}
	}
	
	public override void StateUpdate ()
	{
		
		switch (nowState) {
		case BossState.Bossing:
			// Bossing work runs only while the player is alive and the game is unpaused. The else
			// branch only keeps the dying player's scroll and floors going.
			if (gameMain && gameMain.Player != null && !gameMain.IsGamePause && !gameMain.CurrentRoleDie) {
				bossActionTimer += Time.deltaTime;
				// Rounded to whole units, so all moved objects stay on integer offsets.
				float move = Mathf.Round(gameMain.Player.GetNowSpeed() * Time.deltaTime);
				if (gameMain && gameMain.Player != null && !gameMain.IsGamePause && !gameMain.CurrentRoleDie) {
					gameData.CheckHPZero();
				}
				gameFlow.CheckRoleLaggardOutScale();
				gameFlow.PlayerRecoverPosition(move);
				gameFlow.MoveObject(move);
				gameFlow.RefreshMovement();
				gameFlow.RefreshLayer();
				gameFlow.RefreshLayerHeight();
				rundedDistance += move;
				gameData.RunedDistanceAll += move;
				gameFlow.distanceTheFrameForNotBossMode = move;
				
				// Keeps laid floor at least 1500 beyond rundedDistance; one floor at most is added
				// per frame.
				if (rundedDistance + 1500 >= nextFloorDistance) {
					Floor prefabFloor = gameMain.resourcesLoader.GetFloorPrefab (0, 0);
					Floor floor = (Floor) ObjectFactory.CreateObject (prefabFloor, gameMain.bonustimeElementLayer);
					floor.SetBossFloor (RandomOneFloorID());

					Transform floorTransform = floor.transform;
					floorTransform.localScale = Vector3.one;
					floor.SetPosition(new Vector3(nextFloorDistance - rundedDistance, 0f));
					gameFlow.AddElementOnMoveList(floor);
					
					nextFloorDistance += floor.width;	
				}
				
				gameFlow.CheckRoleHitItem();

				// Timelines advance before the hit checks, so obstacles spawned this frame are
				// tested at once.
				mainTimeline.Update (Time.deltaTime);
				// Walks backwards so RemoveAt does not skip an entry. A child added by this
				// frame's mainTimeline update is already in the list and advances this frame too.
				for (int i = childTimelines.Count - 1; i >= 0; i --) {
					childTimelines[i].Update(Time.deltaTime);
					if (childTimelines[i].IsFinish()) {
						childTimelines[i] = null;
						childTimelines.RemoveAt(i);
					}
				}
				gameFlow.CheckRoleHitObstacle();
				CheckButtleHitBoss();
				CheckButtleHitObstacle();
				// BossDead sets nowState to Waiting and nulls currentBoss, so this branch and
				// later boss hits stop after the first time HP reaches 0.
				if (!bossHpLast.Equals(bossHpNow)) {
					bossHpLast = bossHpNow;
					GameEventCanter.GetInstance().TriggerEvent_GUI_BossHpChange(bossHpNow, bossHpMax);
					if (bossHpNow <= 0) {
						BossDead();
					}
				}
				
				if (timerStopTime <= 0) {
					bossStartedTime += Time.deltaTime;
					// Sends the remaining time clamped at 0; BossEscape switches the state away,
					// so it fires once.
					GameEventCanter.GetInstance().TriggerEvent_GUI_EscapeTimerChange(Mathf.Max(bossEscapeTime - bossStartedTime, 0));
					if (bossStartedTime >= bossEscapeTime) {
						BossEscape();
					}
					
					// Starts the looping warning sound once in the last 5 seconds; BossEscape or
					// BossDead stops it.
					if (!playedLasttimeAudio &&  bossEscapeTime - bossStartedTime < 5f) {
						playedLasttimeAudio = true;
						AudioManager.Instance().PlayLoop(AudioIDManager.Single.bossModeLastTimeSound, true);
					}
				} else {
					timerStopTime = Mathf.Max(timerStopTime - Time.deltaTime, 0);
				}
			} else if (gameMain && gameMain.Player != null && !gameMain.IsGamePause && gameMain.Player.IsDead) {
				float rundedOld = rundedDistance;
				// While the player dies, the world moves by the distance PlayerDieUpdate reports,
				// and floors are added only when that moved it.
				float rundedDistanceNow = gameFlow.PlayerDieUpdate();
				rundedDistance += rundedDistanceNow;
				if (!rundedOld.Equals(rundedDistance) && rundedDistance + 1500 >= nextFloorDistance) {
					Floor prefabFloor = gameMain.resourcesLoader.GetFloorPrefab (0, 0);
					Floor floor = (Floor) ObjectFactory.CreateObject (prefabFloor, gameMain.bonustimeElementLayer);
					floor.SetBossFloor (RandomOneFloorID());

					Transform floorTransform = floor.transform;
					floorTransform.localScale = Vector3.one;
					floor.SetPosition(new Vector3(nextFloorDistance - rundedDistance, 0f));
					gameFlow.AddElementOnMoveList(floor);
					
					nextFloorDistance += floor.width;	
				}
			} 
			break;
		// Same scrolling as Bossing but without timelines, boss hits or the escape clock;
		// RefreshBonusData spawns the bonus items and ends the run.
		case BossState.Bonusing:
			if (gameMain && gameMain.Player != null  && !gameMain.IsGamePause && !gameMain.CurrentRoleDie) {
				float move = Mathf.Round(gameMain.Player.GetNowSpeed() * Time.deltaTime);
				if (gameMain && gameMain.Player != null && !gameMain.IsGamePause && !gameMain.CurrentRoleDie) {
					gameData.CheckHPZero();
				}
				gameFlow.CheckRoleLaggardOutScale();
				gameFlow.PlayerRecoverPosition(move);
				gameFlow.MoveObject(move);
				gameFlow.RefreshMovement();
				gameFlow.RefreshLayer();
				gameFlow.RefreshLayerHeight();
				rundedDistance += move;
				
				gameData.RunedDistanceAll += move;
				gameFlow.distanceTheFrameForNotBossMode = move;
				
				if (rundedDistance + 1500 >= nextFloorDistance) {
					Floor prefabFloor = gameMain.resourcesLoader.GetFloorPrefab (0, 0);
					Floor floor = (Floor) ObjectFactory.CreateObject (prefabFloor, gameMain.bonustimeElementLayer);
					floor.SetBossFloor (RandomOneFloorID());

					Transform floorTransform = floor.transform;
					floorTransform.localScale = Vector3.one;
					floor.SetPosition(new Vector3(nextFloorDistance - rundedDistance, 0f));
					gameFlow.AddElementOnMoveList(floor);
					
					nextFloorDistance += floor.width;	
				}		
				RefreshBonusData();
				gameFlow.CheckRoleHitItem();
			} else if (gameMain && gameMain.Player != null && !gameMain.IsGamePause && gameMain.Player.IsDead) {
				float rundedOld = rundedDistance;
				float rundedDistanceNow = gameFlow.PlayerDieUpdate();
				rundedDistance += rundedDistanceNow;
				if (rundedDistance + 1500 >= nextFloorDistance) {
					Floor prefabFloor = gameMain.resourcesLoader.GetFloorPrefab (0, 0);
					Floor floor = (Floor) ObjectFactory.CreateObject (prefabFloor, gameMain.bonustimeElementLayer);
					floor.SetBossFloor (RandomOneFloorID());

					Transform floorTransform = floor.transform;
					floorTransform.localScale = Vector3.one;
					floor.SetPosition(new Vector3(nextFloorDistance - rundedDistance, 0f));
					gameFlow.AddElementOnMoveList(floor);
					
					nextFloorDistance += floor.width;	
				}
				if (!rundedOld.Equals(rundedDistance)) {
					if (rundedDistance + 1500 >= nextFloorDistance) {
						Floor prefabFloor = gameMain.resourcesLoader.GetFloorPrefab (0, 0);
						Floor floor = (Floor) ObjectFactory.CreateObject (prefabFloor, gameMain.bonustimeElementLayer);
						floor.SetBossFloor (RandomOneFloorID());

						Transform floorTransform = floor.transform;
						floorTransform.localScale = Vector3.one;
						floor.SetPosition(new Vector3(nextFloorDistance - rundedDistance, 0f));
						gameFlow.AddElementOnMoveList(floor);
						
						nextFloorDistance += floor.width;	
					}		
				}
			} 
			break;
		// Entering and waiting states only scroll the world, lay floors and collect items.
		case BossState.ComeOn:
		case BossState.Waiting:
			float waitMove = Mathf.Round(gameMain.Player.GetNowSpeed() * Time.deltaTime);
			if (gameMain && gameMain.Player != null  && !gameMain.IsGamePause && !gameMain.CurrentRoleDie) {
				gameData.CheckHPZero();
			}
			
			gameFlow.CheckRoleLaggardOutScale();
			gameFlow.PlayerRecoverPosition(waitMove);
			gameFlow.MoveObject(waitMove);
			gameFlow.RefreshMovement();
			gameFlow.RefreshLayer();
			gameFlow.RefreshLayerHeight();
			rundedDistance += waitMove;
			
			gameData.RunedDistanceAll += waitMove;
			gameFlow.distanceTheFrameForNotBossMode = waitMove;
			
			if (rundedDistance + 1500 >= nextFloorDistance) {
				Floor prefabFloor = gameMain.resourcesLoader.GetFloorPrefab (0, 0);
				Floor floor = (Floor) ObjectFactory.CreateObject (prefabFloor, gameMain.bonustimeElementLayer);
				floor.SetBossFloor (RandomOneFloorID());

				Transform floorTransform = floor.transform;
				floorTransform.localScale = Vector3.one;
				floor.SetPosition(new Vector3(nextFloorDistance - rundedDistance, 0f));
				gameFlow.AddElementOnMoveList(floor);
				
				nextFloorDistance += floor.width;	
			}		
			
			gameFlow.CheckRoleHitItem();
			break;
		// Exit sequence: step 0 keeps running until DokodemoHitHandle sets step 1 in normal mode.
		case BossState.Exiting:
			switch (stateStep) {
			case 0:
				//Wainting
				float move1 = Mathf.Round(gameMain.Player.GetNowSpeed() * Time.deltaTime);
				gameFlow.CheckRoleLaggardOutScale();
				rundedDistance += move1;
				
				gameData.RunedDistanceAll += move1;
				gameFlow.distanceTheFrameForNotBossMode = move1;
				gameFlow.PlayerRecoverPosition(move1);
				gameFlow.MoveObject(move1);
				gameFlow.RefreshMovement();
				gameFlow.RefreshLayer();
				gameFlow.RefreshLayerHeight();
				gameFlow.CheckRoleHitItem();
				// Collides the player with the transfer door placed by BossModeExit.
				gameFlow.CheckRoleHitDokodemoTransfer();
				if (rundedDistance + 1500 >= nextFloorDistance) {
					Floor prefabFloor = gameMain.resourcesLoader.GetFloorPrefab (0, 0);
					Floor floor = (Floor) ObjectFactory.CreateObject (prefabFloor, gameMain.bonustimeElementLayer);
					floor.SetBossFloor (RandomOneFloorID());

					Transform floorTransform = floor.transform;
					floorTransform.localScale = Vector3.one;
					floor.SetPosition(new Vector3(nextFloorDistance - rundedDistance, 0f));
					gameFlow.AddElementOnMoveList(floor);
					
					
					nextFloorDistance += floor.width;	
				}
				break;
			case 1:
				//Exiting;
				float move2 = Mathf.Round(gameMain.Player.GetNowSpeed() * Time.deltaTime);
				gameFlow.CheckRoleLaggardOutScale();
				rundedDistance += move2;
				gameData.RunedDistanceAll += move2;
				gameFlow.distanceTheFrameForNotBossMode = move2;
				gameFlow.PlayerRecoverPosition(move2);
				gameFlow.MoveObject(move2);
				gameFlow.RefreshMovement();
				gameFlow.RefreshLayer();
				
				// After a carnival death the dying player keeps updating during the fade.
				if (carnivalRoleDeading) {
					gameFlow.PlayerDieUpdate();
				}
				
				whiteValue += Time.deltaTime * 2f;
				if (whiteValue >= 1f) {
					// The step advances first, so this whole stage reset runs exactly once.
					stateStep ++;
					whiteValue = 1f;
					gameMain.ChangeBackground (null);
					gameFlow.RemoveAllElementOnMoveList();
					gameFlow.FormatElement();
					// Resets the player, removes all moving elements and destroys any boss object
					// still held. It then loads the next stage and ends the bonus and mask effects
					// before the start door plays.
					role.CacheTransform.localPosition = new Vector2(-130, gameMain.roleBebinPosition.y);
					if (carnivalRoleDeading) {
						role.Reborn();
						// Restores the HP saved in Enter only if the carnival death left less.
						if (gameData.Once_hp < savedHp) {
							gameData.Once_hp = savedHp;
						}
					}
					if (gameMain.currentPet != null) {
						gameMain.currentPet.ResetPetPositionForRoleDoko();
					}
					if (null != currentBoss) {
						currentBoss.StopAllCoroutines();
						MonoBehaviour.Destroy(currentBoss.CacheGameObject);
						currentBoss = null;
						gameMain.currentBoss = null;
					}
					gameFlow.StateLoad(null);
					gameMain.ChangeBgMusic(MGameMain.GameMusicType.normal);		
					if (bonusBGLineEffectObject != null) {
						bonusBGLineEffectObject.OverEffect();
						bonusBGLineEffectObject = null;
					}	
					if (bossMaskEffect) {
						bossMaskEffect.OverEffect ();
						bossMaskEffect = null;
					}
					Dokodemo dd = (Dokodemo)ObjectFactory.CreateObject(gameMain.resourcesLoader.GetDokodemoStartingPrefab(), gameMain.elementContainer);
					dd.CacheTranform.localPosition = (Vector3)gameMain.roleBebinPosition;
					gameMain.gameFlow.AddElementOnMoveList (dd);
					// When the start door animation finishes, control returns to the player and
					// change is set to StateChange.Exit for the flow.
					dd.PlayAnima (()=>{
						dd.MaskEnabled(true);
						role.CacheTransform.localPosition = new Vector2(gameMain.roleBebinPosition.x - 60, gameMain.roleBebinPosition.y);
						if (gameMain.currentPet != null) {
							gameMain.currentPet.ResetPetPositionForRoleDoko();
							gameMain.currentPet.LowPositionEnabled(false);
							gameMain.currentPet.CancelBanUseSkill();
						}
						whiteValue = 0;
						change = StateChange.Exit;
						role.CanclBanOperate();
					});
					
				}
				// Written every frame of step 1 so the white overlay tracks whiteValue.
				gameMain.effScreenWhite.Value = whiteValue;
				break;
			// Fades the white back out until whiteValue is at or below 0; the door callback also
			// sets it to 0.
			case 2:
				//Return;
				if (whiteValue > 0) {
					whiteValue -= Time.deltaTime * 3f;
					gameMain.effScreenWhite.Value = whiteValue;
				}
				break;
			}
			break;
		// Keeps moving the world by the dying player's distance. Once it reports 0, the state
		// jumps straight to the fade step, skipping the door.
		case BossState.CarnivalDeadWaitint:
				float dieMove = gameFlow.PlayerDieUpdate();
				gameFlow.PlayerRecoverPosition(dieMove);
				gameFlow.MoveObject(dieMove);
				gameFlow.RefreshMovement();
				gameFlow.RefreshLayer();
				
				if (dieMove == 0) {
					nowState = BossState.Exiting;
					stateStep = 1;
				}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// 0-based index into gameMain.bossPaths; file and resource names use currectBossID + 1.
	/// </summary>
	int currectBossID;
	bool carnivalRoleDeading = false;
	float savedHp;
	GameCharacter role;
	
	/// <summary>
	/// Runs when the entrance animation ends. It starts the fight, unblocks mission input, shows
	/// the HP slider with its starting value and places the boss mask effect at the container's
	/// origin.
	/// </summary>
	private void CallBack_BossComeonComplete() {
		LoadNewData();
		nowState = BossState.Bossing;
		GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowWarning(false);
		if (gameData.gameMode == GameData.GAME_MODE_MISSION) {
			gameMain.Player.SetKeyBanState(ControlButton.All, false);
		}
		gameFlow.CheckAndStartNewbieGuide();
		
		if (gameMain.currentPet != null) {
			gameMain.currentPet.ExitAttackMode ();
		}
		GameEventCanter.GetInstance().TriggerEvent_GUI_BossHpSliderVisbleChange(PguiBossHpSlider.Type.Boss, true);
		GameEventCanter.GetInstance().TriggerEvent_GUI_BossHpChange(bossHpNow, bossHpMax);
		
		bossMaskEffect = ObjectFactory.CreateObject (Resources.Load<Effect> ("Element/BOSSMask"), gameMain.elementContainer.parent) as Effect;
		bossMaskEffect.Transform.localPosition = Vector3.zero;
		bossMaskEffect.StartEffect ();
	}
	
	/// <summary>
	/// Counts timeline files numbered from 1 and stops at the first gap. Files _1, _2 and _4 give a
	/// count of 2.
	/// </summary>
	private void CheckActionFileCount() {
		actionFilesCount = 0;
		string path = "map/boss/land_boss_" + (currectBossID + 1) + "_timeline_";
		while(MiddleApi.hasFileInConfig(path + (actionFilesCount + 1) + ".json")) {
			actionFilesCount ++;
		}
		
	}
	
	private void LoadNewData() {
		bossActionTimer = 0;
		bossActions = prestrainBossAction;
		currectActionIndex = 0;
		
	}
	
	/// <summary>
	/// Caps and fills HP. For 15 HP, FloorToInt(1.5) is 1, so nextFallDorayakiHp is 14.
	/// </summary>
	private void InitHp(int hp) {
		bossHpMax = hp;
		bossHpLast = bossHpNow = bossHpMax;
		nextFallDorayakiHp = bossHpMax - Mathf.FloorToInt(bossHpMax * 0.1f);
	}
	
	/// <summary>
	/// Applies each bullet's attack scaled by the role's boss multiplier. Attack 10 with a
	/// multiplier of 1.5 rounds to 15 damage. HP never drops below 0.
	/// </summary>
	private void CheckButtleHitBoss() {
		
		if (currentBoss == null) {
			return;
		}
		
		List<Buttle> buttleList = gameFlow.GetOnSceneButtleList();
		Rect[] bossRecs = currentBoss.GetHitRectOnWorld();
		for (int i = buttleList.Count - 1; i >= 0; i --) {
			int damageValue = Mathf.RoundToInt(buttleList[i].attack * gameData.GetCurrectRoleData().mutliBossAttack);
			// The boss instance id is passed along with the hit rects.
			if (buttleList[i].HitTestForBoss(bossRecs, currentBoss.GetInstanceID())) {
				bossHpNow = Mathf.Max(0, bossHpNow - damageValue);
				// The hit reaction plays only during the fight, although damage is applied
				// whenever a bullet hits.
				if (nowState == BossState.Bossing) {
					currentBoss.UnderAttacked();
					
				}
			}
		}
	}
	
	/// <summary>
	/// Each bullet on screen is tested against the current obstacle list.
	/// </summary>
	private void CheckButtleHitObstacle() {
		List<Buttle> buttleList = gameFlow.GetOnSceneButtleList();
		for (int i = buttleList.Count - 1; i >= 0; i --) {
			buttleList[i].HitTest(gameFlow.GetOnSceneObstacleList());
		}
	}
	
	/// <summary>
	/// Records an escape (false) in the kill history and waits in Waiting until the boss's escape
	/// animation calls EscapeOver.
	/// </summary>
	private void BossEscape() {
		currentBoss.StopAllCoroutines();
		currentBoss.BossEscape(EscapeOver);
		nowState = BossState.Waiting;
		gameData.saveInfo_KILL_BOSS_List.Add(false);
		if (playedLasttimeAudio) {
			AudioManager.Instance().StopLoop(AudioIDManager.Single.bossModeLastTimeSound);
		}
	}
	
	private void EscapeOver() {
		// Normal mode drops the boss reference and starts the exit door sequence. Mission mode
		// optionally shows the clear mask and reports a loss one second later.
		if (gameData.gameMode == GameData.GAME_MODE_NORMAL) {
			currentBoss = null;
			gameMain.currentBoss = null;
			BossModeExit();
		} else if (gameData.gameMode == GameData.GAME_MODE_MISSION) {
			if (gameData.supStageClearAnima) {
				GameEventCanter.GetInstance().TriggerEvent_MGame_StartStageClearMask(gameData.stageClearMaskTime);
			}
			gameFlow.StartCoroutine(VTools.WaitInvoke(1f, MissionComplateByLose));
		}
	}
	
	/// <summary>
	/// Records a kill (true). currentBoss is nulled right away, so CheckButtleHitBoss stops, and
	/// BossDeadOver, which runs when the death animation ends, does not touch the boss.
	/// </summary>
	private void BossDead() {
		currentBoss.BossDead(BossDeadOver);
		currentBoss = null;
		gameMain.currentBoss = null;
		nowState = BossState.Waiting;
		
		gameData.saveInfo_KILL_BOSS_List.Add(true);
		GameEventCanter.GetInstance().TriggerEvent_GUI_BossHpSliderVisbleChange(PguiBossHpSlider.Type.Boss, false);
		if (playedLasttimeAudio) {
			AudioManager.Instance().StopLoop(AudioIDManager.Single.bossModeLastTimeSound);
		}
	}
	
	private void BossDeadOver() {
		if (gameData.gameMode == GameData.GAME_MODE_NORMAL) {
			nowState = BossState.Bonusing;
			// Bonus item x offsets are measured from the spawn horizon at the moment the boss
			// dies.
			bonusStartX = rundedDistance + 1500;
			gameMain.ChangeCurrentStageSpeed(bonusData.stageSpeed);
			gameMain.ChangeBgMusic(MGameMain.GameMusicType.bossBonus);
			GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowBossBonusTips();
			
			if (bossMaskEffect) {
				bossMaskEffect.OverEffect ();
				bossMaskEffect = null;
			}
			
			// The background line effect is created only when effects are on; Exiting step 1 ends
			// it if present.
			if (gameData.effectOn) {
				bonusBGLineEffectObject = (Effect)ObjectFactory.CreateObject(gameMain.bonusBGEffect, gameMain.elementLayer);
				bonusBGLineEffectObject.CacheTranform.localPosition = new Vector2(1136, 320);
				bonusBGLineEffectObject.StartEffect ();
			}
			
		} else {
			BossModeExit();
		}
	}
	
	/// <summary>
	/// Walks both lists backwards, so removals from the lists during Damage or DeteleObject do not
	/// shift unvisited entries.
	/// </summary>
	private void ClearStageElement() {
		List<ObstacleBase> obstacleList = gameFlow.GetOnSceneObstacleList();
		for (int i = obstacleList.Count - 1; i >= 0; i --) {
			obstacleList[i].Damage(false);
		}

		List<ItemBase> itemList = gameFlow.GetOnSceneItemList();

		for (int i = itemList.Count - 1; i >= 0; i --) {
			ObjectFactory.DeteleObject(itemList[i]);
		}
	}
	
	private void MissionComplateBySucces() {
		gameMain.ChangeBgMusic(MGameMain.GameMusicType.normal);
		gameFlow.StageClearByMission(true);
	}
	
	private void MissionComplateByLose() {
		gameMain.ChangeBgMusic(MGameMain.GameMusicType.normal);
		gameFlow.StageClearByMission(false);
	}
	
	/// <summary>
	/// Enters Exiting step 0 and adds a 500 magnet keyed by this state's hash code;
	/// DokodemoHitHandle removes it. Operation stays banned until the start door callback.
	/// </summary>
	private void BossModeExit() {
		nowState = BossState.Exiting;
		lockCamera = false;
		stateStep = 0;
		whiteValue = 0;
		gameMain.Player.Magnet.AddMagnet(GetHashCode(), 500f);
		gameMain.Player.BanOperate();
		
		DokodemoTransfer transfer = (DokodemoTransfer)ObjectFactory.CreateObject(gameMain.resourcesLoader.GetDokodemoTransferPrefab(), gameMain.elementContainer);
		// The transfer door is put on the move list at x 1700, so it scrolls in with the world.
		transfer.CacheTranform.localPosition = new Vector2(1700, gameMain.roleBebinPosition.y);
		transfer.SetHitHandle(DokodemoHitHandle);
		gameFlow.AddElementOnMoveList(transfer);
	}
	
	/// <summary>
	/// Called by the flow on a carnival death, which StateUpdate then handles in
	/// CarnivalDeadWaitint.
	/// </summary>
	void OnPlayerDeadForCarnival() {
		nowState = BossState.CarnivalDeadWaitint;
		carnivalRoleDeading = true;
		whiteValue = 0;
	}
	
	/// <summary>
	/// Mission mode ends the stage as a success, after one second when the clear animation is on.
	/// Otherwise it moves the exit to the fade step.
	/// </summary>
	void DokodemoHitHandle (DokodemoTransfer doko)
	{
		AudioManager.Instance().Play(AudioIDManager.Single.enterDokodemoDoorAudio);
		gameMain.Player.Magnet.RemoveMagnet(GetHashCode());
		if (gameMain.currentPet != null) {
			gameMain.currentPet.LowPositionEnabled(true);
			gameMain.currentPet.BanUseSkill();
		}
		if (gameData.gameMode == GameData.GAME_MODE_MISSION) {
			if (gameData.supStageClearAnima) {
				GameEventCanter.GetInstance().TriggerEvent_MGame_StartStageClearMask(gameData.stageClearMaskTime);
				gameFlow.StartCoroutine(VTools.WaitInvoke(1f, MissionComplateBySucces));
			} else {
				MissionComplateBySucces();
			}
		} else {
			stateStep = 1;
		}
	}
	
	private void GainDorayaki() {
		// The coroutine runs on MGameMain, not on this state.
		MGameMain.GetInstance().StartCoroutine(DoraemonUseItem(UnityEngine.Random.Range(0, doraemonItemCount)));
	}
	
	IEnumerator DoraemonUseItem(int id) {
		
		yield return 0;
		
	}
	
	/// <summary>
	/// bIndex indexes the global item bullet arrays. Tracking bullets are aimed at the boss only
	/// while one is alive.
	/// </summary>
	private void FireItemButtle(int bIndex, Vector2 firePos) {
		Buttle buttle = (Buttle)ObjectFactory.CreateObject(bmItemButtles[bIndex], gameMain.elementContainer);
		buttle.attack = bmItemButtleAttack[bIndex];
		buttle.CacheTranform.localPosition = firePos;
		if (currentBoss && buttle is ITracker) {
			(buttle as ITracker).SetTarget(currentBoss.transform);
		}
		buttle.StartMove();
	}
	
	/// <summary>
	/// Spawns every bonus item whose x offset from bonusStartX is now within rundedDistance + 1500.
	/// For example, with bonusStartX 2000, an item at x 100 appears once rundedDistance passes 600,
	/// at local x of about 1500.
	/// </summary>
	private void RefreshBonusData() {
		List<ItemBase> itemsAdded = new List<ItemBase>();
		// Stops at the first item that is not yet due, so itemPositions must be in ascending x; an
		// earlier item out of order holds back every later one.
		while(nextBounsItemIndex < bonusData.itemIDs.Length) {
			if (bonusStartX + bonusData.itemPositions[nextBounsItemIndex].x < rundedDistance + 1500) {
				int itemID = bonusData.itemIDs[nextBounsItemIndex];
				ItemBase item = GameIdManager.CtreateItemFromRuntime(gameMain, itemID);
				Transform itemTransform = item.transform;
				itemTransform.localScale = Vector3.one;
				float itemPositionX = bonusData.itemPositions[nextBounsItemIndex].x + bonusStartX - rundedDistance;
				item.isStageItem = true;
				gameData.appearStageItemNum++;
				gameData.apperStageItemScore += item.GetItemScore();
				
				item.movementType = (StageNodeMovementType)bonusData.itemMovementTypes[nextBounsItemIndex];
				item.movementParams = new List<float>( bonusData.itemMovementParams[nextBounsItemIndex]);
				
				
				if (item.movementType != StageNodeMovementType.None) {
					gameFlow.AddElementOnMovementStageList(item);
				}
				
				item.SetPosition(new Vector2(itemPositionX, bonusData.itemPositions[nextBounsItemIndex].y));
				nextBounsItemIndex ++;
				gameFlow.AddElementOnMoveList(item);
				bool added = false;
				// Keeps itemsAdded sorted by x and then by y.
				for (int j = 0; j < itemsAdded.Count; j ++) {
					if (itemTransform.localPosition.x < itemsAdded[j].Transform.localPosition.x ||
					    (itemTransform.localPosition.x == itemsAdded[j].Transform.localPosition.x && itemTransform.localPosition.y < itemsAdded[j].Transform.localPosition.y))
					{
						itemsAdded.Insert(j, item);
						added = true;
						break;
					}
				}
				if (!added) {
					itemsAdded.Add(item);
				}
			} else {
				break;
			}
		}
		
		// Once every item has spawned the exit starts. That leaves Bonusing, so this runs once;
		// with no items it runs on the first bonus frame.
		if (nextBounsItemIndex >= bonusData.itemIDs.Length) {
			BossModeExit();
		}
	}
	
	private enum BossState {
		ComeOn,
		Bossing,
		Exiting,
		Bonusing,
		Waiting,
		MissionComplete,
		CarnivalDeadWaitint,
	}
	
	/// <summary>
	/// Reads the global boss config with comments stripped. Each item_buttle entry gives a resource
	/// path and an attack value.
	/// </summary>
	private void LoadBossGlobalJsonData() {
		string path = "map/boss/boss_global_config.json";
		
		string jsonStr = MiddleApi.getFileDataFromConfig(path);
		jsonStr = VTools.RemoveComment(jsonStr);
		JSONNode jsonNodeData = JSON.Parse(jsonStr);
		
		JSONArray items = jsonNodeData["item_buttle"].AsArray;
		bmItemButtles = new Buttle[items.Count];
		bmItemButtleAttack = new int[items.Count];
		for (int i = 0; i < bmItemButtles.Length; i ++) {
			bmItemButtles[i] = Resources.Load<Buttle>(items[i]["path"].Value);
			bmItemButtleAttack[i] = items[i]["attack"].AsInt;
		}
	}
	
	/// <summary>
	/// Loads the per-boss JSON synchronously. A nonzero custom HP overrides the file's hp, and in
	/// mission mode a custom time other than -1 overrides escapeTime.
	/// </summary>
	private void Coro_LoadBossJsonData() {
		string path = "map/boss/land_boss_" + (currectBossID + 1) + ".json";
				
		string jsonStr = MiddleApi.getFileDataFromConfig(path);
		jsonStr = VTools.RemoveComment(jsonStr);
		JSONNode jsonNodeData = JSON.Parse(jsonStr);
		int bossType = jsonNodeData["type"].AsInt;
		int bossHp = (gameMain.nextBossCostomHp == 0 ? jsonNodeData["hp"].AsInt : gameMain.nextBossCostomHp);
		InitHp(bossHp);
		if (gameData.gameMode == GameData.GAME_MODE_MISSION && gameMain.nextBossCostomTime != -1) {
			bossEscapeTime = gameMain.nextBossCostomTime;
		} else {
			int escapetime = jsonNodeData["escapeTime"].AsInt;
			bossEscapeTime = escapetime;
		}
		
		int standbyAnimaID = jsonNodeData["standbyAnimaID"].AsInt;
		currentBoss.bossNormalAction.actionID = standbyAnimaID;
		mapSpeed = jsonNodeData["mapSpeed"].AsFloat;
		
		JSONArray obs = jsonNodeData["obs"].AsArray;
		
		int obCount = obs.Count;
		bossObPrefabs = new ObstacleBoss[obCount];
		obstacleParams = new Dictionary<string, object>[obCount];
		for( int ii = 0; ii < obCount; ii ++) {
			bossObPrefabs[ii] = Resources.Load<ObstacleBoss>("Element/BossObstacle/" + obs[ii]["prefab"].ToString());
			obstacleParams[ii] = bossObPrefabs[ii].AnalyzeParameter(obs[ii]["params"]);
		}
		obs = jsonNodeData["sounds"].AsArray;
		obCount = obs.Count;
		bossAudioClips = new string[obCount];
		for (int ii = 0; ii < obCount; ii ++) {
			bossAudioClips[ii] = obs[ii]["audioclip"].ToString();
		}
		
		obs = jsonNodeData["effects"].AsArray;
		obCount = obs.Count;
		bossEffectPrefabs = new Effect[obCount];
		for(int ii = 0; ii < obCount; ii ++) {
			bossEffectPrefabs[ii] = Resources.Load<Effect>("Element/BossEffect/" + obs[ii]["prefab"].ToString());
		}
		
		obs = jsonNodeData["skills"].AsArray;
		obCount = obs.Count;
		bossSkillData = new float[obCount][][];
		for (int ii = 0; ii < obCount; ii ++) {
			// In each timeline entry, anima, obs, effects, sound and shake are checked in that
			// order and the first one present sets the row. An entry with none leaves its row
			// null, and InitBossTimeLine stops reading the skill at the first null row.
			JSONArray items = obs[ii]["timeline"].AsArray;
			int itemCount = items.Count;
			bossSkillData[ii] = new float[itemCount][];
			for(int nnn = 0; nnn < itemCount; nnn ++) {
				float time = items[nnn]["time"].AsFloat;
				if(!string.IsNullOrEmpty(items[nnn]["anima"].ToString()) ) {
					JSONNode anima = items[nnn]["anima"];
					// Anima row layout is [time, 0, id, loop, playSpeed, regain]. The second slot
					// is the type code that the timeline switch reads; loop, playSpeed and regain
					// default to 1 when absent.
					bossSkillData[ii][nnn] = new float[6] {
						time, 0, anima["id"].AsInt,
						string.IsNullOrEmpty(anima["loop"].ToString())? 1 : anima["loop"].AsInt,
						string.IsNullOrEmpty(anima["playSpeed"].ToString()) ? 1 : anima["playSpeed"].AsFloat,
						string.IsNullOrEmpty(anima["regain"].ToString()) ? 1 : anima["regain"].AsBool ? 1 : 0
					}; 
				}else if(!string.IsNullOrEmpty(items[nnn]["obs"].ToString())) {
					JSONArray ob = items[nnn]["obs"].AsArray;
					int obCnt = ob.Count;
					// Obstacle rows hold 5 floats per obstacle after the time and type slots: 2
					// obstacles give 12 floats.
					bossSkillData[ii][nnn] = new float[5 * obCnt + 2];
					bossSkillData[ii][nnn][0] = time;
					bossSkillData[ii][nnn][1] = 1;
					for(int mmm = 0; mmm < obCnt; mmm ++) {
						bossSkillData[ii][nnn][5 * mmm + 2] = ob[mmm]["id"].AsInt;
						bossSkillData[ii][nnn][5 * mmm + 3] = ob[mmm]["x"].AsInt;
						bossSkillData[ii][nnn][5 * mmm + 4] = ob[mmm]["y"].AsInt;
						bossSkillData[ii][nnn][5 * mmm + 5] = ob[mmm]["speedx"].AsInt;
						bossSkillData[ii][nnn][5 * mmm + 6] = ob[mmm]["speedy"].AsInt;
					}
				}else if(!string.IsNullOrEmpty(items[nnn]["effects"].ToString())) {
					JSONArray eff = items[nnn]["effects"].AsArray;
					int effCnt = eff.Count;
					// Effect rows hold 7 floats per effect after the time and type slots: id, x,
					// y, loop, playSpeed, stop and loopTag.
					bossSkillData[ii][nnn] = new float[7 * effCnt + 2];
					bossSkillData[ii][nnn][0] = time;
					bossSkillData[ii][nnn][1] = 2;
					for(int mmm = 0; mmm < effCnt; mmm ++) {
						bossSkillData[ii][nnn][7 * mmm + 2] = eff[mmm]["id"].AsInt;
						bossSkillData[ii][nnn][7 * mmm + 3] = eff[mmm]["x"].AsInt;
						bossSkillData[ii][nnn][7 * mmm + 4] = eff[mmm]["y"].AsInt;
						bossSkillData[ii][nnn][7 * mmm + 5] = eff[mmm]["isloop"].AsBool ? 1 : 0;
						bossSkillData[ii][nnn][7 * mmm + 6] = string.IsNullOrEmpty(eff[mmm]["playSpeed"].ToString()) ? 1 : eff[mmm]["playSpeed"].AsFloat;
						bossSkillData[ii][nnn][7 * mmm + 7] = eff[mmm]["stop"].AsBool ? 1 : 0;
						bossSkillData[ii][nnn][7 * mmm + 8] = eff[mmm]["loopTag"].AsInt;
					}
				}else if(!string.IsNullOrEmpty(items[nnn]["sound"].ToString())) {
					JSONNode sound = items[nnn]["sound"];
					// Sound row: time, type 3, id, loop flag and stop flag.
					bossSkillData[ii][nnn] = new float[5];
					bossSkillData[ii][nnn][0] = time;
					bossSkillData[ii][nnn][1] = 3;
					bossSkillData[ii][nnn][2] = sound["id"].AsInt;
					bossSkillData[ii][nnn][3] = sound["isloop"].AsBool ? 1 : 0;
					bossSkillData[ii][nnn][4] = sound["stop"].AsBool ? 1 : 0;
				}else if(!string.IsNullOrEmpty(items[nnn]["shake"].ToString())) {
					JSONNode sh = items[nnn]["shake"];
					// Shake row: time, type 4 and the shake duration.
					bossSkillData[ii][nnn] = new float[3];
					bossSkillData[ii][nnn][0] = time;
					bossSkillData[ii][nnn][1] = 4;
					bossSkillData[ii][nnn][2] = sh["time"].AsFloat;
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Looping effects keyed as "skillID-loopTag" so a later stop entry of the same skill can end
	/// them.
	/// </summary>
	Dictionary<string, Effect> loopEffectObjects;
	Effect bonusBGLineEffectObject;
	VTimeline mainTimeline;
	List<VTimeline> childTimelines;
	
	
	private void LoadTimelineJsonData() {
		CheckActionFileCount();
		// A custom timeline name is used once and then cleared. Otherwise a random file from 1 to
		// actionFilesCount is chosen.
		var filepath = string.IsNullOrEmpty(gameMain.nextBossCostomTimeline) ? 
			"land_boss_" + (currectBossID + 1) + "_timeline_" + (UnityEngine.Random.Range(0, actionFilesCount) + 1) :
			gameMain.nextBossCostomTimeline;
		string path = "map/boss/" + filepath + ".json";
		
		string jsonStr = MiddleApi.getFileDataFromConfig(path);
		jsonStr = VTools.RemoveComment(jsonStr);
		InitBossTimeLine(jsonStr);
		gameMain.nextBossCostomTimeline = string.Empty;
	}
	
	/// <summary>
	/// For each bossTimeline entry, an action is scheduled at its time that builds a new child
	/// VTimeline from the skill's rows. The child is appended to childTimelines, which StateUpdate
	/// advances and removes when finished.
	/// </summary>
	private void InitBossTimeLine(string jsonStr) {
		JSONNode data = JSON.Parse(jsonStr);
		JSONArray bossTimelines = data["bossTimeline"].AsArray;
		int count = bossTimelines.Count;
		for(int i = 0; i < count; i ++) {
			float bossCreateTime = bossTimelines[i]["time"].AsFloat;
			int skillID = bossTimelines[i]["skill"].AsInt;
			float[][] skillArray = bossSkillData[skillID];
			mainTimeline.AddAction(bossCreateTime, delegate() {
				VTimeline tempTimeline = new VTimeline();
				for(int j = 0; j < skillArray.Length && skillArray[j]!=null;j ++) {
					// A per-iteration copy, because a for loop's j is shared across iterations and
					// every delegate would otherwise see its final value.
					int skillindex = j;
					switch((int)skillArray[j][1]) {
						
					case 0://anima
						tempTimeline.AddAction(skillArray[skillindex][0], delegate() {
							int id = (int)skillArray[skillindex][2];
							int loop = (int)skillArray[skillindex][3];
							float playSpeed = skillArray[skillindex][4];
							bool regain = skillArray[skillindex][5] == 0 ? false : true;
							currentBoss.PlayAnime(id, loop, playSpeed, regain);
						});
						
						break;
					case 1://Create ob
						tempTimeline.AddAction(skillArray[skillindex][0], delegate() {
							int cnt = (skillArray[skillindex].Length - 2) / 5;
							for(int mmm = 0; mmm < cnt; mmm ++) {
								int id = (int)skillArray[skillindex][5 * mmm + 2];
								int posX = (int)skillArray[skillindex][5 * mmm + 3];
								int posY = (int)skillArray[skillindex][5 * mmm + 4];
								int speedX = (int)skillArray[skillindex][5 * mmm + 5];
								int speedY = (int)skillArray[skillindex][5 * mmm + 6];
								ObstacleBoss ob = (ObstacleBoss)ObjectFactory.CreateObject(bossObPrefabs[id], gameMain.elementLayer);
								ob.InitParameter(obstacleParams[id]);
								Transform obTransform = ob.transform;
								// Obstacles with any nonzero speed join the movement list with
								// CustomSpeed; all are placed relative to the boss's position when
								// the action fires.
								if (speedX != 0 || speedY != 0) {
									ob.movementType = StageNodeMovementType.CustomSpeed;
									ob.movementParams = new List<float>(new float[] {speedX, speedY});
									gameFlow.AddElementOnMovementStageList(ob);
								}
								ob.SetPosition(currentBoss.GetPosition() + new Vector2(posX, posY));
								
								gameFlow.AddElementOnMoveList(ob);
							}
						});
						
						break;
					case 2://Create effect
						tempTimeline.AddAction(skillArray[skillindex][0], delegate() {
							int cnt = (skillArray[skillindex].Length - 2) / 7;
							for(int mmm = 0; mmm < cnt; mmm ++) {
								int id = (int)skillArray[skillindex][7 * mmm + 2];
								int posX = (int)skillArray[skillindex][7 * mmm + 3];
								int posY = (int)skillArray[skillindex][7 * mmm + 4];
								bool loop = skillArray[skillindex][7 * mmm + 5] == 1 ? true : false;
								float playSpeed = skillArray[skillindex][7 * mmm + 6];
								bool stop = skillArray[skillindex][7 * mmm + 7] == 1 ? true : false;
								int loopTag = (int)skillArray[skillindex][7 * mmm + 8];
								// Group key shared with loopEffectObjects.
								string group = skillID + "-" + loopTag;
								if(stop) {
									if(loopEffectObjects.ContainsKey(group)) {
										loopEffectObjects[group].OverEffect();
										loopEffectObjects.Remove(group);
									}
								} else {
									Effect effect = (Effect)ObjectFactory.CreateObject(bossEffectPrefabs[id], gameMain.effectLayer);
									effect.Transform.localPosition = (Vector3)(currentBoss.GetPosition() + new Vector2(posX, posY));
									if(effect is IBossEffect) {
										(effect as IBossEffect).StartEffect(loop, playSpeed);
									}else{
										effect.StartEffect();
									}
									
									// Only the first live loop of a group is registered. A second
									// one with the same tag is not, so a stop entry ends only the
									// registered one.
									if(loop && loopTag !=0 && !loopEffectObjects.ContainsKey(group)) {
										loopEffectObjects.Add(group, effect);
									}
								}
							}
						});
						break;
					case 3://Play voice
						tempTimeline.AddAction(skillArray[skillindex][0], delegate() {
							int id = (int) skillArray[skillindex][2];
							bool isLoop = skillArray[skillindex][3] ==1 ? true : false;
							bool stop = skillArray[skillindex][4] ==1 ? true : false;
							// Stop takes priority over loop; sound ids index bossAudioClips.
							if(stop) {
								AudioManager.Instance().StopLoop(bossAudioClips[id]);
							} else if(isLoop) {
								AudioManager.Instance().PlayLoop(bossAudioClips[id], true);
							} else {
								AudioManager.Instance().Play(bossAudioClips[id]);
							}
						});
						break;
					case 4://Shake screen
						tempTimeline.AddAction(skillArray[skillindex][0], delegate() {
							float time = skillArray[skillindex][2];
							gameMain.ShakeScreen(time);
						});
						break;
					default:
						break;
					}
				}
				childTimelines.Add(tempTimeline);
			});
		}

		var itemTimelines = data["itemTimeline"].AsArray;
		// i holds the count and k is the counter. Each item is created at x 1250, with height from
		// the entry and prefab from gameMain.bossItems.
		for (int i = itemTimelines.Count, k = 0;k < i; ++k) {
			var bossCreateTime = itemTimelines[k]["time"].AsFloat;
			var itemID = itemTimelines[k]["item"].AsInt;
			var posY = itemTimelines[k]["y"].AsInt;
			mainTimeline.AddAction(bossCreateTime, delegate() {
				var itemBase = (ItemBase)ObjectFactory.CreateObject(gameMain.bossItems[itemID], gameMain.elementLayer);
				var transform = itemBase.transform;
				itemBase.SetPosition(new Vector2(1250, posY));
				gameFlow.AddElementOnMoveList(itemBase);
			});
		}
	}
	
	public static int RandomOneFloorID() {
		// Picks index 0 with 15% chance, index 2 with 15% and index 1 otherwise.
		float rand = UnityEngine.Random.Range (0f, 1f);
		if (rand < 0.15f) {
			return ResourcesData.middleBottomFloorIDs [0];
		} else if (rand < 0.3f) {
			return ResourcesData.middleBottomFloorIDs [2];
		} else {
			return ResourcesData.middleBottomFloorIDs [1];
		}
	}
}
