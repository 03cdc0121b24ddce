/*
 * Plays the animation chosen for an item and ends when the sprite reports its playback is over. It
 * notifies Event_EffectOver listeners before returning to the pool.
 */
using UnityEngine;

public class Effect_BossItemEffect : Effect {
	public XSprite xSprite;
	public int[] itemActionIds;
	public delegate void EffectOverHandler();
	public event EffectOverHandler Event_EffectOver;
	
	private MeshRenderer meshRenderer;
	void Awake(){
		meshRenderer=renderer as MeshRenderer;
		// Subscribed once in Awake and removed in OnDestroy, not on each pool use.
		xSprite.CallBack_PlayOver+=OnXspritePlayOver;
	}
	void OnDestroy(){
		xSprite.CallBack_PlayOver-=OnXspritePlayOver;	
	}
	public void SetItem(int itemId){
		// itemId indexes itemActionIds, so it must be within the array's bounds.
		xSprite.Action=itemActionIds[itemId];
	}
	
	private void OnXspritePlayOver(){
		OverEffect();	
	}
	
	public override void StartEffect ()
	{
		xSprite.Play(false);
	}
	public override void OverEffect ()
	{
		base.OverEffect ();
		if(Event_EffectOver!=null)
			Event_EffectOver();
		ObjectFactory.DeteleObject(this);
	}

	#region PoolObject Implements
	public override void ResetObject ()
	{
		used=true;
		xSprite.enabled=true;
		meshRenderer.enabled=true;
	}
	public override void Uninstall (System.Action onComplete)
	{
		used=false;
		xSprite.enabled=false;
		meshRenderer.enabled=false;
		// Clearing subscribers keeps a reused instance from notifying earlier listeners.
		Event_EffectOver=null;
        if(onComplete!=null)
            onComplete();
	}
	#endregion
}
