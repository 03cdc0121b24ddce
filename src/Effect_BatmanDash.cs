/*
 * Adds a pulsing ring to the inherited trail; OverEffect stops and hides the ring before the base
 * ending runs.
 */
using UnityEngine;
using System.Collections;

public class Effect_BatmanDash : Effect_MyTrail {
	public SpriteRenderer dashSonic;//蝙蝠加速环
	private Transform dsTransform;
	private IEnumerator dashSonicEnumerator;
	private float dashSonicUsedtime;
	private float a=0.1f;

	public override void StartEffect ()
	{
		base.StartEffect ();
		dsTransform=dashSonic.transform;
		dashSonicUsedtime=0;
		dashSonic.enabled=true;
		dashSonicEnumerator=Coro_DashSonicUpdate();
		StartCoroutine(dashSonicEnumerator);
	}	
	public override void OverEffect ()
	{
		StopCoroutine(dashSonicEnumerator);
		dashSonic.enabled=false;
		base.OverEffect ();
	}
	
	//蝙蝠侠奔跑特效
	IEnumerator Coro_DashSonicUpdate(){
		while(true){
			dashSonicUsedtime+=Time.deltaTime;
			float scale=a*Mathf.Sin(dashSonicUsedtime*50);
			// x and y move opposite each other: with a=0.1, x spans 2.0 to 2.2 while y does the
			// reverse, completing a cycle about every 0.13 s.
			dsTransform.localScale=new Vector3(2+a+scale,2+a-scale,1);
			yield return 0;
		}	
	}
}
