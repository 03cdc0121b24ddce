/*
 * Base sky enemy that steps along a precomputed trace one point per frame and fires through an
 * XEmitter whose phases arrive in onBron. init must come before readyFire, because it creates that
 * emitter, and setTrace supplies the points StateLogic walks. Each unpaused frame, Update either
 * handles death at zero HP (dropping the items in with) or runs StateLogic, which dies at the end
 * of the trace. Uninstall stops the emitter, runs DieLogic, and clears references so that later
 * callbacks do nothing.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class SkyEnemy : ObstacleBase, XIEmitterEventTrigger, XITransitionsEventTrigger {
	public const bool DIE_TIME_OVER = false;
	public const bool DIE_NO_HP = true;
	
	public FlowSkyState flowsky;
	public EffectEmitter eemt;
	public XSprite role_sp;
	
	protected XTransition trans;
	protected SkyItemCreator item;
	protected SkyEnemyButtleCreator bCreator;
	
	protected SkyEnemyHPBar hpbar;
	protected Transform hpBarTf;

	protected XEmitter bEmt;
	protected EnemyDis eInfo;
	protected Transform target;
	protected Vector3[] trace;
	private int _ac_count;
	private float _ac_delay;
	private float _ac_interval;
	private bool _alive;
	private bool _dieing;
	private bool _die_reason;
	private int _hp;
	private int _pow;

	protected XRectangle body_rect;
	protected int step;
	protected int max_step;
	private int _offset_x;
	/// <summary>
	/// Offsets added to every trace point; y stays 640 until init copies it from prop.
	/// </summary>
	private int _offset_y = 640;
	private float _hit_size = 40;
	private float _hit_half_size = 20;
	protected float hitmask;
	
	protected int[] with;
	
	public SkyEnemy():base(){
	}
	
	void OnDrawGizmosSelected(){
		Vector2 p = Transform.position;
		Vector2 l = Transform.lossyScale;
		float w = hitSize.x*l.x;
		float h = hitSize.y*l.y;
        Rect r = GetRectOnWorld();
		Gizmos.DrawWireCube(r.center, r.size);
	}
	
	public override void ResetObject(){
		enabled = true;
		base.ResetObject();
		step = 0;
		_die_reason = DIE_TIME_OVER;
		_alive = true;
		_dieing = false;
	}
	
	public virtual void init(EnemyDis prop){
		// The bullet emitter triggers this enemy's onBron; both attack and _pow come from
		// prop.pow.
		bEmt = new XEmitter(this);
		body_rect = new XRectangle(-10,-10,10,10);
		eInfo = prop;
		_ac_count = eInfo.ac_count;
		_ac_delay = eInfo.ac_delay;
		_ac_interval = eInfo.interval;
		_offset_x = prop.offset_x;
		_offset_y = prop.offset_y;
		_hp = prop.hp;
		attack = _pow = prop.pow;
	}
	
	public void setWith(int[] with,SkyItemCreator item){
		this.item = item;
		this.with = with;
	}
	
	public void setTrace(Vector3[] path){
		trace = path;	
		// The start position uses the current step, which ResetObject sets to 0.
		max_step = trace.Length-1;
		SetPosition(new Vector2(trace[step].x+_offset_x,trace[step].y+_offset_y));
		StartCoroutine("Update");
	}
	
	public void lockTarget(Transform role){
		target = role;
	}
	
	public void readyFire(SkyEnemyButtleCreator eb_creator){
		bEmt.Bron(_ac_count,_ac_delay,_ac_interval);
		bCreator = eb_creator;
	}
	
	public void die(){
		// Removes the play-over hook and sets a looping idle. The death reason stays TIME_OVER
		// unless Update has already set NO_HP.
		role_sp.CallBack_PlayOver -= onPlayOver;
		role_sp.Action = 0;
		role_sp.LoopTimes = 0;
		Damage(DIE_TIME_OVER);
	}

	public bool dieReason(){
		return _die_reason;
	}
	
	public bool isAlive(){
		return _alive;
	}

	public bool isDieing(){
		return _dieing;
	}
	
	private void Update () {
		if(Time.timeScale == 0 || flowsky.pasue){return;}
		if(_alive){
			if(!_dieing){
				// At zero HP, the reason is set, any items listed in with are dropped at the
				// enemy's position, and the enemy dies. The _dieing flag set in Uninstall then
				// stops further processing.
				if(_hp <= 0){
					_die_reason = DIE_NO_HP;

					if(with != null && item!=null){
						item.CreateItem(with,myTransform.position.x,myTransform.position.y);
					}
					die();
				}else{
					if(hpBarTf!=null){
						hpBarTf.position = myTransform.position;
					}
					StateLogic();
				}
			}
		}
	}
	
	public virtual void DieLogic(){}
	
	/// <summary>
	/// Advances exactly one trace point per frame, so speed follows frame rate.
	/// </summary>
	public virtual void StateLogic(){
		bEmt.Update();
		SetPosition(new Vector2(trace[step].x+_offset_x,trace[step].y+_offset_y));
		switch(eInfo.json_id){
		case 0:
			break;
		case 1:
		case 2:
			if(step>0){
				// Points the sprite from the current point toward the previous one: moving from
				// (0,0) to (10,0) gives (-10,0), a 180° turn. Moves of length 1 or less keep the
				// last rotation.
				Vector2 trace = new Vector2(this.trace[step-1].x-this.trace[step].x,this.trace[step-1].y-this.trace[step].y);
				if(trace.magnitude>1)
					Transform.localRotation = Quaternion.FromToRotation(Vector2.right,trace);
			}
			break;
		case 3:
			break;
		}
		
		// Reaching the last point kills the enemy with the TIME_OVER reason.
		if(step<max_step){
			step++;
		}else{
			die();
		}
	}
	
	public void onBron (int phase){
		// json_id 0 plays attack action 2 once and shoots a fireball 0.5 s later; 2 plays action 1
		// and emits effect 1; 1 and 3 do nothing.
		switch(eInfo.json_id){
		case 0:
			role_sp.Action = 2;
			role_sp.LoopTimes = 1;
			role_sp.CallBack_PlayOver += onPlayOver;
			Invoke("shootFireBall",0.5f);
			break;
		case 2:
			role_sp.Action = 1;
			role_sp.LoopTimes = 1;
			eemt.Bron(1,Transform.localPosition);
			break;
		case 1:
		case 3:
			break;
		}
	}
	
	public void OnTransitionEnd (){
		_alive = false;
	}
	
	public override void UnderAttack(float attack){
		_hp -= (int)attack;
	}
	
	/// <summary>
	/// DieLogic runs before the references are cleared, and _dieing set here stops Update's
	/// processing.
	/// </summary>
	public override void Uninstall (System.Action onComplete){
		if(bEmt!=null){
			bEmt.Stop();
		}
		if(hpbar!=null){
			UnityEngine.Object.Destroy(hpbar.gameObject);
			hpbar = null;
			hpBarTf = null;
		}
		DieLogic();
		_dieing = true;
		bCreator = null;
		bEmt = null;
		target = null;
		trace = null;
		eInfo = null;
		enabled = false;
		base.Uninstall(onComplete);
	}
	
	private void onPlayOver(){
		role_sp.CallBack_PlayOver -= onPlayOver;
		// eInfo is null after Uninstall, so a late animation callback stops here.
		if(eInfo==null){
			return;
		}
		switch(eInfo.json_id){
		case 0:
			role_sp.Action = 0;
			role_sp.LoopTimes = 0;
			role_sp.Play(false);
			break;
		case 1:
		case 2:
		case 3:
			break;
		}
	}
	
	private void shootFireBall(){
		if(bCreator==null){
			return;
		}
		bCreator.CreateButtle(0,Transform.localPosition);
	}
}
