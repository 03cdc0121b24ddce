/*
 * Moves this object sideways by the world scroll distance on each call. It keeps y and z, and uses
 * a cached transform.
 */
using UnityEngine;

public class DokodemoDoor : MonoBehaviour,IMoveObject
{
	Transform cacheTransform;
	public Transform CacheTranform{
		get{
			if(cacheTransform==null){
				cacheTransform=transform;
			}
			return cacheTransform;
		}
	}
	
	public void Move (float worldMovedDis)
	{
		Vector3 pos=CacheTranform.localPosition;
		CacheTranform.localPosition=new Vector3(pos.x+worldMovedDis,pos.y,pos.z);
	}
}
