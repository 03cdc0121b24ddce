/*
 * On every firing of the base emitter, spawns each item in the current stage's item list at x 1136
 * and the item's y, whatever the phase number. When an item's count is above one, it schedules the
 * extra copies on the TemporaryEmitter.
 */
using UnityEngine;

public class ItemEmitter : XEmitter , XIEmitterEventTrigger {
	
	private SkyItemCreator _item_creator;
	private TemporaryEmitter _temt;
	
	public ItemEmitter() : base(){
		SetTrigger(this);
	}
	
	public void setItemCreator(SkyItemCreator creator){
		_item_creator = creator;
	}
	
	public void setTemporaryEmitter(TemporaryEmitter temt){
		_temt = temt;
	}
	
	//下层实际调用
	public void onBron(int phase){
		ItemDis[] items = SkyStageData.Single.stage_cfg[SkyStageData.Single.current_stage_index].items;
		
		int len = items.Length;
		for(int i = 0; i < len ; i++){
			ItemDis item = items[i];
			
			if(item.count > 1){
				AddItemEmitterTrigger trigger = new AddItemEmitterTrigger();
				trigger.item_creator = _item_creator;
				trigger.dis = item;
				// An item with a count of 3 is created once now and twice more, interval seconds
				// apart, through AddItemEmitterTrigger.
				_temt.Bron(item.count - 1,item.interval,item.interval,trigger);
			}
			
			_item_creator.CreateItem(new int[]{item.id} , 1136 , item.y);
		}
	}
}
