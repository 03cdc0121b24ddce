/*
 * Tracks which configured gift is on offer and counts its time down each frame. Awake publishes
 * the instance, and GetGiftRefresh moves current_index forward through GiftRefreshConfig's refresh
 * list to the next entry whose gift id appears in SourcesManager's gift ids.
 */
using System;
using UnityEngine;

public class GiftRefreshTimer : MonoBehaviour {
	private static GiftRefreshTimer _instance;
	private GiftRefresh current_gr;
	private int current_index;
	public static GiftRefreshTimer GetInstance(){
		return _instance;
	}
	void Awake(){
		_instance = this;
	}
	// Use this for initialization
	void Start () {
		current_gr = new GiftRefresh ();
		current_gr.time = 0;
		current_gr.gift_id = -1;
		current_index = -1;
	}
	
	// Update is called once per frame
	void Update () {
		if (current_gr.time > 0) {
			current_gr.time -= Time.deltaTime;
		}
	}
	
	public void Clear(){
		current_gr.time = 0;
		current_gr.gift_id = -1;
		GetGiftRefresh ();
	}
	
	public GiftRefresh GetGiftRefresh(){
		// A new entry is picked only when none is held or its countdown has reached zero. For
		// example, with refresh ids [201, 205] and owned ids [205], the first call skips index 0
		// and returns 205. A later call after that time runs out returns id -1 with time 0.
		if (current_gr.gift_id == -1 || current_gr.time <= 0) {
			GiftRefresh _gr = new GiftRefresh();
			_gr.time = 0;
			_gr.gift_id = -1;
			GiftRefresh[] refresh_data = GiftRefreshConfig.Single.gift_refresh_data;
			if(refresh_data == null){
				current_gr.gift_id = -1;
				return current_gr;
			}
			current_index ++;
			int[] gifts = SourcesManager.Instance.GetGiftID ();
			int length = gifts.Length;
			while (current_index < refresh_data.Length) {
				for (int i = 0; i < length; i++) {
					if(refresh_data [current_index].gift_id == gifts[i]){
						_gr.gift_id = refresh_data[current_index].gift_id;
						_gr.time = refresh_data[current_index].time;
						current_gr = _gr;
						return current_gr;
					}
				}
				current_index ++;
			}
			current_gr = _gr;
		}
		return current_gr;
	}
	
}
