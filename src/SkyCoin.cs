/*
 * A score pickup: picking it up counts one stage item and adds 300 to the run score. ResetObject
 * caches this object's transform and the current pet's, picks a random phase between 0 and 10, and
 * overrides rate and strength with 0.1 and 50. SetPos records the start point.
 */
using UnityEngine;
using Holoville.HOTween;

public class SkyCoin : ItemBase {
	public float rate = 0.05f;
	public float strength = 10;
	
	private float _old_x;
	private float _old_y;
	private float sin_angle;
	
	private Transform _tf;
	private Transform _pet_tf;

    public SkyCoin()
        : base()
    {
	}
	
	public override void ResetObject(){
		base.ResetObject();
		_tf = transform;
		_pet_tf = MGameMain.GetInstance().currentPet.transform;
		sin_angle = Random.value*10f;
		rate = 0.1f;
		strength = 50;
	}
	
	public void SetPos(float x,float y){
		_old_x = x;
		_old_y = y;
		_tf.localPosition = new Vector2(x,y);
	}
	
	protected override void SetSize(){
		spriteWidth = 10;
		spriteHeight = 10;
	}
	
	public override void PickItem(){
		base.PickItem();
		gameData.pickStageItemNum++;
		gameData.Once_score+=300;
	}
}
