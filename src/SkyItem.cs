/*
 * Sky-mode item whose hit box comes from HitSize and HitCenter scaled by lossyScale. On pickup it
 * sends skyItemID in the sky-mode gain event.
 */
using UnityEngine;

public class SkyItem : ItemBase
{

	public Vector2 HitSize;
	public Vector2 HitCenter;
	
	public int skyItemID;

	public override 
	Rect GetRectOnWorld ()
	{
		Vector2 scale=myTransform.lossyScale;
		Vector2 pos=myTransform.position;
		// The center offset is scaled too; for example, a center of (0, 10) at scale 2 moves the
		// box 20 up.
		Vector2 fixedHit=new Vector2(HitCenter.x*scale.x,HitCenter.y*scale.y);
		pos+=fixedHit;

		float width=HitSize.x*scale.x;
		float height=HitSize.y*scale.y;
		return new Rect(pos.x-width*0.5f,pos.y-height*0.5f,width,height);
	}
	
	protected override void ActivateFunction ()
	{
		base.ActivateFunction ();
		GameEventCanter.GetInstance().TriggerEvent_SkyMode_GainItem(skyItemID);
	}

	void OnDrawGizmosSelected()
	{
		Vector2 scale=transform.lossyScale;
		// Draws the same box as GetRectOnWorld, in world space.
		Gizmos.DrawWireCube((Vector3)((Vector2)Transform.position+new Vector2(HitCenter.x*scale.x,HitCenter.y*scale.y)),new Vector3(HitSize.x*scale.x,HitSize.y*scale.y,0));
	}
}
