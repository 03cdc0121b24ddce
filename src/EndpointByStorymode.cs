/*
 * Marks an endpoint that scrolls sideways with the world. When OverEffect runs, it stops the
 * animator and tweens the node sprite over half a second from normal size and full opacity to four
 * times larger and fully transparent.
 */
using UnityEngine;

public class EndpointByStorymode : MonoBehaviour,IMoveObject
{
	public SpriteRenderer nodeSprite;
	
	Animator animator;
	GameObject myGameObject;
	
	Transform nodeTransform;
	Color nodeColor;
	
	Transform myTransform;
	
	void Awake()
	{
		animator=GetComponent<Animator>();
		myGameObject=gameObject;
		
		nodeTransform=nodeSprite.transform;
		
		nodeColor=nodeSprite.color;
	}

	public void OverEffect()
	{
		animator.enabled=false;
		iTween.ValueTo(myGameObject,iTween.Hash("from",0.0f,"to",1.0f,"time",0.5f,"easetype",iTween.EaseType.easeInOutQuad,"onupdate","EffectUpdate"));
	}
	void EffectUpdate(float vaule)
	{
		// The tween value runs from 0 to 1, so scale is 1+3v and alpha is 1-v; at v = 0.5 the
		// scale is 2.5 and alpha is 0.5.
		nodeTransform.localScale=Vector3.one*(1+vaule*3);
		
		nodeColor.a=1-vaule;
		nodeSprite.color=nodeColor;
	}
  
	public Transform CacheTranform{
		get{
			if(myTransform==null){
				myTransform=transform;
			}
			return myTransform;
		}
	}
	
	public void Move (float worldMovedDis)
	{
		Vector3 pos=CacheTranform.localPosition;
		CacheTranform.localPosition=new Vector3(pos.x+worldMovedDis,pos.y,pos.z);
	}
}
