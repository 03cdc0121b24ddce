/*
 * Runs the bonus-time stage as a three-phase state machine that StateUpdate drives once per frame.
 * Ready whitens the screen as the player passes the portal, swaps in the bonus background and
 * plays an entry animation. Bonus scrolls the world, spawns floors, obstacles and items from the
 * bonus stage data, and counts the timer down. Exiting spawns a portal and waits for the player to
 * touch it, then whitens again, restores the normal scene and asks the flow to leave. Enter
 * subscribes to the bonus-time extension event and Exit unsubscribes, so the two calls must stay
 * paired. stateStep is shared by the Ready and Exiting phases and is reset to 0 whenever the phase
 * changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlowState_Bonus : FlowState
{
	/// <summary>
	/// Stage layout read when the screen reaches full white in Ready step 0; every spawn method
	/// indexes its arrays, so none of them may run before that read.
	/// </summary>
	OnceStageData bonusData;
	/// <summary>
	/// Next entry of bonusData's item arrays to spawn; it wraps back to 0, so the item pattern
	/// repeats.
	/// </summary>
	int itemIndex;
	/// <summary>
	/// Next entry of bonusData's obstacle arrays to spawn; it never wraps, so each obstacle is
	/// placed at most once per bonus time.
	/// </summary>
	int obstacleIndex;
	/// <summary>
	/// Distance flown since Enter; floor and stage positions are measured against it.
	/// </summary>
	float bonustimeFlyedDistance;

	//bonustime状态
	BonusState nowState;
	/// <summary>
	/// Phases run in the order Ready, Bonus, Exiting, and StateUpdate picks the per-frame method
	/// from this value.
	/// </summary>
	enum BonusState
	{
		Ready,
		Bonus,
		Exiting
	}

	GameCharacter role;

	MGameMain gameMain;
	GameData gameData;
	//白色状态
	float whiteValue;

	//阶段
	int stateStep;

	//计时器
	float timer;

	//fever倒计时
	float bonustimeTimeNow;

	//下一个地板的位置
	float nextFloorX;

	//上上个阶段数据的位置
	float lastStageData;

	//背景图层
	StageBackgroundLayer bgLayer;

	public FlowState_Bonus(MGameFlow flow, GameFlowState state) : base(flow, state)
	{

	}

	/// <summary>
	/// Needs no preparation, so it reports completion at once; a null callback is allowed.
	/// </summary>
	public override void Init(System.Action onComplete)
	{
		if(onComplete != null)
		{
			onComplete();
		}
	}

	public override void Enter()
	{
		// Everything below is reset on every entry so nothing carries over from an earlier bonus
		// time; nextFloorX starts at -248 so the first floors cover two 124-unit tiles behind the
		// origin.
		nowState = BonusState.Ready;

		gameMain = MGameMain.GetInstance();
		gameData = GameData.GetInstance();
		
		bonustimeFlyedDistance = 0;
		whiteValue = 0;
		stateStep = 0;
		timer = 0;
		nextFloorX = -248;
		lastStageData = 0;
		// The countdown starts full; the progress bar shows it as a fraction of carnivalTime.
		bonustimeTimeNow = GameData.GetInstance().carnivalTime;
		
		role = gameMain.Player;

		//注册fever倒计时事件，让fever时间延长
		GameEventCanter.GetInstance().Event_MGame_BonusTimeUp += BonusTimeUp;

		//无法操作
		role.BanOperateAndCanelSlise();

		//重置重力值
		role.InitGravity();

		//无法释放技能
		role.BanSkill();

		//宠物无法释放技能
		if(gameMain.currentPet != null)
		{
            gameMain.currentPet.BanUseSkill();
		}

		GameEventCanter.GetInstance().TriggerEvent_MGame_EnterBonustime();
	}

	public override void Exit()
	{
		//注销fever倒计时事件
		GameEventCanter.GetInstance().Event_MGame_BonusTimeUp -= BonusTimeUp;

		//改变背景音乐
		gameMain.ChangeBgMusic(MGameMain.GameMusicType.normal);

		//清空数据
		gameData.ClearBonustimeVaule();

		//角色可以释放技能
		role.CanclBanSkill();

		//初始化能量值
		gameData.BonusEnergyValue = 0;

		//设置为非狂欢状态
		gameMain.nowCarnivaling = false;

		//非狂欢状态
		GameEventCanter.GetInstance().TriggerEvent_MGame_ExitBonustime();

		// Clears the exit request set by the exit animation's callback, so the flag does not stay
		// set after leaving.
		change = StateChange.None;
	}

	public override void StateUpdate()
	{
		switch (nowState)
		{
		case BonusState.Ready:
			SateReadUpdate();
			break;
		case BonusState.Bonus:
			SateBonusUpdate();
			break;
		case BonusState.Exiting:
			SateFinishUpdate();
			break;
		}
	}

	/// <summary>
	/// 进入狂欢时间，包括动画和出现倒数计时
	/// </summary>
	void SateReadUpdate()
	{
		switch (stateStep)
		{
		case 0:
			//角色离传送门越近越白
			Vector3 rolePos = role.CacheTransform.localPosition;
			Vector3 dokoPos = gameFlow.ActivatedDokodemoTranser.CacheTranform.localPosition;
			// Whiteness grows by 1 for every 200 units the player is right of the portal. For
			// example, a portal at 100 and a player at 200 give -100 / -200 = 0.5. A player still
			// left of the portal gives a negative ratio, which Max turns into 0.
			float roleDokoX = dokoPos.x - rolePos.x;
			whiteValue = Mathf.Max(0.0f, roleDokoX / -200f);

			// At full white the old scene is hidden, so everything swapped below happens behind
			// the flash.
			if (whiteValue >= 1)
			{
				whiteValue = 1;
				stateStep = 1;
				//白闪保持
				timer = 0;

				//移除所有物件
				gameFlow.RemoveAllElementOnMoveList();

				//重置背景层高度
				gameFlow.ResetLayerHeight();

				//隐藏医生（这个医生不是死神）
				gameFlow.DoctorObject.Hide();

				//读取狂欢阶段数据
				bonusData = gameMain.ReadBounsStageData();

				//重置索引
				itemIndex = 0;
				obstacleIndex = 0;

				gameMain.ChangeBgMusic(MGameMain.GameMusicType.Bonus);

				//先隐藏当前背景
				gameMain.HideCurrectBackground(true);

				//获得狂欢背景
				bgLayer = gameMain.GetBonusBackgroud();
				//最后显示全白，并且初始化狂欢背景
				gameMain.effScreenWhite.Value = whiteValue;
				bgLayer.ShowAndInit();

				//设置角色位置
				role.CacheTransform.localPosition = new Vector2(-150, gameMain.roleBebinPosition.y);

				//重置宠物魔法阵位置
				if(gameMain.currentPet != null)
				{
					gameMain.currentPet.ResetPetPositionForRoleDoko();
				}

				//隐藏距离进度
				GameEventCanter.GetInstance().TriggerEvent_MGame_ChangeDistanceProgressVisle(false);

				//隐藏技能栏
				GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_HideBonusSlide(false);

				//进度归一
				GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_BonustimeProgressBarChang(1);
			}
			else
			{
				//白光越来越少
				gameMain.effScreenWhite.Value = whiteValue;

				// Until full white the normal run keeps going: this frame's move is applied to the
				// player, objects, map and layers, and item pickups are checked.
				float x = gameFlow.PlayerMoveThisFrame();
				gameFlow.PlayerRecoverPosition(x);
				gameFlow.MoveObject(x);
				gameFlow.RefreshMovement();
				gameFlow.RefreshMapData(false);
				gameFlow.RefreshLayer();
				gameFlow.CheckRoleHitItem();
			}

			break;
		// Holds full white for a little over 0.15 seconds before building the bonus level.
		case 1:
			//白闪保持一定时间，用来掩盖更换背景的效果
			timer += Time.deltaTime;
			if(timer > 0.15f)
			{
				// Moving to step 2 before the animation starts lets the white fade run while it
				// plays; the animation's callback then jumps to step 3.
				stateStep++;

				//开启逐渐左边地板
				RefreshOpenLeftFloor();

				//刷新地板
				RefreshBonustimeMapData();

				//出游戏动画
				Dokodemo doko = ObjectFactory.CreateObject(gameMain.resourcesLoader.GetDokodemoStartingPrefab(), gameMain.elementContainer) as Dokodemo;
				// The animation sits at the player's normal start position; the callback places
				// the player 60 units behind it, and step 3 closes that gap.
				doko.CacheTranform.localPosition = gameMain.roleBebinPosition;

				//加入预制列表
				gameMain.gameFlow.AddElementOnMoveList(doko);

				doko.PlayAnima(
					()=>
					{
						//让遮罩生效
						doko.MaskEnabled(true);

						//拿到原本的角色X位置
						role.CacheTransform.localPosition = new Vector2(gameMain.roleBebinPosition.x- 60, gameMain.roleBebinPosition.y);

						if(gameMain.currentPet != null)
						{
							//出场动画，后退一格
							gameMain.currentPet.ResetPetPositionForRoleDoko();
							
							//宠物无效低点
							gameMain.currentPet.LowPositionEnabled(false);

							gameMain.currentPet.CancelBanUseSkill();
						}

						// Jumps straight to the walk-in, whether or not the step 2 fade has
						// reached 0.
						stateStep = 3;
					}
				);
			}
			break;
		case 2:
			//继续白色渐隐
			if(whiteValue > 0)
			{
				// Fades at 1.5 per second, about two-thirds of a second from full white.
				whiteValue -= Time.deltaTime * 1.5f;

				if(whiteValue <= 0)
				{
					whiteValue = 0;
				}

				gameMain.effScreenWhite.Value = whiteValue;
			}
			break;
		case 3:
			// Moves only the player, by speed × frame time, without scrolling the world, so the
			// player walks forward to the start X.
			float bigDisstance = gameMain.GetNowSpeed() * Time.deltaTime;
			gameMain.Player.CacheTransform.localPosition += Vector3.right * bigDisstance;

			//重力计算
			gameMain.Player.GravityUpdate(bigDisstance);
			Vector3 pos = gameMain.Player.CacheTransform.localPosition;
			// Snapping to the exact start position removes any overshoot from the last step before
			// control returns.
			if(pos.x >= gameMain.roleBebinPosition.x)
			{
				//设置为目标位置
				gameMain.Player.CacheTransform.localPosition = gameMain.roleBebinPosition;
				
				nowState = BonusState.Bonus;
				role.CanclBanOperate();
			}
			break;
		}
	}
	//狂欢时间中的中部分
	void SateBonusUpdate()
	{
		//刷新已飞行距离
		float speed = gameMain.Player.GetNowSpeed() * Time.deltaTime;
		// The same frame distance feeds both the bonus counter and the run's total distance.
		bonustimeFlyedDistance += speed;

		gameData.RunedDistanceAll += speed;

        //刷新背景
        gameFlow.PlayerRecoverPosition(speed);
        gameFlow.MoveObject(speed);
        gameFlow.RefreshMovement();
        bgLayer.BGUpdateForCustomSpeed(gameMain.Player.GetNowSpeed());
		//刷新道具
		RefreshBonustimeMapData();

		//地图碰撞
		gameFlow.CheckRoleHitObstacle();

		gameFlow.CheckRoleHitItem();
		
		//fever时间减少
		bonustimeTimeNow = Mathf.Clamp(bonustimeTimeNow - Time.deltaTime, 0, gameData.carnivalTime);

		// BonusExit switches the phase, but the rest of this frame still runs and the bar is sent
		// 0.
		if(bonustimeTimeNow <= 0)
		{
			//重置阶段循环
			BonusExit();
		}
		
		GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_BonustimeProgressBarChang(bonustimeTimeNow / gameData.carnivalTime);
	}

	/// <summary>
	/// 离开狂欢时间，包括动画和数据重置
	/// </summary>
	void SateFinishUpdate()
	{
		switch(stateStep)
		{
		// Flying continues, but only floors are spawned, so no new obstacles or items appear.
		// Touching the portal calls DokodemoHitHandle, which moves to step 1.
		case 0:
			float speed = gameMain.Player.GetNowSpeed() * Time.deltaTime;
			bonustimeFlyedDistance += speed;
			gameData.RunedDistanceAll += speed;
			gameFlow.PlayerRecoverPosition(speed);
			gameFlow.MoveObject(speed);
			gameFlow.RefreshMovement();
			bgLayer.BGUpdateForCustomSpeed(gameMain.Player.GetNowSpeed());
			
			RefreshBonustimeFloor();

			gameFlow.CheckRoleHitItem();
            gameFlow.CheckRoleHitDokodemoTransfer();
			break;
		// Whitens at 2 per second, reaching full after half a second, while the world keeps
		// scrolling.
		case 1:
			float speed1 = gameMain.Player.GetNowSpeed() * Time.deltaTime;
			bonustimeFlyedDistance += speed1;
			gameData.RunedDistanceAll += speed1;
			gameFlow.PlayerRecoverPosition(speed1);
			gameFlow.MoveObject(speed1);
			gameFlow.RefreshMovement();
			bgLayer.BGUpdateForCustomSpeed(gameMain.Player.GetNowSpeed());
			
			//切换为白色背景
			whiteValue += Time.deltaTime * 2;
			if(whiteValue >= 1)
			{
				// At full white the bonus scene is torn down and the normal scene is restored
				// behind the flash.
				whiteValue = 1;
				
				//角色瞬移回来
				role.CacheTransform.localPosition = new Vector2(-130, gameMain.roleBebinPosition.y);

				//重置宠物位置
				if(gameMain.currentPet != null)
				{
					gameMain.currentPet.ResetPetPositionForRoleDoko();
				}

				//销毁背景
				bgLayer.Hide();
				bgLayer = null;
				
				//显示背景
				gameMain.HideCurrectBackground(false);

                //移除所有物件
                gameFlow.RemoveAllElementOnMoveList();

                //排列所有物件
                gameFlow.FormatElement();

				//显示技能栏
				GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_HideBonusSlide(true);

				//显示距离进度
				GameEventCanter.GetInstance().TriggerEvent_MGame_ChangeDistanceProgressVisle(true);

                //进入下一步
                stateStep++;

				//出场动画
				Dokodemo doko = ObjectFactory.CreateObject(gameMain.resourcesLoader.GetDokodemoStartingPrefab(), gameMain.elementContainer) as Dokodemo;
				doko.CacheTranform.localPosition = gameMain.roleBebinPosition;

				//加入预制列表
				gameMain.gameFlow.AddElementOnMoveList(doko);

				doko.PlayAnima(
					()=>
					{
						//让遮罩生效
						doko.MaskEnabled(true);

						//拿到原本的角色X位置
						role.CacheTransform.localPosition = new Vector2(gameMain.roleBebinPosition.x - 60, gameMain.roleBebinPosition.y);

						if(gameMain.currentPet != null)
						{
							//出场动画，后退一格
							gameMain.currentPet.ResetPetPositionForRoleDoko();

							//宠物无效低点
							gameMain.currentPet.LowPositionEnabled(false);

							gameMain.currentPet.CancelBanUseSkill();
						}

						// Whiteness is zeroed and change is set to Exit, the request that ends
						// this state.
						whiteValue = 0;

						//切换状态
						change = StateChange.Exit;
						//可操控
						role.CanclBanOperate();
					}
				);
			}

			gameMain.effScreenWhite.Value = whiteValue;
			break;
		case 2:
			if(whiteValue > 0)
			{
				// Fades at 3 per second, about a third of a second from full white.
				whiteValue -= Time.deltaTime * 3;
				gameMain.effScreenWhite.Value = whiteValue;
			}
			break;
		}
	}
	//刷新狂欢时间地板
	public void RefreshBonustimeFloor()
	{
		// Keeps floors laid up to 1500 units ahead of the flown distance, one every 124 units.
		// With distance 0 and nextFloorX at -248, it places 15 floors at -248, -124, …, 1488 and
		// stops at 1612.
		while(nextFloorX < bonustimeFlyedDistance + 1500f)
		{
			//刷新地板
			Floor floorPrefab = gameMain.resourcesLoader.GetFloorPrefab(0,0);
			Floor floor = ObjectFactory.CreateObject(floorPrefab , gameMain.elementLayer) as Floor;
			Transform tr = floor.transform;
			tr.localScale = Vector3.one;
			floor.SetBonusFloor();
			
			// Converts bonus distance to current scene X by subtracting how far the player has
			// flown.
			float nowX = nextFloorX - bonustimeFlyedDistance;
			floor.SetPosition(new Vector2(nowX,0));
			
			//刷新地板坐标
			nextFloorX += 124;

			gameFlow.AddElementOnMoveList(floor);
		}
	}

	/// <summary>
	/// 刷新狂欢时间的地图
	/// </summary>
	public void RefreshBonustimeMapData()
	{
		// Floors are laid first, then obstacles, then items. Each loop takes entries in array
		// order and stops at the first one still beyond the horizon, so a nearer entry listed
		// after a farther one waits for it.
		RefreshBonustimeFloor();

		//刷新障碍物
		while(obstacleIndex < bonusData.obstacleIDs.Length)
		{
			// Stage X is measured from lastStageData, so the horizon in stage units is distance -
			// lastStageData + 1500.
			if(bonusData.obstaclePositions[obstacleIndex].x  < bonustimeFlyedDistance - lastStageData + 1500f)
			{
				int id = bonusData.obstacleIDs[obstacleIndex];
				ObstacleBase obstacle = ObjectFactory.CreateObject(gameMain.resourcesLoader.GetObstaclePrefab(id), gameMain.elementLayer) as ObstacleBase;
				// IDs missing from the map leave the obstacle with an empty ID.
				if(GameIdManager.obstacleOrderToID.ContainsKey(id))
				{
					obstacle.obstacleID = GameIdManager.obstacleOrderToID[id];
				}
				else
				{
					obstacle.obstacleID = string.Empty;
				}

				Transform tr = obstacle.transform;
				tr.localScale = Vector3.one;

				obstacle.SetState("default");

				// With lastStageData at 0 and 300 flown, an entry at stage X 1700 passes the test
				// 1700 < 1800 and is placed at 1400.
				float nowX = bonusData.obstaclePositions[obstacleIndex].x - (bonustimeFlyedDistance - lastStageData);
				obstacle.SetPosition(new Vector2(nowX,bonusData.obstaclePositions[obstacleIndex].y));

				obstacleIndex++;

				gameFlow.AddElementOnMoveList(obstacle);
			}
			else
			{
				break;
			}
		}
		
		//刷新道具
		while(itemIndex < bonusData.itemIDs.Length)
		{
			if(bonusData.itemPositions[itemIndex].x  < bonustimeFlyedDistance - lastStageData + 1500f)
			{
				int id = bonusData.itemIDs[itemIndex];
				ItemBase item = GameIdManager.CtreateItemFromRuntime(gameMain, id);
				item.movementType = (StageNodeMovementType)bonusData.itemMovementTypes[itemIndex];
				// The parameters are copied into a new list for each item.
				item.movementParams = new List<float>(bonusData.itemMovementParams[itemIndex]);

				// Only items with a movement pattern join the movement list; every item joins the
				// move list.
				if(item.movementType != StageNodeMovementType.None)
				{
					gameFlow.AddElementOnMovementStageList(item);
				}

				gameFlow.AddElementOnMoveList(item);

				Transform tr = item.transform;
				tr.localScale = Vector3.one;

				float nowX = bonusData.itemPositions[itemIndex].x - (bonustimeFlyedDistance - lastStageData);
				item.SetPosition(new Vector2(nowX,bonusData.itemPositions[itemIndex].y));

				itemIndex++;

				//阀值重置为0
				if(itemIndex >= bonusData.itemIDs.Length)
				{
					itemIndex = 0;
					//更新预置的阀值
					lastStageData = bonustimeFlyedDistance + 1500f;
				}
			}
			else
			{
				break;
			}
		}

	}

	/// <summary>
	/// Lays two floors behind the origin, at -124 and -248, using the first stage floor's ID and
	/// height; it needs bonusData to be loaded first.
	/// </summary>
	void RefreshOpenLeftFloor()
	{
		for(int i = 0; i < 2; i++)
		{
			//刷新地板
			Floor floorPrefab = gameMain.resourcesLoader.GetFloorPrefab(0,0);
			Floor floor = ObjectFactory.CreateObject(floorPrefab , gameMain.elementLayer) as Floor;
			Transform tr = floor.transform;
			tr.localScale = Vector3.one;

			floor.SetFloor(bonusData.floorIDs[0],2);
			
			float nowX = -124 * (i + 1);
			floor.SetPosition(new Vector2(nowX,bonusData.floorPositions[0].y));
			
			gameFlow.AddElementOnMoveList(floor);
		}
	}

	///狂欢时间流程部分**************************

	//fever时间增长
	void BonusTimeUp(float addedTime)
	{
		// Extends the countdown; the Bonus update clamps the sum back to at most carnivalTime.
		bonustimeTimeNow += addedTime;
	}
	
	//发出fever时间结束信号
	void BonusExit()
	{
		// Resetting stateStep to 0 makes the Exiting phase start at its first step.
		nowState = BonusState.Exiting;

		bonustimeTimeNow = 0;
		
		stateStep = 0;
		
		whiteValue = 0;


		//移除所有fever时间后的道具
		List<ItemBase> itemList = gameFlow.GetOnSceneItemList();
		// Deletes items beyond X 1186. Walking from the end means any removal from this list would
		// not shift the entries still to be visited.
		for(int i = itemList.Count - 1; i >= 0; i--)
		{
            Vector2 itemPos = itemList[i].GetPosition();
            if (itemPos.x > 1186f)
				ObjectFactory.DeteleObject(itemList[i]);
		}

        //开启磁铁
        gameMain.Player.Magnet.AddMagnet(this.GetHashCode(), 500);

		//无法操作
		gameMain.Player.BanOperateAndCanelSlise();

		//创建传送门
		DokodemoTransfer doko = ObjectFactory.CreateObject(gameMain.resourcesLoader.GetDokodemoTransferPrefab() , gameMain.elementContainer) as DokodemoTransfer;
		// The portal is placed 1500 units ahead at the player's start height and scrolls in with
		// the world; touching it runs DokodemoHitHandle.
		doko.CacheTranform.localPosition = new Vector2(1500f, gameMain.roleBebinPosition.y);
		doko.SetHitHandle(DokodemoHitHandle);
		gameFlow.AddElementOnMoveList(doko);
	}

    void DokodemoHitHandle(DokodemoTransfer doko)
	{
        AudioManager.Instance().Play(AudioIDManager.Single.enterDokodemoDoorAudio);

		// Starts the whitening step. The magnet is removed with the same hash key BonusExit used
		// to add it.
		stateStep = 1;

		//关闭磁铁
		gameMain.Player.Magnet.RemoveMagnet(this.GetHashCode());
	
		//宠物
		if(gameMain.currentPet != null)
		{
			gameMain.currentPet.LowPositionEnabled(true);
            gameMain.currentPet.BanUseSkill();
		}
	}
}
