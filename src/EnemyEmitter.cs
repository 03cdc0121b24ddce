/*
 * Acts as its own emitter trigger: each time the base emitter fires a phase, it reads that phase's
 * enemy wave for the current stage and spawns it through a SkyEnemyCreator. An entry with a boss
 * id of 0 or more becomes a boss. Any other entry spawns one enemy at once and schedules the rest
 * on the TemporaryEmitter, which must be set before a phase with a count above 1 fires.
 */
using UnityEngine;

public class EnemyEmitter : XEmitter , XIEmitterEventTrigger{
	
	/// <summary>
	/// Holds one wave entry, so each delayed firing from the TemporaryEmitter creates another enemy
	/// from the same entry.
	/// </summary>
	private class AddEnemyEmitterTrigger : XIEmitterEventTrigger{
		public SkyEnemyCreator emyc;
		public EnemyDis dis;
		public int[] with;
		
		public void onBron(int phase){
			emyc.CreateEnemy(dis , with);
		}
	}
	
	private SkyEnemyCreator _emyc;
	private TemporaryEmitter _temt;
	
	public EnemyEmitter(FlowSkyState flowsky , EffectEmitter eemt) : base(){
		SetTrigger(this);
		
		MGameMain i = MGameMain.GetInstance();
		_emyc = new SkyEnemyCreator(i.gameFlow , i);
		_emyc.eemt = eemt;
		_emyc.flowsky = flowsky;
	}
	
	public void setEnemyButtleCreator (SkyEnemyButtleCreator creator){
		_emyc.buttle_creator = creator;
	}
	
	public void setItemCreator(SkyItemCreator creator){
		_emyc.item_creator = creator;
	}
	
	public void setTemporaryEmitter(TemporaryEmitter temt){
		_temt = temt;
	}
	
	//下层实际调用
	public void onBron(int phase){
		int cur_stage = SkyStageData.Single.current_stage_index;
		EnemyDis[] bash = SkyStageData.Single.stage_cfg[cur_stage].bash[phase].enemys;
		int[] evts = SkyStageData.Single.stage_cfg[cur_stage].bash[phase].with;
		
		int len = bash.Length;
		for(int i = 0 ; i < len ; i++){
			if(bash[i].boss_id >= 0){
				_emyc.CreateBoss(bash[i].boss_id , bash[i].offset_x , bash[i].offset_y,bash[i].hp);
			}else{
				if(bash[i].count > 1){
					AddEnemyEmitterTrigger trigger = new AddEnemyEmitterTrigger();
					trigger.emyc = _emyc;
					trigger.dis = bash[i];
					trigger.with = evts;
					// One enemy is created right away below, so only count minus one are
					// scheduled, with gap as both the first delay and the interval; a count of 4
					// schedules 3 more.
					_temt.Bron(bash[i].count - 1,bash[i].gap,bash[i].gap,trigger);
				}
				_emyc.CreateEnemy(bash[i] , evts);
			}
		}
	}
}
