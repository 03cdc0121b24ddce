/*
 * Weapon whose shots each spawn a bullet after unityInfo.fireBeginTime, from the current pet's
 * fire point with a random vertical offset.
 */
using UnityEngine;

public class WeaponIceLance : Weapon{
	Buttle buttlePrefab;
	WeaponUnityInfo unityInfo;
	
	float waitTime = 0; //等待开火时间
	bool firing = false; //真正开火
	
	public WeaponIceLance(int id) : base(id){
		
	}
	
	public override void WeaponUpdate ()
	{
		base.WeaponUpdate ();
		
		//等待开火
		if (firing) {
			waitTime -= Time.deltaTime;
			if(waitTime <= 0){
				firing = false;
				Buttle _buttle = ObjectFactory.CreateObject(buttlePrefab, MGameMain.GetInstance().elementLayer) as Buttle;
				
				_buttle.speed = unityInfo.battleSpeed;
				_buttle.attack = attack;
				_buttle.Transform.localPosition = MGameMain.GetInstance().currentPet.GetPostion() + MGameMain.GetInstance().currentPet.firePoint 
					+ new Vector2(0, Random.Range(25, -25));
				_buttle.StartMove();
				
			}
		}
	}
	
	/// <summary>
	/// Only schedules the shot; a second call during the wait restarts the delay, leaving one
	/// pending bullet.
	/// </summary>
	public override void Fire ()
	{
		waitTime = unityInfo.fireBeginTime;
		firing = true;
	}
}
