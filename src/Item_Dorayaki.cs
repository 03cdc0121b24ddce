/*
 * Dorayaki that scrolls with the world and also falls under three times the role gravity. Each
 * reset gives it a vertical speed between 2500 and 3500. It bounces off floors, keeping 95 percent
 * of its speed, until the speed is small enough to drop to zero.
 */
using UnityEngine;

public class Item_Dorayaki : ItemBase
{
	
	protected override void ActivateFunction ()
	{
		base.ActivateFunction ();
		GameEventCanter.GetInstance().TriggerEvent_BossMode_GainDorayaki();
	}

	#region
	float m_ySpeed;
	public override void Move (float worldMovedDis)
	{
		base.Move (worldMovedDis);
		
		MGameMain main=MGameMain.GetInstance();
		Vector2 pos=myTransform.localPosition;
		
		float T=Time.deltaTime;
		float a=main.RoleGravity*3f;
		m_ySpeed+=a*T;
		float ydis=m_ySpeed*T+0.5f*a*T*T;
		
		var floorList=main.gameFlow.GetOnSceneFloorList();
		for(int i=0;i<floorList.Count;i++)
		{
			Vector2 tempPoint;
			if(floorList[i].CheckHorizontalPointHit(new Vector2(pos.x,pos.y+20),new Vector2(pos.x,pos.y+ydis),out tempPoint))
			{
				// On a floor hit, a speed above 10 in size becomes a positive 95 percent of itself
				// and the item snaps to the hit point. A smaller speed drops to zero and the item
				// stays where it is.
				m_ySpeed=Mathf.Abs(m_ySpeed)>10f?Mathf.Abs(m_ySpeed*0.95f):0;
				
				if(m_ySpeed!=0)
				myTransform.localPosition=tempPoint;
				return;
			}
		}
		myTransform.localPosition=new Vector2(pos.x,pos.y+ydis);

	}
	
	public override void ResetObject ()
	{
		base.ResetObject ();
		m_ySpeed=3000+UnityEngine.Random.Range(-500,500);
	}
	
	public override Rect GetRectOnWorld ()
	{
		// Uses world position and a box half the sprite size; for example, a sprite 100 wide at
		// scale 1 gives a rect 50 wide.
		Vector2 pos=myTransform.position;
		Vector2 scale=myTransform.lossyScale;
		float width=spriteWidth*0.5f*scale.x;
		float height=spriteHeight*0.5f*scale.y;
		
		return new Rect(pos.x-width*0.5f,pos.y-height*0.5f,width,height);
	}
	#endregion
}  
