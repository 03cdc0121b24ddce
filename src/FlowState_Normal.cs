/*
 * Drives ordinary running play and the stage-win run-out. In running play each frame checks HP,
 * moves the player and shows the doctor once at a set distance in normal mode. It also reports
 * stage progress, tests the stage end point, steps the background change whose state lives on the
 * shared game flow, then scrolls the world and runs the hit checks. Reaching the end point in
 * mission mode with the clear animation switches to the stageWin branch, which slows the world to
 * a stop, runs the clear mask and then reports the clear. Init must run before the first update,
 * since it fetches the singletons and the doctor distance.
 */
using System;
using UnityEngine;

public class FlowState_Normal:global::FlowState
{
	MGameMain gameMain;
	GameData gameData;
	
	bool drShowed;
	
	/// <summary>
	/// This nested enum hides the base class name inside the class, which is why the base clause is
	/// written as global::FlowState.
	/// </summary>
	private enum FlowState
	{
		normal,
		stageWin
	}
	
	private FlowState state=FlowState.normal;
	
	public FlowState_Normal(MGameFlow flow,GameFlowState state):base(flow,state)
	{
	}
	
	public override void Init (Action onComplete)
	{
		gameMain=MGameMain.GetInstance();
		gameData=GameData.GetInstance();
		
		// The doctor appears 100 metres after the distance already run at Init: 4500 px at 30 px
		// per metre is 150 m, so the doctor shows at 250 m.
		nextDrDistance=(int)(gameData.RunedDistance/gameMain.oneMetrePixel)+100;
		
		drShowed=false;
		
		if(onComplete!=null){
			onComplete();
		}
	}
	
	public override void Enter(){
		gameFlow.CheckAndStartNewbieGuide();
	}
	
	public override void Exit(){
	}
	
	float lastRoleSpeed;
	float winTimer;
	int winState;
	float winRunDistance;
	/// <summary>
	/// Target in metres; Init overwrites this default.
	/// </summary>
	int nextDrDistance=100;
	
	public override void StateUpdate(){
		switch(state){
		case FlowState.normal:
			// The world keeps moving while the role is alive or in its dead dash, but HP is only
			// checked while the role is alive.
			if(gameMain 
				&& gameMain.Player!=null 
				&& !gameMain.IsGamePause 
				&& (!gameMain.CurrentRoleDie
					|| gameMain.CurrentRoleDeadDashing)){
				if(gameMain 
					&& gameMain.Player!=null 
					&& !gameMain.IsGamePause 
					&& !gameMain.CurrentRoleDie){
					gameData.CheckHPZero();	
				}
				
				float distance=gameFlow.PlayerMoveThisFrame();
				
				gameFlow.CheckRoleLaggardOutScale();
				
				gameFlow.PlayerRecoverPosition(distance);
				
				float nowDistance=gameData.RunedDistance/gameMain.oneMetrePixel;
				
				if(gameData.gameMode == GameData.GAME_MODE_NORMAL){
					// drShowed limits the doctor to one appearance per Init.
					if(nowDistance>=nextDrDistance && !drShowed){
						drShowed=true;
						gameFlow.DoctorObject.cacheTransform.localPosition=new Vector2(1250,400);
						gameFlow.DoctorObject.Show();
						gameFlow.DoctorObject.Reset();
					}
					
					if(gameFlow.DoctorObject!=null){
						// The doctor is hidden once it has moved past x 1500.
						if(gameFlow.DoctorObject.cacheTransform.localPosition.x>1500f){
							gameFlow.DoctorObject.Hide();
						}
					}
				}
				
				if(gameMain.needShowDistanceProgress){
					// Share of the current stage covered, measured from the role's start x after
					// subtracting the widths of earlier stages.
					float currentStageProgress=(gameData.RunedDistance-gameFlow.RunnedStageAllWidth-gameMain.roleBebinPosition.x)/(gameMain.currentStage.endpointPosition);
					GameEventCanter.GetInstance().TriggerEvent_MGame_ChangeDistanceProgressValue(currentStageProgress);
				}
				
				if(gameData.nextEndPointPosition != -1
				   && gameData.RoleGamePosition>=gameData.nextEndPointPosition){
					if(gameData.gameMode == GameData.GAME_MODE_MISSION){
						// A clear counts only if the role is alive with HP left or is souling.
						// Returning here skips this frame's scrolling and hit checks.
						if((!gameMain.Player.IsDead && gameData.Once_hp>0)
						   || gameMain.Player.IsSouling){
							if(gameData.supStageClearAnima){
								ChangedStageWin();
							}else{
								gameFlow.StageClearByMission(true);
							}
							
							return;
						}
					}
					
					if(gameData.gameMode == GameData.GAME_MODE_TUTORIALS){
						gameFlow.StageClearWaitExit();
						return;
					}
				} 
		
				//===================
				if(gameFlow.beginChangBackground){
					switch(gameFlow.changedBackgroundState){
					case 0:
						// bv reaches 1 when the role position meets RunnedStageAllWidth; 300 units
						// short gives 0.75. At 1 it waits in state 1 until ChangeBackground calls
						// back and sets state 2.
						float bv=1-((gameFlow.RunnedStageAllWidth-gameData.RoleGamePosition)/1200);
						
						if(bv>=1){
							bv=1;	
							
							gameFlow.changedBackgroundState=1;
							
							gameMain.effBackgroundBlack.Value=bv;
							
							gameMain.ChangeBackground(()=>{
								gameFlow.changedBackgroundState=2;
							});
						}else{
							gameMain.effBackgroundBlack.Value=bv;
						}
						break;
					case 1:
						break;
					case 2:
						float cv=gameMain.effBackgroundBlack.Value-(Time.deltaTime/1.5f);
						
						if(cv<=0){
							cv=0;	
							gameMain.effBackgroundBlack.Value=cv;
							
							// Ends the change, so this block stops running.
							gameFlow.beginChangBackground=false;
						}else{
							gameMain.effBackgroundBlack.Value=cv;
						}
						break;
					}
				}
				//===================
				
				gameFlow.MoveObject(distance);
				gameFlow.RefreshMapData(false);
				gameFlow.RefreshLayer();
				gameFlow.RefreshLayerHeight();
				gameFlow.CheckRoleHitItem();
				gameFlow.CheckRoleHitObstacle();
				gameFlow.CheckRoleButtleHit();
				gameFlow.CheckRoleHitDokodemoTransfer();
			}else{
				if(gameMain 
					&& gameMain.Player!=null 
					&& !gameMain.IsGamePause 
					&& gameMain.Player.IsDead){
					gameFlow.PlayerDieUpdate();
				}
			}
			break;
		case FlowState.stageWin:
			switch(winState){
			case 0:
				winTimer+=Time.deltaTime;
				
				// Speed falls linearly to zero over stageWinSpeedDownTime: with 2 s total and 0.5
				// s elapsed, v is 75% of the speed at the win.
				float v=lastRoleSpeed*Mathf.Clamp01((gameMain.stageWinSpeedDownTime-winTimer)/gameMain.stageWinSpeedDownTime);
				
				//fade out pet
				if(gameMain.currentPet!=null && gameMain.currentPet.CachedGameObject.activeInHierarchy){
					// Compares the pet's x plus everything run, including the slow-down distance,
					// with the end point. Fading deactivates the pet, so the activeInHierarchy
					// test stops it repeating.
					if(gameMain.currentPet.CacheTransform.localPosition.x+gameData.RunedDistance+winRunDistance>=gameData.nextEndPointPosition){
						PetFadeOut();
					}
				}		
				
				if(v>0){
					float movement=v*Time.deltaTime;
					
					winRunDistance+=movement;
					
					gameFlow.MoveObject(movement);
					gameFlow.RefreshMapData(false);
					gameFlow.RefreshLayer();
					gameFlow.RefreshLayerHeight();
				}else{
					winState++;
					
					GameEventCanter.GetInstance().TriggerEvent_MGame_StartStageClearMask(gameData.stageClearMaskTime);
					
					winTimer=0;
				}
				break;
			case 1:
				winTimer+=Time.deltaTime;
				
				// Waits 0.1 s beyond the mask time. winState 2 has no case, so the clear is
				// reported once.
				if(winTimer>=gameData.stageClearMaskTime+0.1f){
					winState++;
					gameFlow.StageClearByMission(true);
				}
				break;
			}
			break;
		}
	}
	
	private void ChangedStageWin(){
		state=FlowState.stageWin;
		
		winTimer=0;
		winState=0;
		
		winRunDistance=0;
		
		// Starting speed for the linear slow-down in winState 0.
		lastRoleSpeed=gameMain.Player.GetNowSpeed();
		
		if(gameMain.Player.IsLanding){
			GameEventCanter.GetInstance().TriggerEvent_Player_Land(false);
		}
		
		gameMain.Player.HideOnStageClear();
		
		Effect effect=ObjectFactory.CreateObject(gameMain.reachTheEndpoint,gameMain.effectLayer) as Effect;
		effect.CacheTranform.localPosition=gameMain.Player.GetPosition();
		effect.StartEffect();
		
		AudioManager.Instance().Play(AudioIDManager.Single.transferAudio);
		
		GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ChangePauseButtonVisble(false);
	}
	
	private void PetFadeOut(){
		// Reuses the end-point effect and transfer sound at the pet's last position.
		gameMain.currentPet.gameObject.SetActive(false);
		
		Effect petfade=ObjectFactory.CreateObject(gameMain.reachTheEndpoint,gameMain.effectLayer) as Effect;
		petfade.CacheTranform.localPosition=gameMain.currentPet.CacheTransform.localPosition;
		petfade.StartEffect();
		
		AudioManager.Instance().Play(AudioIDManager.Single.transferAudio);
	}
}
