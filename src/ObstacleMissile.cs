/*
 * Missile obstacle that reacts to each kind of role contact, can fall off the screen when stamped,
 * and may show a warning line with a looping sound before it arrives. SetPosition creates the line
 * at x 1136, level with the missile's middle, and Move removes it once the missile reaches that x.
 * Uninstall cleans up whichever of the line and the sound is still active.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ObstacleMissile : ObstacleBase {
	public bool openWarningLine;
	public float dropSpeed = 1000;
	
	private Effect effectWarningLine;
	private bool openedWarningLine;
	private bool playedWarningSound;
	
	protected override void HitRoleHandle(HitTestHandle handle, GameCharacter role, Direction direction) {
		// With power state slot 5 active, the missile is knocked away. The exception is when
		// gravity is open and the contact is a bounce or a trample; those cases fall through to
		// the normal handling below.
		if (role.powerStateArray[5] != 0 && 
		    (!role.GravityOpening() || (handle != HitTestHandle.BounceRole && handle != HitTestHandle.Trample))) {
			BlowFly();
			return;
		}
		MGameMain mgMain = MGameMain.GetInstance();
		MGameFlow gameFlow = mgMain.gameFlow;
		switch (handle) {
			case HitTestHandle.AttackRole:
			if (IsBubble()) {
				// Coins drop from the top of the missile, half its height above its position.
				gameFlow.FallCoinForObstacle(myTransform.position + new Vector3(0, size.y * 0.5f), obstacleID);
				Damage(false);
			}
			else {
				gameFlow.ObstacleAttackRole(role, this);
			}
			break;
			case HitTestHandle.Trample:
			// A quick-fall stamp uses its own sprung-off handler and passes true to Drop.
			if (role.IsQuickFall()) {
				gameFlow.ObstacleSprungoffRoleForQuickFall(role, myTransform.position + new Vector3(0, size.y * 0.5f), obstacleID);
				Drop(true);
			}
			else {
				if (IsBubble()) {
					gameFlow.FallCoinForObstacle(myTransform.position + new Vector3(0, size.y * 0.5f), obstacleID);
				}
				gameFlow.ObstacleSprungoffRole(role, mgMain.RoleKillUpSpeed, false);
				Drop(false);
			}
			break;
			case HitTestHandle.StemRole:
			if (IsBubble()) {
				gameFlow.FallCoinForObstacle(myTransform.position + new Vector3(0, size.y * 0.5f), obstacleID);
				Damage(false);
			}
			else if (!role.IsStealthing && !role.IsSouling)
				gameFlow.ObstacleStemRole(role, this);
			break;
			case HitTestHandle.BounceRole:
			if (direction == Direction.Up) {
				gameFlow.ObstacleSprungoffRole(role, mgMain.RoleKillUpSpeed, false);
			}
			else if (direction == Direction.Down) {
				gameFlow.ObstacleBounceRole(role, this);
			}
			if (IsBubble()) {
				gameFlow.FallCoinForObstacle(myTransform.position + new Vector3(0, size.y * 0.5f), obstacleID);
			}
			Damage (false);
			break;
		}
	}
	
	/// <summary>
	/// Takes the missile out of the movement list, applies damage, plays the stamp sound, tips it
	/// 90 degrees and lets it fall.
	/// </summary>
	private void Drop(bool quickFallKick) {
		MGameMain.GetInstance().gameFlow.RemoveElementOnMovementStageList(this);
		DamageHandle(quickFallKick);
		AudioManager.Instance().Play(AudioIDManager.Single.stampBirdAudio);
		StartCoroutine(Coro_Drop());
		HOTween.To(myTransform, 0.025f, new TweenParms().Prop("localRotation", Quaternion.Euler(0, 0, 90)));
	}
	
	private IEnumerator Coro_Drop() {
		while (true) {
			// At dropSpeed 1000 and a 0.02 s frame the missile falls 20 units; it is deleted once
			// it is below y -200.
			myTransform.localPosition += new Vector3(0, -dropSpeed * Time.deltaTime);
			if (myTransform.localPosition.y < -200) {
				break;
			}
			yield return 0;
		}
		ObjectFactory.DeteleObject(this);
	}
	
	public override void SetPosition (Vector3 pos)
	{
		base.SetPosition(pos);
		if (openWarningLine) {
			MGameMain gameMain = MGameMain.GetInstance();
			effectWarningLine = ObjectFactory.CreateObject(gameMain.warningLineEffect, gameMain.effectLayer) as Effect;
			effectWarningLine.CacheTranform.localPosition = new Vector2(1136, pos.y + size.y * 0.5f);
			effectWarningLine.StartEffect();
			openedWarningLine = true;
			AudioManager.Instance().PlayLoop(AudioIDManager.Single.warningLineAudio, true);
			// Tracked separately from the line, so Uninstall stops the loop only if it is still
			// playing.
			playedWarningSound =true;
		}
	}
	
	public override void Move (float worldMovedDis)
	{
		base.Move (worldMovedDis);

		if (openedWarningLine) {
			if (CacheTranform.localPosition.x <= 1136f) {
				ObjectFactory.DeteleObject(effectWarningLine);
				effectWarningLine = null;
				openedWarningLine = false;
				AudioManager.Instance().StopLoop(AudioIDManager.Single.warningLineAudio);
				playedWarningSound = false;
			}
		}
	}
	
	public override void ResetObject ()
	{
		base.ResetObject ();
		openedWarningLine = false;
	}
	
	public override void Uninstall (System.Action onComplete)
	{
		if (effectWarningLine) {
			ObjectFactory.DeteleObject(effectWarningLine);
			effectWarningLine = null;
			openedWarningLine = false;
		}
		if (playedWarningSound) {
			AudioManager.Instance().StopLoop(AudioIDManager.Single.warningLineAudio);
			playedWarningSound = false;
		}
		base.Uninstall(onComplete);
	}
}
