/*
 * Spawns a burst of items that drop into a formation. Awake records each child's local position as
 * a slot and destroys the children. StartFall tweens the group along its path and creates one item
 * per slot at random offsets above the group, yielding a frame after every five items. After
 * secondStartTimer, Update sweeps a line rightward at speed and tweens each slot it passes onto
 * the next item. Finished items move to the element container and move list, and the group
 * destroys itself once all of them have landed.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

using System.Collections.Generic;

public class ItemFallGroup : MonoBehaviour
{
	public float speed=50;
	
	public Vector3[] path;
	
	public float firstTime=0.5f;
	
	public float secondStartTimer=0.3f;
	
	public float secondTime=0.25f;
	
	Vector2[] targetPosition;
	
	Transform cacheTransform;
	
	List<Vector2> needBuildPosition;
	
	List<ItemBase> items;
	
	float nowX;
	
	void Awake ()
	{
		cacheTransform=transform;
		targetPosition=new Vector2[cacheTransform.childCount];
		items=new List<ItemBase>();
		for(int i=0;i<targetPosition.Length;i++){
			targetPosition[i]=cacheTransform.GetChild(i).localPosition;
			Destroy(cacheTransform.GetChild(i).gameObject);
		}
	}
	
	public void StartFall()
	{
		
		StartCoroutine(CoroFall());
	}
	
	IEnumerator CoroFall()
	{
		needBuildPosition=new List<Vector2>(targetPosition);
		
		for(int i=0;i<path.Length;i++){
			// Offsets each path point by the group's current position, so the path is relative to
			// where the group starts.
			path[i]+=cacheTransform.localPosition;
		}
		
		HOTween.To(cacheTransform,firstTime,new TweenParms().Prop("localPosition",new PlugVector3Path(path,PathType.Linear)));
		
		int created=0;
		for(int i=0;i<targetPosition.Length;i++){

			items.Add(ObjectFactory.CreateObject(MGameMain.GetInstance().resourcesLoader.GetItemPrefab(0),cacheTransform)as ItemBase);
			// Items start 100 to 200 above the group origin and up to 30 to either side, and stay
			// inactive until they land.
			items[i].CacheTranform.localPosition=new Vector2(UnityEngine.Random.Range(-30,30),UnityEngine.Random.Range(100,200));
			items[i].isActived=false;
			created++;
			if(created%5==0)
				yield return 0;
		}
	}
	float _time;
	
	int completed;
	void Update()
	{
		_time+=Time.deltaTime;
		if(_time>secondStartTimer)
		{
			float zyMove=Time.deltaTime*speed;
			nowX+=Time.deltaTime*speed;
			// Iterating backward lets RemoveAt drop passed slots without skipping any.
			for(int i=needBuildPosition.Count-1;i>=0;i--){
				Vector2 pos=needBuildPosition[i];
				if(pos.x<=nowX){
					
					// Items take slots in creation order, at the index equal to the number of
					// slots already taken. For example, with 10 items and 7 slots left, items[3]
					// is picked.
					ItemBase targetItem=items[items.Count-needBuildPosition.Count];

					// The random delay is subtracted from the tween time, so every item lands
					// within secondTime.
					float delay=UnityEngine.Random.Range(0,secondTime*0.5f);

					HOTween.To(targetItem.CacheTranform,secondTime-delay,new TweenParms().Prop("localPosition",(Vector3)needBuildPosition[i]).Ease(EaseType.EaseOutBack).Delay(delay).OnComplete(()=>{
						completed++;
						
						targetItem.CacheTranform.parent=MGameMain.GetInstance().elementContainer;
						MGameMain.GetInstance().gameFlow.AddElementOnMoveList(targetItem);
						targetItem.isActived=true;
						
						if(completed==items.Count){
							Destroy(gameObject);
						}

					}));
					needBuildPosition.RemoveAt(i);
					
				}
			}
			// Items that have no slot yet drift right along with the sweep line.
			for(int i=(items.Count-needBuildPosition.Count);i<items.Count;i++){
				items[i].CacheTranform.localPosition+=Vector3.right*zyMove;
			}
		}
	}
}
