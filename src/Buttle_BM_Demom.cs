/*
 * Bullet drawn with an XSprite. It flies in a straight line, starting at speed 2000, toward an
 * optional target. StartMove registers it with the game flow's move and bullet lists. Bomb removes
 * it from both lists and plays the blast action; the bullet returns to the factory when that
 * action ends, or at once when it leaves the horizontal bounds.
 */
using UnityEngine;

public class Buttle_BM_Demom : Buttle {
	public	XSprite		xsprite;
	public	int			normalAction;
	public	int			bombAction;
	public	Vector2		normalPosition;
	public	Vector2		bombPosition;
	Transform			target;

	Transform			xspriteTransform;

	Vector2		movedirect	=	Vector2.right;

	void Awake () {
		speed	=	2000;
		xspriteTransform	=	xsprite.transform;
		// This handler is subscribed once in Awake; it reacts only when the finished action is the
		// blast.
		xsprite.CallBack_PlayOver	+=	OnXspritePlayOver;
	}

	void OnDrawGizmosSelected () {
		Vector2 nowPosition = (Vector2)Transform.position;
		Vector2 parentScale = (Vector2)Transform.lossyScale;
		float rw = hitRect.x * parentScale.x;
		float	rh = hitRect.y * parentScale.y;
		Gizmos.DrawWireCube ((Vector3)new Vector2 (nowPosition.x, nowPosition.y), (Vector3)new Vector2 (rw, rh));
	}

	public	void	SetTarget (Transform t) {
		target	=	t;
	}

	public override void StartMove ()
	{
		MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
		MGameMain.GetInstance().gameFlow.AddButtleAtSceneButtlesList(this);
		if(target){
			// The bullet aims 100 units above the target's local position; without a target it
			// keeps its current direction.
			movedirect	=	(Vector2)target.localPosition + new Vector2( 0, 100 )- (Vector2)CacheTranform.localPosition;
			movedirect = movedirect.normalized;
		}
		
		xsprite.Action	=	normalAction;
		xspriteTransform.localPosition	=	normalPosition;
		xsprite.Play (false);
	}

	public override void Move (float worldMovedDis)
	{
		// worldMovedDis is ignored; the bullet moves by its own speed and direction each frame.
		CacheTranform.localPosition	+=	(Vector3)movedirect * speed * Time.deltaTime;
		// Leaving x range -200 to 1300 returns the bullet to the factory without the blast.
		if(CacheTranform.localPosition.x < -200 || CacheTranform.localPosition.x > 1300){
			ObjectFactory.DeteleObject(this);
		}
	}

	public override void Bomb ()
	{
		base.Bomb ();
		MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
		MGameMain.GetInstance().gameFlow.RemoveButtleAtSceneButtlesList(this);
		xspriteTransform.localPosition	=	bombPosition;
		xsprite.Action	=	bombAction;
		xsprite.Play (false);
	}
	
	void	OnXspritePlayOver () {
		if (xsprite.Action == bombAction) {
			ObjectFactory.DeteleObject(this);
		}
	}


	public override bool HitTestForBoss (Rect[] bossRect, int bossID)
	{
		// A boss is struck at most once per bullet: its ID is recorded on the first overlapping
		// rect.
		if (destroying == false) {
			if(CheckIsAttacked(bossID) == false) {
				for (int i = 0; i < bossRect.Length; i++) {
					if (VTools.CheckRectIntersect(bossRect[i], GetRectOnWorld())) {
						attackedObjectIDs.Add(bossID);
						if(penetration == false){
							Bomb();
						}
						return true;
					}
				}
			}
		}
		return base.HitTestForBoss (bossRect, bossID);
	}


	public override void ResetObject ()
	{
		base.ResetObject ();
		
		// The direction is reset to rightward so a reused bullet with no target does not keep its
		// old aim.
		movedirect	=	Vector2.right;
	}

	public override void Uninstall (System.Action onComplete)
	{
		target	=	null;
		base.Uninstall (onComplete);
	}
}
