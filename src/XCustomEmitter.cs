/*
 * Two emitters that each act as their own trigger. ButtleEmitter owns a SkyWeapon, advances it on
 * every update after the base emitter, and fires it on each firing. DashEmitter spawns the dash
 * item for the fired phase of the current stage. It keeps its own TemporaryEmitter, updated
 * alongside the base, for extra copies.
 */
using UnityEngine;


public class ButtleEmitter : XEmitter , XIEmitterEventTrigger{
	
	private MGameFlow _flow;
	private SkyWeapon _weapon;
	
	public ButtleEmitter(EffectEmitter eemt) : base(){
		SetTrigger(this);
		
		_flow = MGameMain.GetInstance().gameFlow;
		_weapon = new SkyWeapon();
		_weapon.eemt = eemt;
		_weapon.Init();
	}
	
	override public void Update(){
		base.Update();
		
		_weapon.WeaponUpdate();
	}
	
	public void onBron(int phase){
		_weapon.Fire();
	}
	
	public void frieOffset(float x, float y){
		// The offset is applied to orgPos on each call, not to the last fire position, so repeated
		// calls do not add up.
		_weapon.firePos = _weapon.orgPos + new Vector2(x, y);
	}
}


public class DashEmitter : XEmitter , XIEmitterEventTrigger{
	
	private TemporaryEmitter temporary_emt;
	private SkyItemCreator iCreator;
	
	public DashEmitter(SkyItemCreator iCreator) : base(){
		SetTrigger(this);
		
		temporary_emt = new TemporaryEmitter();
		
		this.iCreator = iCreator;
	}
	
	override public void Update(){
		base.Update();
		temporary_emt.Update();
	}
	
	
	//下层实际调用
	public void onBron(int phase){
		int cur_stage = SkyStageData.Single.current_stage_index;
		ItemDis[] dashs = SkyStageData.Single.dash_cfg[cur_stage].items;
		// The phase picks a single entry here, so it must be a valid index into the current
		// stage's dash items.
		ItemDis dash = dashs[phase];
		if(dash.count > 1){
			AddItemEmitterTrigger trigger = new AddItemEmitterTrigger();
			trigger.item_creator = iCreator;
			trigger.dis = dash;
			temporary_emt.Bron(dash.count - 1,dash.interval,dash.interval,trigger);
		}
		iCreator.CreateItem(new int[]{dashs[phase].id} , 1136, dashs[phase].y);
	}
}
