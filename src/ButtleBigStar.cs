/*
 * Giant meteor. Once StartMove runs, it slides diagonally from beyond x=0 and y=720 toward a point
 * at the player's start height while its sprite spins. Touching an obstacle reports a hit to the
 * game flow. Reaching the target height triggers Bomb, which detaches the fire trail, plays a
 * blast, scatters random items around the impact and returns the meteor to the factory.
 */
using UnityEngine;

/// <summary>
/// 巨大的流星
/// </summary>
public class ButtleBigStar : Buttle {
	public	float	downSpeed;
	public	float	rotateSpeed;
	public	Transform	starTransform;
	public	ParticleSystem	fireParticle;
	public	ParticleSystem	bombParticle;
    public int createItemNum = 20;
    public int[] fallItemID;
	
	Vector2	rawPoint;
	Vector2	targetPoint;
	Vector2	moveDirect;
	
	Transform		myTransform;
	
	BoxCollider2D	boxCollider;

	bool	moved;
	ParticleSystem	fireParticleObject;
	void Awake () {
		myTransform = transform;
		boxCollider = collider2D as BoxCollider2D;
		//设置位置
		myTransform.position = rawPoint = new Vector2 (-boxCollider.size.x * 0.5f, 720 + boxCollider.size.y * 0.5f);
		
		// The target is x=800 and half a box above the player's start y, so the box's bottom edge
		// ends at that height.
		targetPoint = new Vector2 (800, MGameMain.GetInstance ().roleBebinPosition.y + boxCollider.size.y * 0.5f);
		// The direction is normalized, so downSpeed is measured in units per second along the
		// path.
		moveDirect = (targetPoint - rawPoint).normalized;
	}
	
	void Start () {
		// The particle templates stay disabled; copies made from them are enabled when they are
		// used.
		fireParticle.gameObject.SetActive (false);
		bombParticle.gameObject.SetActive (false);
	}
	
	void Update () {
		if (moved) {
			myTransform.Translate (moveDirect * downSpeed * Time.deltaTime, Space.World);
			starTransform.Rotate (Vector3.forward, rotateSpeed * Time.deltaTime, Space.Self);
			// Only the height is tested, so the blast happens as soon as the centre drops to the
			// target y, whatever its x.
			if (myTransform.position.y <= targetPoint.y) {
				Bomb ();
			}
		}
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		ObstacleBase obj = other.GetComponent<ObstacleBase> ();
		if (obj) {
			MGameMain.GetInstance().gameFlow.BattleHitObstacle(this, obj);
		}
	}
	
	public override void Bomb ()
	{
		MGameMain.GetInstance().ShakeScreen(0.5f);
		// The fire trail is unparented and stopped so its particles can fade for a second after
		// the meteor is pooled.
		fireParticleObject.transform.parent = null;
		fireParticleObject.Stop();
		GameObject.Destroy (fireParticleObject.gameObject, 1);
		fireParticleObject = null;
		
		ParticleSystem bombEffect = Instantiate (bombParticle) as ParticleSystem;
		bombEffect.transform.position = myTransform.position;
		bombEffect.gameObject.SetActive (true);
		bombEffect.Play ();
		GameObject.Destroy (bombEffect.gameObject, 1);
		
        // Items land within ±40% of the collider size around the impact; a box 200 wide gives x
        // offsets in [-80, 80).
        float gapWith = boxCollider.size.x * 0.4f;
        float gapHeight = boxCollider.size.y * 0.4f;
		for (int i = 0; i < createItemNum; i++) {
            // Random.Range with int bounds excludes the upper bound, so each roll picks a valid
            // fallItemID entry.
            ItemBase item = ObjectFactory.CreateObject(MGameMain.GetInstance().resourcesLoader.GetItemPrefab(fallItemID[Random.Range(0, fallItemID.Length)]), MGameMain.GetInstance().elementLayer) as ItemBase;
            Transform itemT = item.transform;
            itemT.localScale = Vector3.one;
			itemT.position = new Vector3 (myTransform.position.x + Random.Range (-gapWith, gapWith), myTransform.position.y + Random.Range(-gapHeight, gapHeight));
			MGameMain.GetInstance().gameFlow.AddElementOnMoveList(item);
		}
		ObjectFactory.DeteleObject (this);
	}

	public override void StartMove ()
	{
		myTransform.position = rawPoint;
		moved = true;
		fireParticleObject = Instantiate (fireParticle) as ParticleSystem;
		Transform fpTran = fireParticleObject.transform;
		fireParticleObject.gameObject.SetActive (true);
		fpTran.parent = myTransform;
		fpTran.position = fireParticle.transform.position;
		fireParticleObject.Play ();
	}
	
	public override void ResetObject ()
	{
		base.ResetObject ();
		moved = false;
	}

}
