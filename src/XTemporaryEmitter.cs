/*
 * Runs short-lived XEmitters for repeated spawns. Bron creates and starts one around a trigger,
 * and Update and Pause forward to each live one, dropping any whose isUnFire is true.
 * AddItemEmitterTrigger is the trigger used for items and makes one item per firing.
 */
using UnityEngine;
using System.Collections.Generic;


public class AddItemEmitterTrigger : XIEmitterEventTrigger{
	public SkyItemCreator item_creator;
	public ItemDis dis;
	
	public void onBron(int phase){
		item_creator.CreateItem(new int[]{dis.id} , 1136 , dis.y);
	}
}

public class TemporaryEmitter{
	
	
	private List<XEmitter> _emts;
	
	public TemporaryEmitter(){
		_emts = new List<XEmitter>();
	}
	
	public void Bron(int count , float delay , float interval , XIEmitterEventTrigger bron){
		XEmitter emt = new XEmitter(bron);
		emt.Bron(count,delay,interval);
		_emts.Add(emt);
	}
	
	public void Pause(float delay){
		int count = _emts.Count;
		
		for(int i = 0 ; i < count ; i++){
			XEmitter emt = _emts[i];
			
			if(emt.isUnFire()){
				// Removing shifts later entries down, so count and i step back to visit the entry
				// that moved into slot i.
				_emts.RemoveAt(i);
				count--;
				i--;continue;
			}
			
			emt.Pause(delay);
		}
	}
	
	public void Update(){
		int count = _emts.Count;
		
		for(int i = 0 ; i < count ; i++){
			XEmitter emt = _emts[i];
			
			if(emt.isUnFire()){
				_emts.RemoveAt(i);
				count--;
				i--;continue;
			}
			
			emt.Update();
		}
		
	}
	
	/// <summary>
	/// Stop leaves its entries in the list; only Update and Pause remove them.
	/// </summary>
	public void Stop(){
		int count = _emts.Count;
		
		for(int i = 0 ; i < count ; i++){
			_emts[i].Stop();
		}
	}
}
