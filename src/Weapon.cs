/*
 * Base for weapons that fire on a fixed interval while open and raise Event_WeaponOver when their
 * shot count or time budget is used up; subclasses supply Fire.
 */
using UnityEngine;

public abstract class Weapon{
	public delegate void Dele_WeaponOver();
	public Dele_WeaponOver Event_WeaponOver;
	
	//需要几发炮弹，射击需要的时间，无终止射击
	protected enum WeaponConsumeType{
		 Number, Time, Infinite
	}
	
	protected WeaponConsumeType consumeType;
	protected float fireSpace;
	protected int fireTimerCount;
	protected float fireTimeCount;
	protected int attack; 
	
	private float allTime = 0; //每一帧加上Time
	private float onceTime = 0; //每次射击时间
	private int fireTimer = 0; //记录射击次数
	private int weaponID;  //武器ID
	
	private bool opening = false; //是否开火
	
	public abstract void Fire();

	public Weapon(int id){
		weaponID = id;
	}
	
	/// <summary>
	/// onceTime starts at 0, so the first shot comes on the first update after OpenFire(true). e.g.
	/// fireSpace 0.5 with Number and fireTimerCount 3 fires near 0, 0.5 and 1.0 s, then raises the
	/// event on every update while firing stays open.
	/// </summary>
	public virtual void WeaponUpdate(){
		if (opening) {
			allTime += Time.deltaTime;
			onceTime -= Time.deltaTime;
			
			if(onceTime <= 0){
				Fire ();
				onceTime = fireSpace;
				if(consumeType == WeaponConsumeType.Number){
					fireTimer ++;
				}
			}
			
			if(consumeType == WeaponConsumeType.Number && fireTimer >= fireTimerCount){
				if(Event_WeaponOver != null){
					Event_WeaponOver();
				}
			}else if(consumeType == WeaponConsumeType.Time && allTime >= fireTimeCount){
				if(Event_WeaponOver != null){
					Event_WeaponOver();
				}
			}
		}
	}
	
	public int GetID(){
		return weaponID;
	}
	
	public void OpenFire(bool opened){
		opening = opened;
	}
	
	public bool IsFiring(){
		return opening;
	}
	
	
	
}
