/*
 * Runs a boss fight. An XLSystem state machine parsed from state_src polls conditions through
 * Procss and reports state changes through ChangeState. Each frame, Update pumps the action
 * emitter, the bullet emitter and the state machine, in that order. Entering the fought state
 * fires the stage's action timeline from SkyBossData. Each phase of that timeline arrives in
 * onBron, which either launches an attack through the nested ButtleFire or tweens the boss along a
 * move. HP changes are reported to flowsky, and EndPhase tears everything down. SkyBossData must
 * have loaded before onBron indexes its tables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class SkyBoss : ObstacleBase, XIEmitterEventTrigger,XILProcss {
	/// <summary>
	/// Condition kinds, matched against XLCondition.content in Procss.
	/// </summary>
	public const short ACTION_TIME = 0;
	public const short BOSS_HP = 1;
	public const short COPTER_ENERGY = 2;
	public const short PLAYER_HP = 3;

	[HideInInspector]
	public FlowSkyState flowsky;
	public TextAsset state_src;
	public XSprite body;
	public ParticleSystem fall_ef;
	public float change_background_time;
	protected SkyEnemyHPBar hpbar;
	protected Transform hpBarTf;
	
	private SkyEnemyButtleCreator _b_creator;
	private SkyItemCreator _item_creator;
	private ButtleFire _buttle_fire;
	private XEmitter _action_trigger;
	private int _hp;
	private int _max_hp;
	private int _curr_action_index;
	private bool _escape_ing;
	/// <summary>
	/// Fixed home point, (900,220), that the wave position tweens back to in HOLD_HP.
	/// </summary>
	private Vector3 _org_pos;
	/// <summary>
	/// Time.time when the current state began; ACTION_TIME conditions measure the time elapsed
	/// since then.
	/// </summary>
	private float _action_anim_begin_time;
	private float _action_anim_time;
	private WaveAnima _wave_froce;
	private XLSystem _aisys;

    public SkyBoss()
        : base()
    { 
	}
	
	/// <summary>
	/// Does nothing while time is frozen or the flow is paused; the hp bar, when present, follows
	/// the boss.
	/// </summary>
	private void Update(){
		if(Time.timeScale == 0 || flowsky.pasue){return;}
		_action_trigger.Update();
		_buttle_fire.Update();
		_aisys.Run();
		
		if(hpBarTf!=null){
			hpBarTf.position = myTransform.position;
		}
	}
	
	/// <summary>
	/// Must run before the first Update, which uses the emitters and the state machine built here.
	/// Machine 0 is started, but the action emitter only fires once a FOUGHT state arrives.
	/// resetMove is hooked to the end of each animation so that attack poses return to idle.
	/// </summary>
	public void init(int hp,SkyEnemyButtleCreator bCreator,SkyItemCreator iCreator){
		change_background_time = 0;
		_hp = _max_hp = hp;
		_curr_action_index = 0;
		_escape_ing = false;
		_org_pos = new Vector3(900,220);
		
		_b_creator = bCreator;
		_item_creator = iCreator;
		_buttle_fire = new ButtleFire();
		_buttle_fire.bCreator = _b_creator;
		_buttle_fire.fireTrans = myTransform;
		_buttle_fire.body = body;
		_buttle_fire.boss = this;
		
		_aisys = new XLSystem();
		_aisys.SetObserver(this);
		_aisys.Parse(new XInStream(state_src.bytes));
		_aisys.ChangeMachine(0);
		
		_action_trigger = new XEmitter();
		_action_trigger.SetTrigger(this);
		flowsky.ChangeBossHP(_hp,_max_hp);
		flowsky.ShowBossHP(true);
		body.CallBack_PlayOver += _buttle_fire.resetMove;
	}
	
	public bool isEscape(){
		return _aisys.GetStateBlockType()==0;
	}
	
	/// <summary>
	/// Ignored once the player is dead. While escaping, a hit drops an item with id 0 at a random
	/// offset of 0–30 in x and 0–70 in y instead of costing HP. HP is not clamped and can go below
	/// zero.
	/// </summary>
	public override void UnderAttack(float attack){
		if(MGameMain.GetInstance().Player.IsDead)return;
		if(_escape_ing){
			Vector3 p = myTransform.localPosition;
			_item_creator.CreateItem(new int[1],p.x+UnityEngine.Random.Range(0,30),p.y+UnityEngine.Random.Range(0,70));
		}else{
			_hp -= (int)attack;
			flowsky.ChangeBossHP(_hp,_max_hp);
		}
	}
	
	/// <summary>
	/// Stops the falling particles, both emitters and all tweens on the boss, and destroys the wave
	/// component and the hp bar if they exist.
	/// </summary>
	public void removeFromStage(){
		fall_ef.enableEmission = false;
		_action_trigger.Stop();
		_buttle_fire.Stop();
		HOTween.Kill(myTransform);
		if(_wave_froce)UnityEngine.Object.Destroy(_wave_froce);
		if(hpbar!=null){
			UnityEngine.Object.Destroy(hpbar.gameObject);
			hpbar = null;
			hpBarTf = null;
		}
	}
	
	public int getBossHP(){
		return _hp;
	}
	
	//---------------------------------condition------------------------------------
	public bool Procss (XLCondition cdt){
		// Measured values are scaled by 10 and truncated, while the condition's whole-number value
		// is also scaled by 10. For example, 1.27 s elapsed gives 12, a value of 1 gives 10, and
		// GREAT is true. BOSS_HP is compared unscaled, and any unknown kind yields false.
		switch(cdt.content){
		case ACTION_TIME:
			_action_anim_time = Time.time - _action_anim_begin_time;
			return operotorcmp(cdt.operotor,(int)(_action_anim_time*10),cdt.value*10);
		case BOSS_HP:
			return operotorcmp(cdt.operotor,_hp,cdt.value);
		case COPTER_ENERGY:
			return operotorcmp(cdt.operotor,(int)(flowsky.GetBatteryValue()*10),cdt.value*10);
		case PLAYER_HP:
			return operotorcmp(cdt.operotor,(int)(gameData.Once_hp*10),cdt.value*10);
		}
		
		return false;
	}
	
	//--------------------------------state call back-------------------------------
	public void ChangeState (XLState state){
		switch(state.values[0]){
		case XLState.IDLE:
			_action_anim_begin_time = Time.time;
			break;
		case XLState.FOUGHT:
			// Fires the current stage's timeline at list index _curr_action_index, which init sets
			// to 0.
			_action_trigger.Fire(SkyBossData.Single.actions_time[SkyStageData.Single.current_stage_index][_curr_action_index]);
			flowsky.ShowBossHP(true);
			break;
		case XLState.EVENT:
			_action_anim_begin_time = Time.time;
			_action_trigger.Stop();
			_buttle_fire.Stop();
			// EVENT halts all firing and slides the boss to x 1400 over 2 s, keeping its y.
			HOTween.To(myTransform,2,new TweenParms().Prop("localPosition",new Vector3(1400,myTransform.localPosition.y)));
			break;
		case XLState.ESCAPE:
			_action_anim_begin_time = Time.time;
			_action_trigger.Stop();
			_buttle_fire.Stop();
			_escape_ing = true;
			flowsky.BossEscape();
			fall_ef.enableEmission = true;
			// The boss is mirrored horizontally, loops action 7, and drops 200 left and 550 down
			// over 1 s.
			myTransform.localScale = new Vector3(-1,1,1);
			body.Action = 7;
			body.LoopTimes = 0;
			body.Play(false);
			Vector3 escape_pos = new Vector2(myTransform.localPosition.x-200,myTransform.localPosition.y-550);
			HOTween.To(myTransform,1,new TweenParms().Prop("localPosition",escape_pos));
			break;
		case XLState.HOLD_HP:
			_action_anim_begin_time = Time.time;
			_wave_froce = base.gameObject.AddComponent<WaveAnima>();
			// values[2] is a percentage, so 50 gives a rate of 0.5. The wave starts at x 1136 and
			// tweens to _org_pos over the value of the first condition of the first pass.
			_wave_froce.rate = state.values[2]*0.01f;
			_wave_froce.strength = state.values[3];
			_wave_froce.pos = new Vector2(1136,myTransform.localPosition.y);
			float sec = state.pass_s[0].conditions[0].value;
			HOTween.To(_wave_froce,sec,new TweenParms().Prop("pos",_org_pos));
			break;
		case XLState.PURSUIT:
			flowsky.PursuitBoss();
			break;
		case XLState.RAPIDLY_MOVE:
			_action_anim_begin_time = Time.time;
			body.Action = 23;
			body.LoopTimes = 1;
			// createUFOStageItem removes itself from the callback, so it runs once, when this
			// one-shot animation ends.
			body.CallBack_PlayOver += createUFOStageItem;
			GameObject.Destroy(_wave_froce);
			
			Vector3 end_pos = new Vector2(1000,60);
			HOTween.To(myTransform,0.6f,new TweenParms().Prop("localPosition",end_pos));
			break;
		case XLState.DIE:
			_action_anim_begin_time = Time.time;
			break;
		}
	}
	
	public void EndPhase (XLExit exit){
		removeFromStage();
		// Exit value 1 additionally tells flowsky that the stage boss is gone.
		if(exit.values[0] == 1){
			flowsky.DisStageBoss();
		}
	}
	
	/// <summary>
	/// GREAT means greater than, LESS means less than, and any other operator means equality.
	/// </summary>
	private bool operotorcmp(short operotor,int v1,int v2){
		if(operotor == XLCondition.GREAT){
			return v1>v2;
		}else if(operotor == XLCondition.LESS){
			return v1<v2;
		}
		return v1==v2;
	}

    private void createUFOStageItem()
    {
		body.CallBack_PlayOver -= createUFOStageItem;
		fall_ef.enableEmission = false;
		flowsky.CreateUFOStageItem();
	}
	
	
	
	//------------------------------------Observer------------------------------------
	public void onBron (int phase){
		// The phase indexes the current stage's action list, and an attack entry takes precedence
		// over a move. Attacks with count above 1 go through ButtleFire's emitter; single shots
		// spawn at once.
		BossActtack acttack = (SkyBossData.Single.actions[SkyStageData.Single.current_stage_index][phase]).acttack;
		if(acttack!=null){
			_buttle_fire.Stop();
			if(acttack.count>1){
				_buttle_fire.CreateButtles(acttack);
			}else{
				_b_creator.CreateButtle(acttack.bid,acttack.angle,acttack.speed,myTransform.localPosition);
			}
		}else{
			BossMove move = (SkyBossData.Single.actions[SkyStageData.Single.current_stage_index][phase]).move;
			if(move!=null){
				_buttle_fire.Stop();
				// Trace 0 moves straight to (x,y) and trace 2 follows the path. Other traces,
				// including 1, do not move the boss here, though they can still fire.
				switch(move.trace){
				case 0:
					HOTween.To(myTransform,move.usetime,new TweenParms().Prop("localPosition",new Vector3(move.x,move.y)));
					break;
				case 2:
					HOTween.To(myTransform,move.usetime,new TweenParms().Prop("localPosition",new PlugVector3Path(move.path)));
					break;
				}
				// A move with bid >= 0 sets up single straight shots (angle 0, no spread) at
				// atspeed and fires the bullet emitter with atinterval.
				if(move.bid >= 0){
					_buttle_fire.bid = move.bid;
					_buttle_fire.angle = 0;
					_buttle_fire.between = 0;
					_buttle_fire.current_bullte_speed = move.atspeed;
					_buttle_fire.current_bron_count = 1;
					_buttle_fire.Fire(0,move.atinterval);
				}
			}
		}
	}
	
	/// <summary>
	/// A bullet emitter that is its own trigger: each phase plays an attack pose, then spawns
	/// bullets from fireTrans.
	/// </summary>
	public class ButtleFire : XEmitter, XIEmitterEventTrigger{
		public SkyEnemyButtleCreator bCreator;
		public Transform fireTrans;
		public XSprite body;
		public SkyBoss boss;
		public int bid;
		public float angle;
		public float between;
		public int current_bullte_speed;
		public int current_bron_count;
		
		private int current_bron_phase;
		
		public ButtleFire():base(){
			SetTrigger (this);
		}
		
		/// <summary>
		/// bid 0 fires nothing; bid 1 plays pose 4 or 5 (the upper bound is exclusive) and fires at
		/// once; bid 2 plays pose 6 and fires after 0.8 s; bid 3 fires immediately with no
		/// animation. Any other bid replays the current action once and fires after 0.8 s.
		/// </summary>
		public void onBron (int phase){
			current_bron_phase = phase;
			float delay = .8f;
			switch(bid){
			case 0:
				return;
			case 1:
				body.Action = UnityEngine.Random.Range(4,6);
				delay = 0;
				break;
			case 2:
				body.Action = 6;
				break;
            case 3:
				frie();
				return;
			}
			body.LoopTimes = 1;
			body.Play(false);
			boss.StartCoroutine(DelayFunction.Invoke(delay,frie));
		}
		
		private void frie(){
			// A simultaneous volley fans out by between, e.g. angle 30, between 15 and count 3
			// give 30, 45 and 60. Otherwise one bullet per phase is angled by the phase index, so
			// successive shots sweep.
			if(current_bron_count>1){
				for (int i = 0; i < current_bron_count; i++){
					bCreator.CreateButtle(bid,angle+between*i,current_bullte_speed,fireTrans.localPosition);
				}
			}else{
				bCreator.CreateButtle(bid,angle+between*current_bron_phase,current_bullte_speed,fireTrans.localPosition);
			}
		}
		
		public void CreateButtles(BossActtack ba){
			bid = ba.bid;
			angle = ba.angle;
			between = ba.between;
			// Simultaneous attacks emit once with count bullets; sequential ones emit count times
			// with one bullet each, spaced by interval.
			current_bron_count = ba.sametime_acttack?ba.count:1;
			current_bullte_speed = ba.speed;
		    Bron(ba.sametime_acttack?1:ba.count,ba.delay,ba.interval);
		}
		
		/// <summary>
		/// After attack pose 4, 5 or 6 finishes, the boss returns to looping idle action 0; other
		/// actions are left alone.
		/// </summary>
		public void resetMove (){
			switch(body.Action){
			case 4:
			case 5:
			case 6:
				body.LoopTimes = 0;
				body.Action = 0;
				body.Play(false);
				break;
			}
		}
	}
}

public class SkyBossData{
	public BossAction[][] actions;
	/// <summary>
	/// Per stage, a list holding one array of action start times, built in parseData.
	/// </summary>
	public List<float[]>[] actions_time;
	
	private SkyBossData(){}
	public static readonly SkyBossData Single = new SkyBossData();
	
	/// <summary>
	/// Coroutine: waits for the WWW download, parses the text, then calls onLoaded if one is given.
	/// </summary>
	public IEnumerator Load(CallBack onLoaded){
		WWW www = new WWW(VTools.GetStreamingAssetsPath()+"sky_boss_ai.txt");
		yield return www;
		parseData(www.text);
		if(onLoaded!=null)onLoaded();
	}
	
	/// <summary>
	/// The top-level array has one entry per stage. Each action object supplies a start time and
	/// either an attack or a move.
	/// </summary>
	private void parseData(string src){
		LitJson.JSONArray j = LitJson.JSONNode.Parse(src).AsArray;
		int length = j.Count;
		actions = new BossAction[length][];
		actions_time = new List<float[]>[length];
		for (int i = 0; i < length; i++){
			LitJson.JSONArray acc = j[i]["action"].AsArray;
			int count = acc.Count;
			actions[i] = new BossAction[count];
			actions_time[i] = new List<float[]>();
			float[] at = new float[count];
			for (int ii = 0; ii < count; ii++){
				LitJson.JSONClass cls = acc[ii].AsObject;
				actions[i][ii] = new BossAction();
				at[ii] = cls["time"].AsFloat;
				LitJson.JSONClass acttack = cls["acttack"].AsObject;
				// An action is an attack when its attack object has atid text; otherwise its move
				// object is read.
				if(acttack["atid"].ToString().Length > 0){
					actions[i][ii].acttack = new BossActtack();
					actions[i][ii].acttack.bid = acttack["atid"].AsInt;
					actions[i][ii].acttack.angle = acttack["angle"].AsFloat;
					actions[i][ii].acttack.count = acttack["count"].AsInt;
					actions[i][ii].acttack.delay = acttack["delay"].AsFloat;
					actions[i][ii].acttack.speed = acttack["speed"].AsInt;	
					// between, sametime_acttack and interval are read only for multi-shot attacks;
					// single shots keep the defaults.
					if(actions[i][ii].acttack.count>1){
						actions[i][ii].acttack.between = acttack["between"].AsFloat;
						actions[i][ii].acttack.sametime_acttack = acttack["sametime_acttack"].AsBool;
						if(!actions[i][ii].acttack.sametime_acttack){
							actions[i][ii].acttack.interval = acttack["interval"].AsFloat;
						}
					}
				}else{
					LitJson.JSONClass move = cls["move"].AsObject;
					if(move!=null){
						actions[i][ii].move = new BossMove();
						actions[i][ii].move.trace = move["trace"].AsInt;
						// Traces 0 and 1 read a target x/y, and trace 1 also reads wave rate and
						// range. Trace 2 reads integer path points with z set to 0.
						switch(actions[i][ii].move.trace){
						case 0:
							actions[i][ii].move.x = move["x"].AsInt;
							actions[i][ii].move.y = move["y"].AsInt;
							break;
						case 1:
							actions[i][ii].move.x = move["x"].AsInt;
							actions[i][ii].move.y = move["y"].AsInt;
							actions[i][ii].move.argf1 = move["waverate"].AsFloat;
							actions[i][ii].move.argi1 = move["waverange"].AsInt;
							break;
						case 2:
							LitJson.JSONArray trace = move["path"].AsArray;
							int tl = trace.Count;
							actions[i][ii].move.path = new Vector3[tl];
							for (int iii = 0; iii < tl; iii++){
								LitJson.JSONClass p = trace[iii].AsObject;
								actions[i][ii].move.path[iii] = new Vector3(p["x"].AsInt,p["y"].AsInt,0);
							}
							break;
						}
						actions[i][ii].move.usetime = move["usetime"].AsFloat;
						actions[i][ii].move.bid = move["atid"].AsInt;
						// Firing speed and interval are read only for moves that fire, i.e. atid
						// >= 0.
						if(actions[i][ii].move.bid >= 0){
							actions[i][ii].move.atspeed = move["speed"].AsInt;
							actions[i][ii].move.atinterval = move["interval"].AsFloat;
						}
					}
				}
			}
			// Added once per stage after all its actions, so each stage's list holds exactly one
			// time array.
			actions_time[i].Add(at);
		}
	}
	
	public delegate void CallBack();
}
