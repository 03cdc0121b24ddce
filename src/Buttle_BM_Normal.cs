/*
 * Bullet animated by swapping sprites on a SpriteRenderer at fps frames per second. StartMove
 * starts the looping fly animation and registers with the game flow. Move pushes the bullet along
 * its local x axis and bombs it when it leaves the play bounds. Bomb unregisters it, plays a
 * one-shot blast animation and returns it to the factory after the last blast frame.
 */
using UnityEngine;
using System.Collections;

public class Buttle_BM_Normal : Buttle
{
	public	SpriteRenderer	spriteRenderer;
	public	int		fps = 24;
	public	Sprite[]	flySprites;
	public	Sprite[]	bombSprites;
	
	int		nowFrame;
	float	frameTime;

	void	OnDrawGizmosSelected ()
	{
		Rect	r = GetRectOnWorld ();
		
		Gizmos.DrawWireCube (new Vector2 (r.x + r.width * 0.5f, r.y + r.height * 0.5f), new Vector2 (r.width, r.height));
	}

	public override void StartMove ()
	{
		// With fps 24, each frame lasts about 0.042 s.
		frameTime = 1f / fps;
		StartCoroutine ("Coro_FlyUpdate");
		MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
		MGameMain.GetInstance().gameFlow.AddButtleAtSceneButtlesList(this);
	}

	IEnumerator Coro_FlyUpdate ()
	{
		while (true) {
			spriteRenderer.sprite = flySprites [nowFrame];
			yield return new WaitForSeconds (frameTime);
			// The frame index wraps with modulo; with 4 fly sprites the frames run 0,1,2,3,0 and
			// so on.
			nowFrame = (nowFrame + 1) % flySprites.Length;
		}
	}

	public override void Move (float worldMovedDis)
	{
		// Translate defaults to Space.Self, so the bullet travels along its own rotated x axis.
		Transform.Translate (new Vector2 (speed * Time.deltaTime, 0));
		Vector2	p = (Vector2)Transform.localPosition;
		// The bounds are x from -100 to 1300 and y from -100 to 800.
		if(p.x < -100 || 
			p.x > 1300 || 
			p.y < -100 || p.y > 800){
			Bomb();
		}
	}

	public override void Bomb ()
	{
		base.Bomb ();
		MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
		MGameMain.GetInstance().gameFlow.RemoveButtleAtSceneButtlesList(this);
		// The coroutine is started by its string name, so it can be stopped here by the same name.
		StopCoroutine ("Coro_FlyUpdate");
		// The blast uses its own frame count, starting from the first blast frame.
		nowFrame = 0;
		StartCoroutine ("Coro_BombUpdate");
	}

	IEnumerator Coro_BombUpdate ()
	{
		int count = bombSprites.Length;
		while (nowFrame < count) {
			spriteRenderer.sprite = bombSprites [nowFrame];
			yield return new WaitForSeconds (frameTime);
			nowFrame++;
		}
		// With an empty bombSprites array, the loop is skipped and the bullet is pooled at once.
		ObjectFactory.DeteleObject (this);
	}
	
	public override void ResetObject ()
	{
		base.ResetObject ();
		// The renderer goes back to the first fly frame, since the last blast frame would
		// otherwise still be showing.
		spriteRenderer.sprite	=	flySprites [0];
		nowFrame = 0;
	}
	
	public override bool HitTestForBoss (Rect[] bossRect, int bossID)
	{
		// A boss is struck at most once per bullet: its ID is recorded on the first overlapping
		// rect, and a non-penetrating bullet bombs.
		if (destroying == false) {
			if (CheckIsAttacked(bossID) == false) {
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
}
