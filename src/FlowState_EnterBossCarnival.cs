/*
 * Carries the player through a transfer gate into the boss area. Until the role is 200 units past
 * the active gate, the world keeps scrolling and the screen whitens. At full white the level is
 * cleared, the role and pet are reset, the boss background is set and the doctor is hidden. After
 * a short pause a strip of boss floors is laid and a gate animation plays; its callback gives back
 * control and enters boss mode, and then the white fades out.
 */
using System;
using UnityEngine;

public class FlowState_EnterBossCarnival:FlowState
{
	/// <summary>
	/// Step counter: 0 whitens and scrolls, 1 pauses, 2 fades back.
	/// </summary>
	int state;
	float timer;
	
	float whiteValue;
	
	float nextFloorX;
	
	GameCharacter role;
	
	MGameMain gameMain;
	
	public FlowState_EnterBossCarnival(MGameFlow flow,GameFlowState state):base(flow,state)
	{
	}
	
	public override void Init (Action onComplete)
	{
		if(onComplete!=null){
			onComplete();
		}
	}
	
	public override void Enter(){
		gameMain=MGameMain.GetInstance();
		
		state=0;
		timer=0;
		
		// Left edge of the first boss floor laid by RefreshBonustimeFloor.
		nextFloorX=-248f;
		
		role=gameMain.Player;
		
		role.BanOperateAndCanelSlise();
		role.InitGravity();
		role.BanSkill();
	}
	
	public override void Exit(){
	}
	
	public override void StateUpdate(){
		switch(state){
		case 0:
			Vector3 rPos=role.CacheTransform.localPosition;
			float xDistance=gameFlow.ActivatedDokodemoTranser.CacheTranform.localPosition.x-rPos.x;
			// A negative distance means the role is past the gate: 100 units past gives 0.5, and
			// 200 past gives 1.
			whiteValue=Mathf.Max(0f,xDistance/-200f);
			if(whiteValue>=1){
				whiteValue=1;
				
				state++;
				
				timer=0;
				
				gameFlow.RemoveAllElementOnMoveList();
				gameFlow.ResetLayerHeight();
				
				gameMain.effScreenWhite.Value=whiteValue;
				
				role.CacheTransform.localPosition=new Vector2(-150,gameMain.roleBebinPosition.y);
				
				if(gameMain.currentPet!=null){
					gameMain.currentPet.ResetPetPositionForRoleDoko();
				}
				
				gameMain.ChangeBackgroundByBossMode(null);
				
				gameFlow.DoctorObject.Hide();
			}else{
				gameMain.effScreenWhite.Value=whiteValue;
				
				float distance=gameFlow.PlayerMoveThisFrame();
				gameFlow.PlayerRecoverPosition(distance);
				gameFlow.MoveObject(distance);
				gameFlow.RefreshMovement();
				gameFlow.RefreshMapData(false);
				gameFlow.RefreshLayer();
				gameFlow.CheckRoleHitItem();
			}
			break;
		case 1:
			timer+=Time.deltaTime;
			// state is raised before the animation starts, so this branch runs only once per
			// Enter.
			if(timer>0.15f){
				state++;
				
				RefreshBonustimeFloor();
				
				Dokodemo dd=ObjectFactory.CreateObject(gameMain.resourcesLoader.GetDokodemoStartingPrefab(),gameMain.elementContainer) as Dokodemo;
				dd.CacheTranform.localPosition=gameMain.roleBebinPosition;
				gameMain.gameFlow.AddElementOnMoveList(dd);
				
				dd.PlayAnima(()=>{
					dd.MaskEnabled(true);
					role.CacheTransform.localPosition=new Vector2(gameMain.roleBebinPosition.x-60,gameMain.roleBebinPosition.y);
					role.CanclBanOperate();
					
					if(gameMain.currentPet!=null){
						gameMain.currentPet.ResetPetPositionForRoleDoko();
						gameMain.currentPet.LowPositionEnabled(false);
						
						gameMain.currentPet.CancelBanUseSkill();
					}
					
					gameFlow.EnterBossMode();
				});
			}
			break;
		case 2:
			if(whiteValue>0){
				// White drops 1.5 per second, so from 1 it clears in about 0.67 s.
				whiteValue-=Time.deltaTime*1.5f;
				
				if(whiteValue<=0){
					whiteValue=0;
				}
				
				gameMain.effScreenWhite.Value=whiteValue;
			}
			break;
		}
	}
	
	public void RefreshBonustimeFloor(){
		// Lays floors 124 units apart from nextFloorX until x reaches 1500. Starting at -248 that
		// is 15 floors, the last at 1488. Because nextFloorX is kept, a second call adds nothing
		// until Enter resets it.
		while(true){
			if(nextFloorX<1500){
				Floor floor=(Floor)gameMain.resourcesLoader.GetFloorPrefab(0,0);
				Floor cFloor=ObjectFactory.CreateObject(floor,gameMain.elementLayer) as Floor;
				
				Transform floorTrans=cFloor.transform;
				floorTrans.localScale=Vector3.one;
					
				cFloor.SetBossFloor(FlowState_Boss.RandomOneFloorID());
					
				float x=nextFloorX;
				cFloor.SetPosition(new Vector2(x,0));
					
				nextFloorX+=124;
				
				gameFlow.AddElementOnMoveList(cFloor);
			}else{
				break;
			}
		}
	}
}
