/*
 * A pooled ghost image. It copies a mesh and texture into its own mesh and material, fades its
 * tint, and scrolls with the stage through the move list. It deletes itself through ObjectFactory
 * once it passes the left edge.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(MeshFilter),typeof(MeshRenderer))]
public class EffectObject_Afterimage : PoolMonoBehaviour,IMoveObject {
	private Transform myTransform;
	private GameObject myGameObject;
	private float nowAlpha;
	private float spriteHalfWidth;
	private Mesh mesh;
	
	private Material mainMaterial;

	void Awake(){
		myTransform=transform;
		myGameObject=gameObject;
		// Each instance gets a private mesh, so SetPicture can overwrite the geometry without
		// touching the source.
		Mesh mesh =new Mesh();
		GetComponent<MeshFilter>().mesh=mesh;
		this.mesh=mesh;
		mainMaterial=renderer.material;
	}
	void OnDestroy(){
		mainMaterial=null;
		mesh=null;	
	}

	#region init
	public void SetPicture(Mesh mesh,Texture texture){
		// The arrays are cloned, so later edits to the source mesh don't alter this snapshot.
		this.mesh.Clear();
		this.mesh.vertices=mesh.vertices.Clone() as Vector3[];
		this.mesh.uv=mesh.uv.Clone() as Vector2[];
		this.mesh.triangles=mesh.triangles.Clone() as int[];
		this.mesh.colors=mesh.colors.Clone() as Color[];
		mainMaterial.mainTexture=texture;
		
		// Half the source width is the off-screen margin that CheckOutScreen uses.
		spriteHalfWidth=mesh.bounds.size.x*0.5f;
	}
	public void StartFadeOut(float time,Color color){
		StartCoroutine( Coro_FadeUpdate(time,color));
	}
	private IEnumerator Coro_FadeUpdate(float time,Color color){
		float speed=1/time;
		
		mainMaterial.color=color;
		nowAlpha=color.a;
		float vaule=0;
		while(vaule<1){
			vaule+=speed*Time.deltaTime;
			// Alpha falls linearly from 0.7 to about 0.35 over the given time, whatever the passed
			// color's alpha; with time 1, the halfway point gives 0.525.
			nowAlpha=0.7f-vaule*0.35f;
			mainMaterial.color=new Color(color.r,color.g,color.b,nowAlpha);
			yield return 0;
		}
	}
	#endregion
		
	#region PoolObject Implements
	public override void ResetObject ()
	{
		myGameObject.SetActive(true);
        used=true;
		MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
	}
	public override void Uninstall (System.Action onComplete)
	{
		StopAllCoroutines();
		used=false;
		myTransform.localPosition = Vector3.zero;
		myGameObject.SetActive(false);
		MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
		if(onComplete!=null){
		    onComplete();
		}
	}
	#endregion
	
	#region PoolMonobehavior Implements
	public override bool Prestrain ()
	{
		return false;
	}
	#endregion
	
	#region
	
	private void CheckOutScreen(){
		// Fires once local x is below minus half the mesh width; a 120-wide mesh is removed below
		// -60.
		if(myTransform.localPosition.x < -spriteHalfWidth)
			ObjectFactory.DeteleObject(myGameObject);
	}
	#endregion

    #region IMoveObject implementation

    public Transform CacheTranform
    {
        get
        {
            if (myTransform == null)
                myTransform = transform;
            return myTransform;
        }
    }

    public void Move(float worldMovedDis)
    {
        Vector3 pos = CacheTranform.localPosition;
        CacheTranform.localPosition = new Vector3(pos.x + worldMovedDis, pos.y, pos.z);
        CheckOutScreen();
    }

    #endregion
}
