/*
 * Flying item that moves itself in Update instead of scrolling. x changes by flyXSpeed minus the
 * player's speed, and y loops every flyYLoopT seconds along flyYCurve, scaled by flyYA above
 * baseY.
 */
using UnityEngine;

public class Item_FlyItem : ItemBase
{
	public float flyXSpeed;
	
		public float flyYLoopT=1;
	public float flyYA=100;
	public AnimationCurve flyYCurve=AnimationCurve.Linear(0,0,1,1);
	
	float baseY;
	float flyedTime;
	void Update()
	{
		MGameMain main=MGameMain.GetInstance();
	
		if(!main||main.IsGamePause||main.Player==null)
			return;
		
		// The modulo wraps the timer; for example, with a loop of 1 s, 1.2 s evaluates the curve
		// at 0.2.
		flyedTime=(flyedTime+Time.deltaTime)%flyYLoopT;
		
		float zyMove=main.Player.GetNowSpeed();
		Vector3 pos=myTransform.localPosition;
		float x=pos.x+(flyXSpeed-zyMove)*Time.deltaTime;
		float y=baseY+flyYCurve.Evaluate(flyedTime/flyYLoopT)*flyYA;
		
		myTransform.localPosition=new Vector3(x,
			y,
			0);
	}
	public void SetY(float y)
	{
		baseY=y;
	}
	
	public override void ResetObject ()
	{
		base.ResetObject ();
		flyedTime=0;
		// ResetObject takes baseY from the current height; SetY can override it afterwards.
		baseY=myTransform.localPosition.y;
	}
}
