/*
 * Runs the sky bonus. The role rises while the screen whitens; under full white the level is
 * cleared, the bonus stage data and its own background are loaded, and the player gets touch
 * control. During the bonus the world scrolls at player speed, items from the stage data spawn
 * ahead, and a progress bar counts down the distance left. Reaching the stage end point starts the
 * exit, which whitens again, restores the normal background, speed, input and music, then fades
 * back while normal play resumes and sets change to Exit. Enter subscribes to the bonus time event
 * and Exit unsubscribes, so the two must pair.
 */
using System;
using UnityEngine;

public class FlowState_SkyBonus:FlowState
{
	private enum BonusState{
		Ready=0,
		Bonus=1,
		Exiting=2,
	}
	
	/// <summary>
	/// Read under full white; RefreshBonustimeMapData indexes it, so that method must not run
	/// before this is set.
	/// </summary>
	private OnceStageData bonusData;
	
    /// <summary>
    /// Next item in bonusData still to spawn.
    /// </summary>
    private int itemIndex;
	/// <summary>
	/// Distance flown in the bonus; item spawning, the progress bar and the end check all use it.
	/// </summary>
	private float bonustimeFlyedDistance;
	/// <summary>
	/// The bonus stage's end point, set when its data is read; the progress bar and the end check
	/// divide by it.
	/// </summary>
	private float maxDistance;
	BonusState nowState=BonusState.Ready;
	
	GameCharacter role;
	MGameMain gameMain;
	GameData gameData;
	
	float whiteValue;
	/// <summary>
	/// Sub-step inside Ready and Exiting, reset to 0 on entering each.
	/// </summary>
	int stateStep;
	float timer;
	
	/// <summary>
	/// Starts at the carnival time and grows through BonusTimeUp.
	/// </summary>
	float bonustimeTimeNow;
	
	StageBackgroundLayer bgLayer=null;
	
	Effect bonusBGLineEffectObject=null;
	
	public FlowState_SkyBonus(MGameFlow flow,GameFlowState state):base(flow,state)
	{
	}
	
	public override void Init (Action onComplete)
	{
		if(onComplete!=null){
			onComplete();
		}
	}
	
	public override void Enter(){
		nowState=BonusState.Ready;
		
		gameMain=MGameMain.GetInstance();
		gameData=GameData.GetInstance();
		
		bonustimeFlyedDistance=0;
		
		whiteValue=0;
		stateStep=0;
		
		timer=0;
		
		bonustimeTimeNow=GameData.GetInstance().carnivalTime;
		
		role=gameMain.Player;
        role.BanSkill();
		role.BonusWait();
		
		role.SetSkillSlideVisble(false);
		
		if(gameMain.currentPet!=null){
			gameMain.currentPet.BanUseSkill();	
		}
		
		GameEventCanter.GetInstance().Event_MGame_BonusTimeUp+=BonusTimeUp;
		
		if(role.IsLanding){
			GameEventCanter.GetInstance().TriggerEvent_Player_Land(false);
		}
		
		GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowSuperBonusTips();
		
		gameMain.ChangeBgMusic(MGameMain.GameMusicType.Bonus);
	}
	
	public override void Exit(){
		GameEventCanter.GetInstance().Event_MGame_BonusTimeUp-=BonusTimeUp;
		
		gameData.ClearBonustimeVaule();
		gameData.BonusEnergyValue=0;
		
		GameCharacter gchr=gameMain.Player;
		Transform trans=gchr.CacheTransform;
		
		// Puts the role at gameHeight, keeping its x.
		trans.localPosition=new Vector2(trans.localPosition.x,gameMain.gameHeight);
        gchr.CanclBanSkill();

		gchr.BonusExit();
		
		gchr.SetSkillSlideVisble(true);
		
		if(gameMain.currentPet!=null){
			gameMain.currentPet.CancelBanUseSkill();	
		}
		
		GameEventCanter.GetInstance().TriggerEvent_MGame_ExitBonustime();
	
		// Clears the Exit request set in the last fade step.
		change=StateChange.None;
	}
	
	public override void StateUpdate(){
		switch(nowState){
		case BonusState.Ready:
			switch(stateStep){
			case 0:
				Vector3 position=role.CacheTransform.localPosition;
				// The role rises 800 units a second while white grows 1 per second, so this step
				// takes about a second.
				float nextY=position.y+800*Time.deltaTime;
				
				role.CacheTransform.localPosition=new Vector2(position.x,nextY);
				
				whiteValue+=Time.deltaTime;
				
				if(whiteValue>=1){
					whiteValue=1;
					stateStep++;
					
					timer=0;
					
					gameFlow.RemoveAllElementOnMoveList();
					gameFlow.ResetLayerHeight();
		
					bonusData=gameMain.ReadBounsStageData();
					maxDistance=bonusData.endpointPosition;
					
					itemIndex=0;
					
					gameMain.HideCurrectBackground(true);
					
					bgLayer=MonoBehaviour.Instantiate(
						Resources.Load<StageBackgroundLayer>(gameMain.skybonusBackgroundPath),
						Vector2.zero,
						Quaternion.identity)
						as StageBackgroundLayer;
					
					// Placed beside the element container, under the same parent.
					bgLayer.transform.parent=gameMain.elementContainer.parent;
				
					// Scale factor is cameraScale over gameScale; 1.5 over 0.75 gives 2.
					float scl=gameMain.cameraScale/gameMain.gameScale;
					bgLayer.transform.localScale=new Vector3(scl,scl,scl);
					
					gameMain.effScreenWhite.Value=whiteValue;
					
					bgLayer.ShowAndInit();
					
					//check effect
					if(gameData.effectOn){
						bonusBGLineEffectObject=ObjectFactory.CreateObject(gameMain.bonusBGEffect,gameMain.elementLayer) as Effect;
						bonusBGLineEffectObject.CacheTranform.localPosition=new Vector2(1136,320);
						bonusBGLineEffectObject.StartEffect();
					}
					
					role.CacheTransform.localPosition=new Vector2(position.x,320);
				}else{
					gameMain.effScreenWhite.Value=whiteValue;
					
					float distance1=gameFlow.PlayerMoveThisFrame();
					gameFlow.PlayerRecoverPosition(distance1);
					gameFlow.MoveObject(distance1);
					gameFlow.RefreshMapData(false);
					gameFlow.RefreshLayer();
					gameFlow.CheckRoleHitItem();
				}
				
				break;
			case 1:
				timer+=Time.deltaTime;
				// A 0.3 s hold under full white before speed and input change.
				if(timer>0.3f){
					stateStep++;
					gameMain.ChangeCurrentStageSpeed(bonusData.stageSpeed);
					
					GameInput.GetInstance().SetInputMode(GameInput.InputMode.Touch);
					
					GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_HideBonusSlide(false);
				
					// The progress bar starts full.
					GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_BonustimeProgressBarChang(1);
				}
				
				break;
			case 2:
				// bonustimeFlyedDistance stays 0 during this fade, so items with x under 1500
				// spawn at their own x.
				float fixedDistance=gameMain.Player.GetNowSpeed()*Time.deltaTime;
		
				whiteValue-=Time.deltaTime*1.5f;
				if(whiteValue<=0){
					whiteValue=0;
					nowState=BonusState.Bonus;
					
					GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowSkyTouchTips();
				}
				gameMain.effScreenWhite.Value=whiteValue;
				gameFlow.MoveObject(fixedDistance);
				
				bgLayer.BGUpdateForCustomSpeed(gameMain.Player.GetNowSpeed());
				RefreshBonustimeMapData();
				
				role.FlyEnter();
				break;
			}
			
			break;
		case BonusState.Bonus:
			float distance=gameMain.Player.GetNowSpeed()*Time.deltaTime;
			bonustimeFlyedDistance+=distance;
			gameData.RunedDistanceAll+=distance;
			
			gameFlow.PlayerRecoverPosition(distance);
			gameFlow.MoveObject(distance);
			
			bgLayer.BGUpdateForCustomSpeed(gameMain.Player.GetNowSpeed());
			RefreshBonustimeMapData();
			gameFlow.CheckRoleHitObstacle();
			gameFlow.CheckRoleHitItem();
			
			// Shows the share left: 1500 flown of 6000 gives 0.75.
			GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_BonustimeProgressBarChang(1-Mathf.Clamp01(bonustimeFlyedDistance/maxDistance));
			
			if(bonustimeFlyedDistance>=maxDistance){
				BonusExit();
			}
			
			break;
		case BonusState.Exiting:
			switch(stateStep){
			case 0:
				float distance2=gameMain.Player.GetNowSpeed()*Time.deltaTime;
				bonustimeFlyedDistance+=distance2;
				gameData.RunedDistanceAll+=distance2;
				
				gameFlow.PlayerRecoverPosition(distance2);
				gameFlow.MoveObject(distance2);
				
				bgLayer.BGUpdateForCustomSpeed(gameMain.Player.GetNowSpeed());
				
				whiteValue+=Time.deltaTime*2;
				
				// White rises 2 per second, reaching full in about 0.5 s.
				if(whiteValue>=1){
					whiteValue=1;
					
					role.CacheTransform.localPosition=new Vector2(gameMain.roleBebinPosition.x,gameMain.gameHeight);
					
					if(gameMain.currentPet!=null){
						// The pet is placed at its fixed offset from the role.
						gameMain.currentPet.CacheTransform.localPosition=(Vector2)role.CacheTransform.localPosition+gameMain.petPositionFromRole;
					}
					
					role.BonusWait();
					
					MonoBehaviour.Destroy(bgLayer.gameObject);
					bgLayer=null;
					gameMain.HideCurrectBackground(false);
					
					gameMain.ChangeCurrentStageSpeed(gameMain.currentStage.stageSpeed);
					
					GameInput.GetInstance().SetInputMode(GameInput.InputMode.Button);
					
					gameMain.ChangeBgMusic(MGameMain.GameMusicType.normal);
					
					if(bonusBGLineEffectObject!=null){
						bonusBGLineEffectObject.OverEffect();
						bonusBGLineEffectObject=null;
					}
					
					// Bonus items are removed before FormatElement and normal map data take over.
					gameFlow.RemoveAllElementOnMoveList();
					gameFlow.FormatElement();
					
					GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_HideBonusSlide(true);
					
					stateStep++;
				}
				gameMain.effScreenWhite.Value=whiteValue;
				break;
			case 1:
				// Fades at 3 per second while normal movement and map refresh resume.
				whiteValue-=Time.deltaTime*3;
				
				if(whiteValue<=0){
					whiteValue=0;
					change=StateChange.Exit;
				}
				gameMain.effScreenWhite.Value=whiteValue;
				
				float dis=gameFlow.PlayerMoveThisFrame();
				
				gameFlow.PlayerRecoverPosition(dis);
				gameFlow.MoveObject(dis);
				gameFlow.RefreshMapData(false);
				gameFlow.RefreshLayer();
				
				gameFlow.ResetLayerHeight();
				break;
			}
			break;
		}
	}
	
	public void RefreshBonustimeMapData(){
		// Spawns items in array order while the next item's x is under flown distance plus 1500,
		// and stops at the first one further out. This needs positions in ascending x and
		// itemPositions at least as long as itemIDs. With 1000 flown, an item at x 2300 spawns at
		// screen x 1300.
		while(itemIndex < bonusData.itemIDs.Length){
			if(bonusData.itemPositions[itemIndex].x<(bonustimeFlyedDistance+1500)){
				// The item ID comes from itemIDs at the same index.
				int itemID=bonusData.itemIDs[itemIndex];
				ItemBase boItemObj=(ItemBase)GameIdManager.CtreateItemFromRuntime(MGameMain.GetInstance(), itemID);
				
				Transform boItemTrans=boItemObj.transform;
				boItemTrans.localScale=Vector3.one;
				
				float nextX=bonusData.itemPositions[itemIndex].x-bonustimeFlyedDistance;
				
				boItemTrans.localPosition=new Vector3(nextX,bonusData.itemPositions[itemIndex].y);
				
				itemIndex++;

				gameFlow.AddElementOnMoveList(boItemObj);
			}else{
				break;	
			}
		}
	}
	
	private void BonusTimeUp(float addedTime){
		// Adds the given time to bonustimeTimeNow.
		bonustimeTimeNow+=addedTime;
	}
	
	private void BonusExit(){
		// Starts the exit at step 0 with no white; the bonus time is zeroed.
		nowState=BonusState.Exiting;
		bonustimeTimeNow=0;
				
		stateStep=0;
				
		whiteValue=0;
	}
}
