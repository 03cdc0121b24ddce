/*
 * Base class for collectible stage items. ResetObject adds the item to the scene item list, marks
 * it active and may attach a looping effect; Uninstall reverses this, ends any tracing mode and
 * releases attached effects. PickItem plays audio, counts usage, credits table values looked up by
 * itemID, runs the subclass hook, spawns pickup effects and deletes the item. Move chooses by
 * nowAffectedType: plain scrolling, a timed pull toward a magnet, a three-phase rubber-band pull
 * ending at the player, or a sine bob with an optional curved slide to a target x.
 */
using UnityEngine;
using System;

public class ItemBase : StageNodeBase
{
	
	[HideInInspector]
	public bool isStageItem;
	/// <summary>
	/// ResetObject clears this to null. Item_AddBuff applies its buff with this value as the
	/// duration when it is set, and without a duration when it is null.
	/// </summary>
	public float? duration;
	
	public Renderer[] renderers;
	
	public bool useCustomColor;
	public Color itemBaseColor;
	
	public Effect continuingEffect;
	/// <summary>
	/// Instance spawned from continuingEffect in ResetObject; Uninstall ends it and clears this
	/// reference.
	/// </summary>
	Effect continuingEffectObject;
	
	public Effect UsedEffect;
	
	[AudioIDConfig]
	public string usedAudio;
	
	[HideInInspector]
	public string itemID;
	[HideInInspector]
	public int groupKey;
	
	public int energyValue;
	
	/// <summary>
	/// ResetObject sets this true. Uninstall and StartRubberBandTracing set it false, and it
	/// becomes true again when a rubber-band pull reaches the player.
	/// </summary>
	[HideInInspector]
	public bool isActived;
	
	public enum AffectedType
	{
		Node,Magnetic,RubberBand,FlyShake
	}
	[HideInInspector]
	public AffectedType nowAffectedType;
	
	/// <summary>
	/// Values above -1 make CreateEffect raise the item-name fly event and the use-item tip event
	/// with this ID.
	/// </summary>
	public int flyTextID=-1;
	
	public bool noMagnetic;
	
	public bool doraemonPlayAnima;
	
	public void StickItem()
	{
		// Puts the renderer at sorting order 999 so it draws over others. ResetObject sets it back
		// to 0 only when it spawns a continuing effect.
		if(renderer)
			renderer.sortingOrder=999;
	}
	public virtual void PickItem()
	{
		AudioManager.Instance().Play(usedAudio);
		
		// Items without an ID skip the usage counter.
		if(!string.IsNullOrEmpty(itemID)){			
			gameData.saveInfo_ItemUsedTimers[itemID]++;
		}

		AddResource();
		// Score, coin and diamond are always credited. The subclass function in ActivateFunction
		// is skipped while the role is dead-dashing.
		if(!MGameMain.GetInstance().CurrentRoleDeadDashing){
			ActivateFunction();
		}
		
		// Effects are spawned before DeleteSelf so they can still copy this item's position and
		// scale.
		CreateEffect();
		
		DeleteSelf();
	}
	
	public virtual int GetItemScore()
	{
		// Items with no ID score 0; any other item's score comes from the itemData_score table.
		if(string.IsNullOrEmpty(itemID))
			return 0;
		if(!gameData.itemData_score.ContainsKey(itemID))
			Debug.Log(itemID);
		return gameData.itemData_score[itemID];
	}
	
	private void AddResource()
	{
		if(!string.IsNullOrEmpty(itemID)){
			// Each table value is added only when nonzero. For example, an item with score 10,
			// coin 0 and diamond 1 adds 10 score and 1 diamond.
			if(gameData.itemData_score[itemID]!=0){
                gameData.Once_score +=gameData.itemData_score[itemID];
			}
			if(gameData.itemData_coin[itemID]!=0){
                gameData.Once_coin +=gameData.itemData_coin[itemID];
			}
			if(gameData.itemData_diamond[itemID]!=0){
				
				gameData.Once_Diamond+=gameData.itemData_diamond[itemID];
			}
		}
	}
	protected virtual void ActivateFunction()
	{
		
	}
	protected virtual void CreateEffect()
	{
		MGameMain main=MGameMain.GetInstance();
		// The used effect is placed at the item's local position and scaled to match it.
		// Frame-play effects on items with useCustomColor take the item color at full alpha.
		if(gameData.effectOn&&UsedEffect!=null)
		{
			Effect effect=ObjectFactory.CreateObject(UsedEffect,main.effectLayer) as Effect;
			Transform effectTrans=effect.transform;
			effectTrans.localPosition=CacheTranform.localPosition;
			
			effect.SetScaleMultiple(CacheTranform.localScale);
			if(useCustomColor&&effect is Effect_PlayFrame){
				var rr=(effect.renderer as SpriteRenderer);
				rr.color=new Color(itemBaseColor.r,itemBaseColor.g,itemBaseColor.b,1);
			}
			
			effect.StartEffect();
		}
		
		// A table value of 1 or more also spawns the shared pickup effect, with action index equal
		// to the value minus one; for example, 3 selects action 2.
		if(gameData.effectOn&&!string.IsNullOrEmpty(itemID)&&gameData.itemData_effectAction[itemID]>0){
			
			Effect_XSpritePlay effect=(Effect_XSpritePlay)ObjectFactory.CreateObject(main.pickupEffect,main.effectLayer);
			
			effect.CacheTranform.localPosition=CacheTranform.localPosition;
			
			effect.targetAction=gameData.itemData_effectAction[itemID]-1;
		
			effect.StartEffect();
		}
		if(flyTextID>-1)
		{
			GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ItemNameFly(myTransform.localPosition,flyTextID);
			GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_UseItemTips(flyTextID);
		}
	}
	protected void DeleteSelf()
	{
		ObjectFactory.DeteleObject(this);
	}
	
	public override void Uninstall (Action onComplete)
	{
		// Undoes the registration that ResetObject performed.
		MGameMain.GetInstance().gameFlow.RemoveItemAtSceneitemList(this);
		
		// ResetObject does not reset nowAffectedType, so leaving any tracing mode here makes Move
		// start with plain scrolling after the next reset.
		if(nowAffectedType==AffectedType.Magnetic){
			OverTracing();
		}else if(nowAffectedType==AffectedType.RubberBand){
			OverRubberBandTracing();
		}else if(nowAffectedType==AffectedType.FlyShake){
			nowAffectedType=AffectedType.Node;
		}
		
		// Each attached effect is ended and its reference dropped, so a later Uninstall does not
		// end it a second time.
		if(continuingEffectObject){
			continuingEffectObject.OverEffect();
			continuingEffectObject=null;
		}
		
		if(flyWingObject){
			flyWingObject.OverEffect();
			flyWingObject=null;
		}
		
		if(effectCoinTrail!=null)
		{
			effectCoinTrail.OverEffect();
			effectCoinTrail=null;
		}
		isActived=false;
		base.Uninstall (onComplete);
	}
	
	public override void ResetObject ()
	{
		
		base.ResetObject ();
		// Clears per-spawn values so that settings from the previous use do not carry over.
		isStageItem=false;
		MGameMain.GetInstance().gameFlow.AddItemAtSceneitemList(this);
		isActived=true;
		itemID=null;
		duration=null;
		
		// The looping effect is parented to this item at its origin with unit scale, so it follows
		// the item.
		if(gameData.effectOn&&continuingEffect){
			continuingEffectObject=ObjectFactory.CreateObject(continuingEffect,Transform) as Effect;
			Transform effectTransform=continuingEffectObject.transform;
			effectTransform.localPosition=Vector3.zero;
			effectTransform.localScale=Vector3.one;
			
			continuingEffectObject.transform.localScale=Vector3.one;
			if(renderer)
				renderer.sortingOrder=0;
			continuingEffectObject.StartEffect();
		}
	}
	
	public override void Move (float worldMovedDis)
	{
		// Node mode scrolls with the world. The tracing modes set the position themselves and
		// ignore worldMovedDis, except FlyShake once its target slide has finished.
		switch(nowAffectedType){
		case AffectedType.Node: base.Move(worldMovedDis); break;
		case AffectedType.Magnetic:
			MagneticMove();
			break;
		case AffectedType.RubberBand:
			RubberBandMove();
			break;
		case AffectedType.FlyShake:
			if(flyShakeTarget){
				
				
				// percent runs from 0 to 1 over flyShakeTargetTime. x moves from the raw x toward
				// flyShakeTargetX along the shared curve; when percent reaches 1 the flag drops
				// and normal scrolling resumes.
				flyShakeTargetTimer+=Time.deltaTime;
				float percent=Mathf.Clamp01(flyShakeTargetTimer/flyShakeTargetTime);
				
				
				float x=flyShakeRawPos.x+(flyShakeTargetX-flyShakeRawPos.x)*MGameMain.GetInstance().flyItemTargetCurve.Evaluate(percent);
				
				myTransform.localPosition=new Vector2(x,myTransform.localPosition.y);
				if(percent==1){
					flyShakeTarget=false;
				}
			}else{
				base.Move(worldMovedDis);
			}
			
			// The bob runs in every FlyShake frame as y = raw y + A·sin(W·t). For example, A 20
			// and T 2 give W = π, so y peaks 20 above the raw y at t = 0.5.
			flyShakeUsedTimer+=Time.deltaTime;
			float y=flyShakeRawPos.y+flyShakeA*Mathf.Sin((flyShakeW)*flyShakeUsedTimer);
			myTransform.localPosition=new Vector2(myTransform.localPosition.x,y);
			break;
		}
	}
	
	/// <summary>
	/// The rubber-band pull reuses this as its forward-phase length, and it reuses
	/// magnerticUsedTime and magneticRawPos the same way.
	/// </summary>
	float magnerticNeedTime=2;
	Vector2 magneticRawPos;
	
	Vector2 magnerticTargetPos;
	MagnetObject magnerticTargetObject;
	float magnerticUsedTime;
	void MagneticMove()
	{
		// While a magnet object is set, the target point is refreshed every frame, so the lerp
		// follows a moving magnet from the fixed start position.
		if(magnerticTargetObject!=null)
		magnerticTargetPos=magnerticTargetObject.GetMagnetPoint();
		
		magnerticUsedTime+=Time.deltaTime;
		// Once magnerticNeedTime has passed, the item snaps to the target and returns to Node
		// mode. For example, with a time of 2 and 0.5 s elapsed, t = 0.25.
		if(magnerticUsedTime>=magnerticNeedTime)
		{
			myTransform.localPosition=magnerticTargetPos;
			OverTracing();
			return;
		}
		float t=magnerticUsedTime/magnerticNeedTime;
		myTransform.localPosition=Vector2.Lerp(magneticRawPos,magnerticTargetPos ,t);
	}
	public void StartMagneticTracing(MagnetObject target,float time)
	{
		magnerticTargetObject=target;
		magnerticNeedTime=time;
		magnerticUsedTime=0;
		// The start position is captured at the call, so the pull starts from wherever the item is
		// at that moment.
		magneticRawPos=myTransform.localPosition;
		nowAffectedType=AffectedType.Magnetic;
	}
	void OverTracing()
	{
		nowAffectedType=AffectedType.Node;
		magnerticTargetObject=null;
	}
	
	Vector2 rubberBandTargetPos;
	float rubberBandStopTime;
	float rubberBandBackTime;
	/// <summary>
	/// State 0 waits one frame, 1 moves out to the target, 2 holds in place, and 3 returns toward
	/// the player's center.
	/// </summary>
	int rubberBandState;
	
	Effect_CoinTrail effectCoinTrail;
	void RubberBandMove()
	{
		MGameMain main=MGameMain.GetInstance();
		
		switch(rubberBandState){
		case 0:
			rubberBandState=1;
			break;
		case 1:
			// Time is clamped to the phase length so the equality check below matches exactly and
			// each phase ends on its final curve value.
			magnerticUsedTime=Mathf.Min(magnerticUsedTime+Time.deltaTime,magnerticNeedTime);
			float t=magnerticUsedTime/magnerticNeedTime;
			myTransform.localPosition=magneticRawPos+(rubberBandTargetPos-magneticRawPos)*main.itemRubberBandCurve.Evaluate(t);
			if(magnerticUsedTime==magnerticNeedTime){
				rubberBandState++;
				magnerticUsedTime=0;
			}
			break;
		case 2:
			magnerticUsedTime=Mathf.Min(magnerticUsedTime+Time.deltaTime,rubberBandStopTime);
			// When the hold ends, the coin trail is switched to its return type.
			if(magnerticUsedTime==rubberBandStopTime){
				rubberBandState++;
				magnerticUsedTime=0;
				if(effectCoinTrail!=null)
				{
					effectCoinTrail.ChangBackTeype();
				}
			}
			break;
		case 3:
			magnerticUsedTime=Mathf.Min(magnerticUsedTime+Time.deltaTime,rubberBandBackTime);
			t=magnerticUsedTime/rubberBandBackTime;
			// The return target is read every frame, so the item homes on the player's current
			// center.
			myTransform.localPosition=rubberBandTargetPos+((Vector2)main.Player.GetCenterForLocal()-rubberBandTargetPos)*main.itemRubberBandBackCurve.Evaluate(t);
			
			
			if(magnerticUsedTime==rubberBandBackTime){
				OverRubberBandTracing();
				// The item is reactivated only on reaching the player, because
				// StartRubberBandTracing deactivated it for the whole pull.
				isActived=true;
				if(effectCoinTrail!=null)
				{
					effectCoinTrail.OverEffect();
					effectCoinTrail=null;
				}
			}
			break;
		}
	}
	
	public void StartRubberBandTracing(Vector2 targetPoint,float forwardTime,float stopTime,float backTime)
	{
		rubberBandTargetPos=targetPoint;
		magnerticNeedTime=forwardTime;
		magnerticUsedTime=0;
		magneticRawPos=myTransform.localPosition;
		nowAffectedType=AffectedType.RubberBand;
		
		rubberBandStopTime=stopTime;
		rubberBandBackTime=backTime;
		
		rubberBandState=0;
		
		// The item stays inactive during the pull; state 3 reactivates it on arrival.
		isActived=false;
		if(gameData.effectOn)
		{
			MGameMain main=MGameMain.GetInstance();
			effectCoinTrail=ObjectFactory.CreateObject(main.coinTrailEffect,main.effectLayer)as Effect_CoinTrail;
			// The trail is parented to the item so it follows it, and it is tinted with
			// itemBaseColor.
			effectCoinTrail.CacheTranform.parent=CacheTranform;
			effectCoinTrail.CacheTranform.localPosition=Vector3.zero;
			effectCoinTrail.SetColor(itemBaseColor);
			effectCoinTrail.StartEffect();
		}
	}
	void OverRubberBandTracing()
	{
		nowAffectedType=AffectedType.Node;
	}
	
	
	Vector2 flyShakeRawPos;
	float flyShakeA;
	float flyShakeW;
	float flyShakeUsedTimer;
	
	float flyShakeTargetX;
	bool flyShakeTarget;
	float flyShakeTargetTime;
	float flyShakeTargetTimer;
	public void StartFlyShake(float A,float T)
	{
		// With no target, the slide is skipped and the item scrolls normally while it bobs.
		StartFlyShake(A,T,false,0,0);
	}
	public void StartFlyShake(float A,float T,bool haveTarget,float targetX,float targetTime)
	{
		flyShakeRawPos=myTransform.localPosition;
		flyShakeA=A;
		// W = 2π/T gives one full bob every T seconds. The timer starts at 0 or at T/2 at random,
		// so items begin their bob in one of two opposite phases.
		flyShakeW=Mathf.PI*2/T;
		flyShakeUsedTimer=UnityEngine.Random.value<0.5f?0:T*0.5f;
		
		flyShakeTarget=haveTarget;
		flyShakeTargetX=targetX;
		flyShakeTargetTime=targetTime;
		
		nowAffectedType=AffectedType.FlyShake;
		flyShakeTargetTimer=0;
		
		MGameMain main=MGameMain.GetInstance();
		// Items narrower than 90 get the small wing effect and all others get the big one. The
		// wing is parented to the item at its origin.
		Effect prefab=(spriteWidth<90?main.smallFlyWingEffect:main.bigFlyWingEffect);
		flyWingObject=ObjectFactory.CreateObject(prefab,CacheTranform)as Effect;
		flyWingObject.CacheTranform.localPosition=Vector3.zero;
		flyWingObject.CacheTranform.localScale=Vector3.one;
		flyWingObject.StartEffect();
	}
	
	
	
	public virtual void SetOrder(int order)
	{
		for(int i=0;i<renderers.Length;i++)
		{
			renderers[i].sortingOrder=order;
		}
	}
	
	public virtual Rect GetRectOnWorld()
	{
		// The rect is centered on the local position, with the sprite size scaled by lossyScale.
		// For example, width 100 at scale 0.5 and x 200 spans 175 to 225.
		Vector2 pos=myTransform.localPosition;
		Vector2 scale=myTransform.lossyScale;
		float width=spriteWidth*scale.x;
		float height=spriteHeight*scale.y;
		
		return new Rect(pos.x-width*0.5f,pos.y-height*0.5f,width,height);
	}
	/// <summary>
	/// Wing effect created by StartFlyShake; Uninstall ends it.
	/// </summary>
	Effect flyWingObject;
	
	public Vector2 GetPosition()
	{
		return myTransform.localPosition;
	}
}
