/*
 * Debug key bindings for testing gameplay objects. T applies the assigned buff to the player, O
 * spawns an obstacle and knocks it away, E plays an effect, F5 fires a frozen-ball skill from the
 * current pet, and F7 triggers the skill-name GUI event. Each of the first four keys works only
 * when its field is assigned.
 */
using UnityEngine;

/// <summary>
/// 测试buff
/// </summary>
public class TestBuff : MonoBehaviour
{
	private Transform tempBox;
	public Buff testedBuff;
	public ObstacleBase obs;
	public Effect effect;
	public DSkill_FrozenBall fb;

	public Transform TempBox {
		get {
			if (tempBox == null)
				tempBox = MGameMain.GetInstance ().Player.transform;
			return tempBox;
		}
	}

	void Awake ()
	{
		// The count includes this instance, so any later copy destroys itself while the first one
		// persists across scene loads.
		if (FindObjectsOfType(typeof(TestBuff)).Length > 1)
			Destroy (gameObject);
		else
			DontDestroyOnLoad (gameObject);
	}

	void Update ()
	{
		if (testedBuff != null && Input.GetKeyDown(KeyCode.T)) {
			MGameMain.GetInstance().Player.ApplyBuff(testedBuff);
		}
		if(obs!=null&&Input.GetKeyDown(KeyCode.O)){
			ObstacleBase tempo = Instantiate(obs) as ObstacleBase;
			tempo.transform.parent = TempBox;
			tempo.transform.localScale = Vector3.one;
			// The obstacle is placed 100 units to the right of the role start position, under the
			// player transform.
			tempo.transform.localPosition = MGameMain.GetInstance().roleBebinPosition + Vector2.right*100;
			tempo.BlowFly();
		}
		if (effect != null && Input.GetKeyDown (KeyCode.E)) {
			Effect tempEf =ObjectFactory.CreateObject(effect,MGameMain.GetInstance().effectLayer) as Effect;
			tempEf.transform.localPosition = new Vector3(560,320);
			tempEf.StartEffect();
		}

		if (fb != null && Input.GetKeyDown(KeyCode.F5)) {
			DSkill_FrozenBall temp = ObjectFactory.CreateObject(fb,MGameMain.GetInstance().elementContainer) as DSkill_FrozenBall;
			temp.transform.localPosition = MGameMain.GetInstance().currentPet.GetPostion() + MGameMain.GetInstance().currentPet.firePoint;
			temp.StartSkill(0.1f,null);
		}

		if (Input.GetKeyDown (KeyCode.F7)) {
			GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_ShowSkillName(2);
		}
	}
}
