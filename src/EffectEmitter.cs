/*
 * Loads every effect prefab named in SkyConfig once, at construction. It then spawns effects from
 * them by index, under the game's effect layer or a given parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectEmitter {
	
	private GameObject[] _ef_perfab;
	private Transform _ef_layer;
	
	private List<Effect> _efs;
	
	public EffectEmitter(){
		_efs = new List<Effect>();
		_ef_layer = MGameMain.GetInstance().effectLayer;
		
		string[] perfabs = SkyConfig.Instance.effect_perfab;
		int count = perfabs.Length;
		_ef_perfab = new GameObject[count];
		for(int i = 0 ; i < count ; i++ ){
			_ef_perfab[i] = (GameObject)Resources.Load(perfabs[i]);
		}
	}
	
	public GameObject GetPerfab(int id){
		return _ef_perfab[id];
	}

	
	/// <summary>
	/// id indexes the prefab array; a frameSpeed of zero or less keeps the sprite's own speed, and
	/// a null layer means the default effect layer.
	/// </summary>
	public Effect Bron(int id , Vector2 vec , float frameSpeed = -1 ,Transform layer = null){
		Effect effect = (Effect)ObjectFactory.CreateObject(_ef_perfab[id] , layer == null ? _ef_layer : layer);
		effect.transform.position = vec;
		effect.StartEffect();
		_efs.Add(effect);
		if(frameSpeed > 0){
			effect.GetComponent<XSprite>().frameSpeed = frameSpeed;
		}
		return effect;
	}

}
