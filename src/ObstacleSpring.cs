using UnityEngine;

/// <summary>
/// Spring that launches the role once per reset with RoleSpringUpSpeed, refills its jumps, speeds
/// it up and plays a sound. It also advances its own state when the config skips on hit, and an
/// empty override turns off bubbling.
/// </summary>
public class ObstacleSpring : ObstacleBase {
	private bool springUsed;
	
	public override void HitRole (GameCharacter role)
	{
		if (!springUsed) {
			MGameMain gameMain = MGameMain.GetInstance();
			MGameFlow gameFlow = gameMain.gameFlow;
			gameFlow.ObstacleSprungoffRole(role, gameMain.RoleSpringUpSpeed, true);
			PlayAnime();
			springUsed = true;
			role.FullAllJumpNumber();
			role.SpringSpeedUp();
			AudioManager.Instance().Play(AudioIDManager.Single.springAudio);
			if (currentStateConfig.skipType == StateSkipType.HitRole) {
				SetState(currentStateConfig.skipTarget);
			}
		}
	}
	
	public override void ResetObject ()
	{
		base.ResetObject ();
		springUsed = false;
	}

	public override void Bubble ()
	{
	}
}
