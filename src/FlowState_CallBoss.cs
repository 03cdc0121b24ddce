/*
 * Runs the boss call-in stretch. On entry it finds the rightmost on-screen floor, marks where boss
 * floors begin, and asks the doctor to call the boss; boss mode is entered from that call's
 * callback. Each frame it scrolls the world by the rounded player movement and adds that distance
 * to the run totals. It lays boss floors ahead of the screen, and fades the background to black
 * and back as the player nears the boss floors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FlowState_CallBoss:FlowState
{
	MGameMain gameMain;
	GameData gameData;

	/// <summary>
	/// Distance scrolled since Enter; both floor spawning and the background fade compare it with
	/// the fields below.
	/// </summary>
	private float rundedDistance;
	private float nextFloorDistance;
	private float bossFloorLeftLine;
	private int floorTheme;
	private int changedBackgroundState;
	private bool firstFloor;
	
	public FlowState_CallBoss(MGameFlow flow,GameFlowState state):base(flow,state)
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
		gameData=GameData.GetInstance();
		
		changedBackgroundState=0;
		
		firstFloor=true;
		
		List<Floor> floorList=gameFlow.GetOnSceneFloorList();
		
		int endFloor=-1;
		float xEnd=0;
		
		// Picks the rightmost floor on screen; if none exists, the distance fields
		// keep their values from before.
		for(int i=floorList.Count-1;i>=0;i--){
			if(floorList[i].FloorType == ThemeElement.Floor){
				if(floorList[i].GetPosition().x>xEnd){
					xEnd=floorList[i].GetPosition().x;
					endFloor=i;	
				}
			}
		}
		
		if(endFloor!=-1){
			rundedDistance=0;
			// Boss floors start right after the last normal floor, so this x is both the first
			// spawn slot and the fade's reference line.
			bossFloorLeftLine=nextFloorDistance=xEnd+floorList[endFloor].width;
			floorTheme=floorList[endFloor].themeID;		
		}
		
		gameFlow.DoctorCallBoss(()=>{
			gameFlow.EnterBossModeAndChangeNextStage();
		});
	}
	
	public override void Exit(){
	}
	
	public override void StateUpdate(){
		// Rounded to whole units: speed 600 times 0.0167 s gives 10.02, which becomes 10, so all
		// totals grow by integers.
		float distance=Mathf.Round(gameMain.Player.GetNowSpeed()*Time.deltaTime);
		
		gameFlow.CheckRoleLaggardOutScale();
		
		gameFlow.PlayerRecoverPosition(distance);
		
		gameFlow.MoveObject(distance);
		
		gameFlow.RefreshMovement();
		gameFlow.RefreshLayer();
		gameFlow.RefreshLayerHeight();
		
		rundedDistance+=distance;
		
		gameData.RunedDistanceAll+=distance;
		
		gameFlow.distanceTheFrameForNotBossMode=distance;
		
		// At most one floor is added per frame, once the next slot is within 1500 units ahead; its
		// screen x is that slot minus the distance run.
		if(rundedDistance+1500>=nextFloorDistance){
			Floor floor=(Floor)gameMain.resourcesLoader.GetFloorPrefab(0,0);
			Floor cFloor=ObjectFactory.CreateObject(floor,gameMain.bonustimeElementLayer) as Floor;
			
			if(firstFloor){
				// The first boss floor always uses ID 2, and later ones are random.
				cFloor.SetBossFloor(2);
				firstFloor=false;
			}else{
				cFloor.SetBossFloor(FlowState_Boss.RandomOneFloorID());
			}
			
			Transform floorTrans=cFloor.transform;
			floorTrans.localScale=Vector3.one;
			
			floorTrans.localPosition=new Vector3(nextFloorDistance-rundedDistance,0);
			
			gameFlow.AddElementOnMoveList(cFloor);
			
			nextFloorDistance+=cFloor.width;
		}
		
		gameFlow.CheckRoleHitItem();
		
		// 0 darkens, 1 waits for the background swap callback, 2 lightens, and 3 has no case, so
		// nothing more happens after that.
		switch(changedBackgroundState){
		case 0:
			// Darkening starts 1200 units before the boss line: 600 units away gives bv 0.5, and
			// reaching the line gives 1, which starts the swap.
			if((bossFloorLeftLine-rundedDistance)<=1200){
				float bv=1-((bossFloorLeftLine-rundedDistance)/1200);
				
				if(bv>=1){
					bv=1;	
					
					changedBackgroundState=1;
					
					gameMain.effBackgroundBlack.Value=bv;
					
					gameMain.ChangeBackgroundByBossMode(()=>{
						changedBackgroundState=2;
					});
				}else{
					gameMain.effBackgroundBlack.Value=bv;
				}
			}
			break;
		case 1:
			break;
		case 2:
			// Lightens by deltaTime/1.5, so a full fade from 1 takes 1.5 seconds.
			float cv=gameMain.effBackgroundBlack.Value-(Time.deltaTime/1.5f);
			
			if(cv<=0){
				cv=0;	
				gameMain.effBackgroundBlack.Value=cv;
				
				changedBackgroundState=3;
			}else{
				gameMain.effBackgroundBlack.Value=cv;
			}
			break;
		}
	}
}
