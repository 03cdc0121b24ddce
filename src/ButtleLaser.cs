using UnityEngine;

/// <summary>
/// 激光
/// </summary>
public class ButtleLaser : Buttle {
	public	float	duration;

	public override void StartMove ()
	{
		// Ends by timer only; hitting an obstacle does not remove the laser.
		Invoke ("Over", duration);
	}

	void Over(){
		ObjectFactory.DeteleObject (this);
	}

	void	OnTriggerEnter2D(Collider2D other){
		ObstacleBase o = other.GetComponent<ObstacleBase> ();
		if(o){
			MGameMain.GetInstance().gameFlow.BattleHitObstacle(this, o);
		}
	}
}
