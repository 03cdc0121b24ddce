/*
 * Restores health on pickup, scaled by the hp restoration bonus; for example, 10 hp with a 0.2
 * bonus adds 12.
 */
using UnityEngine;


public class Item_AddHp : ItemBase
{
	public float addHp;
	
	public Effect heartFly;
	
	protected override void ActivateFunction ()
	{
		GameData.GetInstance().Once_hp+=addHp*(1+gameData.hpRestorationIncrease);
	}
	
	protected override void CreateEffect ()
	{
		base.CreateEffect ();
		if(gameData.effectOn)
		{
			Effect effect=ObjectFactory.CreateObject(heartFly,MGameMain.GetInstance().effectLayer)as Effect;
			Transform effectTrans=effect.transform;
			
			
				// The heart effect lives in the effect layer, so it is placed by world position.
				effectTrans.position=myTransform.position;
			
			effect.StartEffect();
		}
	}
	
}
