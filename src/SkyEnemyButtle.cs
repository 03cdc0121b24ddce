/*
 * An enemy bullet that moves by its move velocity times deltaTime and is removed once its local x
 * leaves the range -500 to 1500. Bomb marks it as destroying, takes it off the move and scene
 * bullet lists, spawns its hit effect, and returns it to the object factory.
 */
using UnityEngine;

public class SkyEnemyButtle : SkyNormalButtle {
	
	public FlowSkyState flowsky;

    public SkyEnemyButtle()
        : base()
    {
	}
	
	public override void ResetObject(){
		base.ResetObject();
	}
	
	public override void Move (float worldMovedDis){
		if(Transform.localPosition.x > 1500f || Transform.localPosition.x < -500f){
			NowRemove();
		}else{
			Transform.localPosition += (Vector3)move*Time.deltaTime;
		}
	}
	
	public override void Bomb (){
		destroying = true;
		MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
		MGameMain.GetInstance().gameFlow.RemoveButtleAtSceneButtlesList(this);
		eemt.Bron(bom_ef_id,Transform.position);
		ObjectFactory.DeteleObject(this);
	}
}
