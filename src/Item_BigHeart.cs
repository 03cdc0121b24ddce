/*
 * Large heart that sets its sprite size from the size field. It adds addHp to health without the
 * restoration bonus and, when effects are on, spawns heartCount heart effects at its world
 * position.
 */
using UnityEngine;

public class Item_BigHeart : CustomSizeItem
{
	public float addHp;
	
	public Effect heartFly;
	public int heartCount;
	public Vector2 size;

	protected override void SetSize ()
	{
		spriteWidth=size.x;
		spriteHeight=size.y;
	}
	protected override void ActivateFunction ()
	{
		GameData.GetInstance().Once_hp+=addHp;
	}
	
	protected override void CreateEffect ()
	{
		base.CreateEffect ();
		if(gameData.effectOn)
		{
			for(int i=0;i<heartCount;i++){
				Effect effect=ObjectFactory.CreateObject(heartFly,MGameMain.GetInstance().effectLayer)as Effect;
				Transform effectTrans=effect.transform;
				
				effectTrans.position=myTransform.position;
				
				effect.StartEffect();
			}
		}
	}
}
