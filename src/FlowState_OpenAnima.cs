/*
 * Plays the opening before a run. In normal mode the doctor walks off first; other modes go
 * straight to the transfer gate. The gate animation's callback puts the role 60 units behind its
 * start point, and the role runs forward until it reaches that point. Then pet skills, the start
 * dash and the shield are enabled, and the flow switches to the normal state.
 */
using System;
using UnityEngine;

public class FlowState_OpenAnima:FlowState
{
	/// <summary>
	/// 0 doctor leaving, 1 create gate, 2 waiting for the animation, 3 role running in.
	/// </summary>
	int readyStage;
	
	Doctor doctorObject;
	
	MGameMain gameMain;
	
	public FlowState_OpenAnima(MGameFlow flow,GameFlowState state):base(flow,state)
	{
	}
	
	public override void Init (Action onComplete)
	{
		if(onComplete!=null)
			onComplete();
	}
	
	public override void Enter(){
		gameMain=MGameMain.GetInstance();
		
		gameMain.Player.ChangeRoleStopRun(true);
		
		if(GameData.GetInstance().gameMode == GameData.GAME_MODE_NORMAL){
			doctorObject=gameFlow.DoctorObject;
			doctorObject.Show();
			doctorObject.Reset();
			readyStage=0;
		}else{
			readyStage=1;
		}
		
		if(gameMain.currentPet!=null){
			gameMain.currentPet.BanUseSkill();
		}
	}
	
	public override void Exit(){
	}
	
	public override void StateUpdate(){
		switch(readyStage){
		case 0:
			if(doctorObject!=null){
				Vector3 drpos=doctorObject.cacheTransform.localPosition;
				
				// The doctor counts as gone once it is past x 1200.
				if(drpos.x>1200f){
					doctorObject.Hide();
					doctorObject.gameBegin=false;
					readyStage=1;
					
					gameMain.Player.RegainRunAnimation();
				}
			}
			break;
		case 1:
			Dokodemo dd=ObjectFactory.CreateObject(gameMain.resourcesLoader.GetDokodemoStartingPrefab(),gameMain.elementContainer) as Dokodemo;
			dd.CacheTranform.localPosition=new Vector2(gameMain.roleBebinPosition.x,gameMain.roleBebinPosition.y);
			gameMain.gameFlow.AddElementOnMoveList(dd);
			
			// Set before PlayAnima so that a callback which sets 3 is not overwritten, and so the
			// gate is created only once.
			readyStage=2;
			dd.PlayAnima(()=>{
				readyStage=3;
				dd.MaskEnabled(true);
				gameMain.Player.CacheTransform.localPosition=new Vector3(gameMain.roleBebinPosition.x-60,gameMain.roleBebinPosition.y);
				gameMain.Player.ChangeRoleStopRun(false);
				
				if(gameMain.currentPet!=null){
					gameMain.currentPet.ResetPetPositionForRoleDoko();
					
					gameMain.currentPet.LowPositionEnabled(true);
				}
			});
			break;
		case 2:
			break;
		case 3:
			// Steps by the game's speed rather than the player's, and applies gravity over the
			// same step.
			float distancePos=gameMain.GetNowSpeed()*Time.deltaTime;
			gameMain.Player.CacheTransform.localPosition+=Vector3.right*distancePos;
			
			gameMain.Player.GravityUpdate(distancePos);
			
			// Snaps to the start point, so an overshoot does not leave the role ahead of it.
			if(gameMain.Player.CacheTransform.localPosition.x >= gameMain.roleBebinPosition.x){
				gameMain.Player.CacheTransform.localPosition=gameMain.roleBebinPosition;
				
				if(gameMain.currentPet!=null){
					gameMain.currentPet.ResetPetPositionForRoleDoko();
					
					gameMain.currentPet.LowPositionEnabled(false);
					
					gameMain.currentPet.CancelBanUseSkill();
				}
				
				// The start dash and shield apply in normal mode only.
				if(GameData.GetInstance().startDashTimer > 0
					&& GameData.GetInstance().gameMode == GameData.GAME_MODE_NORMAL){
					GameEventCanter.GetInstance().TriggerEvent_MGame_StartDash(GameData.GetInstance().startDashTimer);
				}
				
				if(GameData.GetInstance().haveShield
					&& GameData.GetInstance().gameMode == GameData.GAME_MODE_NORMAL){
					gameMain.Player.ActivateSheild();
				}
				
				
				nextState=GameFlowState.normal;
				change=StateChange.Switch;	
			}
			break;
		}
	}
}
