/*
 * Runs an enemy from a timeline of action steps rather than a per-frame trace. init fires an
 * XEmitter whose trigger, ChangeAction, passes each step index to OnChangeAction. That method
 * starts a HOTween move chosen by the ai mode, and the tween's completion either kills the enemy
 * (die, OnFinished) or replays the timeline from a recycle step (OnRedo). The two warning-dash
 * modes first spawn a warning effect; in mode 0, StateLogic pulls that effect toward the target's
 * height each frame until step 1 starts the dash.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class SkyAIEnemy : SkyEnemy {
	public const int ai_warning_dash_lock_target = 0;
	public const int ai_trace_move = 1;
	public const int ai_forevery = 2;
	public const int ai_target_move = 3;
	public const int ai_warning_dash = 4;

	private ChangeAction _change;
	private XEmitter _action_trigger;
	private Effect _effect;
	private int _ai;
	private int _action_step;

	public SkyAIEnemy(){}
	public override void init(EnemyDis prop){
		base.init(prop);
		_ai = prop.ai;
		_change = new ChangeAction(this);
		_action_trigger = new XEmitter();
		_action_trigger.SetTrigger(_change);
		_action_trigger.Fire(prop.timeline);
		_action_step = 0;
		// Modes 0 and 4 also spawn effect 11 placed 430 units left of the enemy; modes 1 to 3 only
		// set the start position.
		switch(_ai){
		case 0:
		case 4:
			SetPosition(new Vector2(prop.offset_x,prop.offset_y));
			_effect = eemt.Bron(11,myTransform.position-Vector3.right*430f,-1f);
			break;
		case 1:
		case 2:
		case 3:
			SetPosition(new Vector2(prop.offset_x,prop.offset_y));
			break;
		}
	}
	
	public override void DieLogic(){
		HOTween.Kill(myTransform);
		if(_effect!=null){
			_effect.OverEffect();
		}
	}
	
	public override void StateLogic(){
		if(Time.timeScale==0 || flowsky.pasue){return;}
		_action_trigger.Update();
		switch(_ai){
		case ai_warning_dash_lock_target:
			if(_action_step==0){
				// Each frame closes a fixed fraction 1/use_time of the vertical gap, e.g. a gap of
				// 100 with use_time 20 moves the effect up 5 units.
				float dis = target.position.y-_effect.Transform.position.y;
				dis/=eInfo.move[_action_step].use_time;
				_effect.Transform.position += Vector3.up*dis;
			}
			break;
		}
	}
	
	public void OnChangeAction(int action){
		_action_step = action;
		switch(_ai){
		case ai_warning_dash_lock_target:
		case ai_warning_dash:
			if(_action_step==1){
				
				if(_effect!=null){
					// The dash starts where the warning effect ended, then tweens only along x to
					// the first path point's x, keeping y, and calls die when done.
					SetPosition(_effect.Transform.localPosition);
					_effect.OverEffect();
				}
				HOTween.To(myTransform,eInfo.move[_action_step].use_time,new TweenParms().Prop("position",new Vector3(eInfo.move[_action_step].path[0].x,myTransform.position.y)).OnComplete(die));
			}
			break;
		case ai_trace_move:
			HOTween.To(myTransform,eInfo.move[_action_step].use_time,new TweenParms().Prop("position",new PlugVector3Path(eInfo.move[_action_step].path)).OnComplete(OnFinished));
			break;
		case ai_forevery:
			HOTween.To(myTransform,eInfo.move[_action_step].use_time,new TweenParms().Prop("position",new PlugVector3Path(eInfo.move[_action_step].path)).OnComplete(OnRedo));
			break;
		case ai_target_move:
			// On the last step the enemy flies to its position mirrored through the target, target
			// + (target - self): from (0,0) with the target at (100,50) it ends at (200,100).
			// Earlier steps follow their path with no completion callback.
			if(_action_step==eInfo.move.Length-1){
				HOTween.To(myTransform,eInfo.move[_action_step].use_time,new TweenParms().Prop("position",(target.position+(target.position-myTransform.position))).OnComplete(OnFinished));
			}else{
				HOTween.To(myTransform,eInfo.move[_action_step].use_time,new TweenParms().Prop("position",new PlugVector3Path(eInfo.move[_action_step].path)));
			}
			break;
		}
	}
	
	public void OnRedo(){
		// Only the last step loops: times are rebased to the recycle step, e.g. timeline {0,2,5,9}
		// with recycle_move 1 becomes {0,0,3,7}, fired from index 1. Entries before the recycle
		// step stay 0.
		if(_action_step==eInfo.move.Length-1){
			_action_step = eInfo.recycle_move;
			int l = eInfo.timeline.Length;
			float[] tl = new float[l];
			for(int i=_action_step;i<l;i++){
				tl[i] = eInfo.timeline[i]-eInfo.timeline[_action_step];
			}
			_action_trigger.Fire(tl,_action_step);
		}
	}
	
	public void OnFinished(){
		// Dies only when the finished tween belonged to the last move step.
		if(_action_step==eInfo.move.Length-1){
			if(eInfo==null){
				die();
			}else{
				if(_action_step==eInfo.move.Length-1){
					die();
				}
			}
		}
	}
}

/// <summary>
/// Adapter that forwards each emitter phase to OnChangeAction as the new step index.
/// </summary>
public class ChangeAction : XIEmitterEventTrigger {
	private SkyAIEnemy _enemy;	
	public ChangeAction(SkyAIEnemy enemy){
		_enemy = enemy;
	}
	
	public void onBron (int phase){
		_enemy.OnChangeAction(phase);
	}
}
