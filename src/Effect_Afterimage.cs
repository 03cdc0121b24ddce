/*
 * Leaves a trail of player afterimages while running. Each time the total run distance passes the
 * last spawn point by afterimageSpace, it creates a pooled EffectObject_Afterimage. That image
 * shows the player's current mesh and texture at this effect's position and starts its fade.
 * OverEffect stops the spawner and deletes the effect.
 */
using UnityEngine;
using System.Collections;

public class Effect_Afterimage : Effect {
	public EffectObject_Afterimage afterimagePrefab;
	public int afterimageSpace=100;
	public Color afterimageColor=Color.white;
	public float afterimageFadeOutTime=1;
	public string sortingLayer=string.Empty;
	
	private Transform myTransform;
	private GameObject myGameObject;
	private GameData gameData;
	private MGameMain gameMain;
	
	private float lastDis;

	void Awake(){
		myGameObject=gameObject;
		myTransform=transform;
		gameMain=MGameMain.GetInstance();
		gameData=GameData.GetInstance();
	}
	
	public override void StartEffect ()
	{
		// The coroutine is started by name so OverEffect can stop it by the same name.
		StartCoroutine("CoroBurnAffterimage");
	}
	IEnumerator CoroBurnAffterimage(){
		int layer=0;
		MeshFilter meshFilter=gameMain.Player.GetComponent<MeshFilter>();
		Material playerMaterial=gameMain.Player.renderer.material;
		Texture texture=playerMaterial.mainTexture;
		playerMaterial=null;
		while(true){
			// With space 100 and lastDis 0, a spawn happens once the distance exceeds 100 (say
			// 101), and the next only after 201.
			if(lastDis+afterimageSpace< gameData.RunedDistanceAll){
                lastDis=gameData.RunedDistanceAll;
				EffectObject_Afterimage obj=ObjectFactory.CreateObject( afterimagePrefab ,gameMain.effectLayer) as EffectObject_Afterimage;
				Transform objTrans=obj.transform;
				obj.SetPicture(meshFilter.sharedMesh,texture);
				Renderer tmpRenderer=obj.renderer;
				tmpRenderer.sortingLayerName=sortingLayer;
				// Each new image gets a higher sorting order, so newer images draw over older
				// ones.
				tmpRenderer.sortingOrder=layer++;
				objTrans.position=myTransform.position;
				// Copies the player's scale so the ghost matches the player's size.
				objTrans.localScale=gameMain.Player.transform.localScale;
				obj.StartFadeOut(afterimageFadeOutTime,afterimageColor);
			}
			yield return 0;
		}
	}
	
	public override void OverEffect ()
	{
		base.OverEffect ();
		StopCoroutine("CoroBurnAffterimage");
		ObjectFactory.DeteleObject(this);
	}

	public override void ResetObject ()
	{
		used=true;
		myGameObject.SetActive(true);
		if(FollowStageMove)
		    MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
	}

	public override void Uninstall (System.Action onComplete)
	{
		myTransform.localPosition=Vector3.one;
		if(FollowStageMove)
		    MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
		myGameObject.SetActive(false);
		used=false;
        if(onComplete!=null)
            onComplete();
	}
}
