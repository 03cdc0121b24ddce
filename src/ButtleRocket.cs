/*
 * Homing rocket flown along a three-point Bézier curve over useTime seconds. StartMove fixes the
 * start, a random control point and a random end point. While the rocket flies, Update locks onto
 * an unlocked obstacle found in a fixed area and moves the end point onto it. Bomb runs on arrival
 * or on touching an obstacle; it damages obstacles in a circle and scatters food items, and Detele
 * then shortens the trail and pools the rocket after a short delay.
 */
using UnityEngine;
using System;

/// <summary>
/// 火箭
/// </summary>
public class ButtleRocket : Buttle {
	public	float	useTime	=	0.5f;
	public	ParticleSystem	particle;
	public	float	bombradius = 60;
	public	int		createFoodNum = 4;
	public	Effect	soniceWave;
	
	public	float			testTrailTime = 0.5f;
	
	Vector3[]	points;
	Transform	myTransform;
	bool		moved;
	Transform	target;
	float		usedTime;
	TrailRenderer	testTrail;
	bool		testDeleted;
	ParticleSystem	fireParticle;

	void Awake () {
		myTransform = transform;
		testTrail = GetComponent<TrailRenderer>();
		if(particle){
			particle.gameObject.SetActive(false);
		}
	}

	void Update () {
		if (testDeleted) {
			return;
		}
		if (moved) {
			if (target == null) {
				// The search covers the area from the player's start x at y=0 up to (1136, 640),
				// on the GameObstacle layer only.
				Collider2D[] colliderss = Physics2D.OverlapAreaAll(new Vector2(MGameMain.GetInstance().roleBebinPosition.x, 0), new Vector2(1136, 640), 1 << LayerMask.NameToLayer("GameObstacle"));
				int count = colliderss.Length;
				if (count > 0) {
					// The first unlocked obstacle is taken, because min starts huge and the loop
					// breaks on the first match. Setting locked makes other rockets skip that
					// obstacle.
					float	min = 100000000;
					int		index = -1;
					
					for (int j = 0; j < count; j++) {
						ObstacleBase temp = colliderss [j].GetComponent<ObstacleBase> ();
						if (temp != null) {
							if (temp.locked == false) {
								float distance = (temp.transform.position - myTransform.position).sqrMagnitude;
								if (distance < min) {
									target = temp.transform;
									temp.locked = true;
									index = j;
									break;
								}
							}
						}
					}
				}
				
			}
			if (target) {
				// The end point follows the target every frame and is offset to the centre of the
				// target's box collider when it has one.
				points [2] = target.position;
				BoxCollider2D boxCollider = target.collider2D as BoxCollider2D;
				if (boxCollider) {
					points [2] += (Vector3)boxCollider.center;
				}
			}
			
			usedTime += Time.deltaTime;
			// ratio runs from 0 to 1; with useTime 0.5, after 0.25 s the curve parameter is 0.5.
			float ratio = Mathf.Clamp01 (usedTime / useTime);
			Vector3 position = YoyoBezier.DoBenzierForNPoints (ratio, points);
			myTransform.position = position;
			// Clamp01 makes ratio exactly 1 once the flight time is used up, so this equality test
			// fires.
			if (ratio == 1) {
				Bomb ();
				Detele ();
			}
		}
		
	}
	
	void	OnTriggerEnter2D(Collider2D other){
		// After Detele, the rocket ignores further triggers and stops moving until it is reset.
		if (testDeleted) {
			return;
		}
		ObstacleBase c = other.GetComponent<ObstacleBase> ();
		if (c != null) {
			Bomb();
			Detele();
		}
	}

	public override void	Bomb ()
	{
		Effect effect = ObjectFactory.CreateObject(soniceWave, MGameMain.GetInstance().effectLayer) as Effect;
		Transform effectTrans = effect.transform;
		effectTrans.localScale = Vector3.one * 2;
		effectTrans.position = myTransform.position;
		effect.StartEffect ();
		
		// Every obstacle within bombradius receives the hit through the game flow, not only the
		// one touched.
		Collider2D[] colliders = Physics2D.OverlapCircleAll (effectTrans.position, bombradius, 1 << LayerMask.NameToLayer ("GameObstacle"));
		for (int i = colliders.Length - 1; i >= 0; i--) {
			ObstacleBase obj = colliders [i].GetComponent<ObstacleBase> ();
			if (obj) {
				MGameMain.GetInstance().gameFlow.BattleHitObstacle(this, obj);
			}
		}
		
		for (int i = 0; i < createFoodNum; i++) {
			ItemBase item = GameIdManager.CtreateItemFromRuntime(MGameMain.GetInstance(), 5) as ItemBase;
			Transform itemT = item.transform;
			itemT.parent = MGameMain.GetInstance().elementLayer;
			itemT.localScale = Vector3.one;
			// Items are scattered in a square of ±bombradius around the rocket, in local
			// coordinates.
			itemT.localPosition = new Vector3 (myTransform.localPosition.x + UnityEngine.Random.Range (-bombradius, bombradius), myTransform.localPosition.y + UnityEngine.Random.Range(-bombradius, bombradius));
			MGameMain.GetInstance().gameFlow.AddElementOnMoveList(item);
		}
	}

	void Detele ()
	{
		// The trail is shortened so it fades within the 0.15 s before ClearEffect pools the
		// rocket.
		testTrail.time = 0.1f;
		testDeleted = true;
		Invoke ("ClearEffect", 0.15f);
		if (fireParticle) {
			fireParticle.transform.parent = null;
			fireParticle.Stop ();
			Destroy (fireParticle.gameObject, 1);
			fireParticle = null;
		}
	}
	
	void ClearEffect(){
		ObjectFactory.DeteleObject (this);
	}

	public override void StartMove ()
	{
		//起始位置
		points = new Vector3[3];
		points [0] = myTransform.position;
		// The control point lies up to 500 units from the start in a random direction, so each
		// flight bends differently.
		points [1] = points [0] + (Vector3)(UnityEngine.Random.insideUnitCircle * 500);
		// Until a target is found, the end point is a random spot with x in 900–1135 and y in
		// 250–499, because the int Range excludes its upper bound.
		points [2] = new Vector2 (UnityEngine.Random.Range (900, 1136), UnityEngine.Random.Range (250, 500));
		moved = true;
		if (particle) {
			fireParticle = Instantiate (particle) as ParticleSystem;
			fireParticle.transform.parent = myTransform;
			fireParticle.transform.position = particle.transform.position;
			fireParticle.gameObject.SetActive (true);
			fireParticle.Play ();
		}
		testTrail.enabled = true;
	}
	
	public override void ResetObject ()
	{
		base.ResetObject ();
		
		moved = false;
		target = null;
		usedTime = 0;
		// The trail time is restored here because Detele shortened it.
		testTrail.time = testTrailTime;
		testDeleted = false;
	}
	
	public override void Uninstall (Action onComplete)
	{
		testTrail.enabled = false;
		
		base.Uninstall (onComplete);
	}
}
