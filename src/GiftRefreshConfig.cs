/*
 * Holds the gift refresh settings in one shared instance filled from the package gift config JSON.
 * Load passes the file path to VTools.LoadConfig with a callback that runs Parse on the text and
 * then the optional onLoaded, so the fields stay unset until that callback has run. Parse replaces
 * every instance field, rebuilding the lists and arrays from scratch.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;
public class GiftRefreshConfig{
	
	/// <summary>
	/// One entry per element of the "refresh" array, in file order, each with a time and a gift id;
	/// GiftRefreshTimer walks it by index.
	/// </summary>
	public GiftRefresh[] gift_refresh_data;
	
	public List<int> gift_show_in_promotion;
	
	public int[] gift_sprite_action;
	
	public float next_gift_interval;
	
	public delegate void CallBack();
	
	public bool change_icon;
	
	public static readonly GiftRefreshConfig Single = new GiftRefreshConfig ();
	
	public IEnumerator Load (CallBack onLoaded)
	{
		return VTools.LoadConfig ("package/gift_config.json",(string loaddata)=>{
			Parse (loaddata);
			if (onLoaded != null)
				onLoaded ();
		});
	}
	
	public void Parse (string data)
	{
		JSONClass gift_config = JSONNode.Parse (data).AsObject;
		
		JSONArray show_in_promotion = gift_config ["in_promotion"].AsArray;
		gift_show_in_promotion = new List<int> ();
		int length = show_in_promotion.Count;
		for(int i = 0; i < length; i++){
			gift_show_in_promotion.Add(show_in_promotion[i].AsInt);
		}
		
		JSONArray array = gift_config ["gift_sprite_action"].AsArray;
		length = array.Count;
		gift_sprite_action = new int[length];
		for(int i = 0; i < length; i++){
			gift_sprite_action[i] = array[i].AsInt;
		}
		
		JSONArray refresh = gift_config["refresh"].AsArray;
		length = refresh.Count;
		gift_refresh_data = new GiftRefresh[length];
		for(int i = 0; i < length; i++){
			gift_refresh_data[i].time = refresh[i]["time"].AsFloat;
			gift_refresh_data[i].gift_id = refresh[i]["gift"].AsInt;
		}
	  
		next_gift_interval = gift_config ["next_gift_interval"].AsFloat;
		
		change_icon = gift_config["change_icon"].AsBool;
	}
	
}
