/*
 * Cannon that swallows the role on first contact and hides it for fireTime seconds. It then puts
 * the role back at its start x and height 300, flashes the screen white from 1 to 0 over half a
 * second, and applies connonBuff if one is set.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ObstacleCannon : ObstacleBase {
	public Buff connonBuff;
	public int indexOfLvUpItemTimeArray;
	
	private bool fired;
	private GameCharacter player;
	
	public float fireTime = 0.5f;

	public override void HitRole (GameCharacter role)
	{
		if (!fired) {
			fired = true;
			xSprite.Play(false);
			player = role;
			role.Visble(false);
			StartCoroutine(FireButtle());
		}
	}
	
	private IEnumerator FireButtle () {
		yield return new WaitForSeconds(fireTime);
		MGameMain gameMain = MGameMain.GetInstance();
		player.CacheTransform.localPosition = new Vector2(gameMain.roleBebinPosition.x, 300);
		player.Visble(true);
		gameMain.effScreenWhiteBackForRole.Value = 1;
		HOTween.To(gameMain.effScreenWhiteBackForRole, 0.5f, new TweenParms().Prop("Value", 0));
		if (connonBuff != null) {
			player.ApplyBuff(connonBuff);
		}
		xSprite.CallBack_PlayOver = null;
	}
	
	protected override void CheckOutScreen () {
		// The off-screen check is skipped once fired, so the base check runs only before the role
		// is swallowed.
		if (!fired) {
			base.CheckOutScreen ();
		}
	}

	public override void ResetObject ()
	{
		base.ResetObject ();
		fired = false;
	}

	public override void Bubble ()
	{
	}
}
