/*
 * Keeps pools of reusable PoolMonoBehaviour copies, keyed by the hash of the prefab each copy was
 * made from. Callers use the static methods, which forward to one shared instance; InitFactory
 * must run first, because CreateObject, ClearObjectPool and GetObjectsCount use that instance
 * without a null check. CreateObject either pops an idle copy or instantiates a new one, then
 * stamps it with the prefab hash, reparents it and calls ResetObject. DeteleObject passes a used
 * copy to its Uninstall and pushes it back onto its stack only when Uninstall's callback runs.
 * ClearObjectPool destroys every idle GameObject and drops the instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// <para>以预设物体的哈希为key，返回某个预设物体的副本的简单工厂类</para>
/// </summary>
public class ObjectFactory {

	private static ObjectFactory single;
	/// <summary>
	/// Maps a prefab hash to a stack of idle copies; copies that are out in use are not held here.
	/// </summary>
	private Dictionary<int,Stack<PoolMonoBehaviour>> objectsPool;
	
	private ObjectFactory() {

	}

	/// <summary>
	/// 初始化工厂
	/// </summary>
	private void Init() {
		objectsPool = new Dictionary<int, Stack<PoolMonoBehaviour>> ();
	}
	
	/// <summary>
	/// 获取一个预制物体副本
	/// </summary>
	/// <returns>工厂对象</returns>
	/// <param name="fo">预制物体</param>
	/// <param name="parent">父节点</param>
	private PoolMonoBehaviour UseSprite(IFactoryObject fo, Transform parent) {
		// The key is the hash of the prefab, not of a copy. It is written into each copy's
		// TypeHash so that UnUsed can find the same stack from the copy later.
		int hash = fo.GetHashCode();

		if (!objectsPool.ContainsKey(hash)) {
			Stack<PoolMonoBehaviour> aPool = new Stack<PoolMonoBehaviour>();
			objectsPool.Add(hash, aPool);
		}
		
		Stack<PoolMonoBehaviour> opool = objectsPool[hash];
		PoolMonoBehaviour fabObj = null;
		// A new copy is instantiated only when this prefab's stack is empty; otherwise the most
		// recently returned copy is reused.
		if(opool.Count==0){
			fabObj = GameObject.Instantiate(fo as PoolMonoBehaviour ) as PoolMonoBehaviour;
			fabObj.TypeHash = hash;
			fabObj.Transform.parent = parent;
		}else{
			fabObj = opool.Pop();
			// The parent is assigned only when it differs from the copy's current parent.
			if(fabObj.Transform.parent != parent){
				fabObj.Transform.parent = parent;
			}
		}
		// Both fresh and reused copies are reset, so callers always get an object in its starting
		// state.
		fabObj.ResetObject();
		return fabObj;
	}


	/// <summary>
	/// 把gameobj添加到对象池
	/// </summary>
	/// <param name="fo">要添加的工厂类对象</param>
	private void UnUsed(IFactoryObject fo){
		// Only objects that report themselves as used go back to the pool. The push waits for
		// Uninstall's callback, so the object is off the stack until uninstalling completes; if
		// the key was removed in the meantime, the object is not pushed.
		if (fo.IsUsed ()) {
			int hash = fo.TypeHash;
			fo.Uninstall (()=>{
				if(objectsPool.ContainsKey(hash)){
					objectsPool[hash].Push(fo as PoolMonoBehaviour);
				}
			});
		}
	}
	
	/// <summary>
	/// 销毁对象池中的所有GameObject
	/// </summary>
	private void DestroyAllObject(){

		Dictionary<int, Stack<PoolMonoBehaviour>>.Enumerator ide = objectsPool.GetEnumerator ();
		// The keys are copied into an array and removed after enumeration ends, because a .NET
		// Dictionary may not be modified while its enumerator is running.
		int[] hashs = new int[objectsPool.Keys.Count];
		int index = 0;
		while (ide.MoveNext ()) {
			hashs[index]= ide.Current.Key;
			index++;
			Stack<PoolMonoBehaviour> monoPool = ide.Current.Value;
			// i keeps the starting count, so the loop pops and destroys exactly that many copies.
			for (int i=monoPool.Count,j = 0; j<i; j++) {
				Object.Destroy((monoPool.Pop() as MonoBehaviour).gameObject);
			}
		}
		ide.Dispose ();
		for (int i = 0; i<hashs.Length; i++) {
			objectsPool.Remove(hashs[i]);
		}
		hashs = null;
		// After the copies are destroyed, unused assets are unloaded and a garbage collection is
		// forced.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	private int  GetAllObjectNum(){
		Dictionary<int, Stack<PoolMonoBehaviour>>.Enumerator ide = objectsPool.GetEnumerator();
		int  count = 0;
		while (ide.MoveNext()) {
			count += ide.Current.Value.Count;
		}
		ide.Dispose ();
		return count;
	}


	public static void InitFactory(){
		if (single == null) {
			single = new ObjectFactory ();
		}
		// Init runs on every call, so calling InitFactory again replaces the dictionary with an
		// empty one without destroying copies held in the old one.
		single.Init();
	}
	
	public static  PoolMonoBehaviour CreateObject(IFactoryObject fo, Transform parent){
		return single.UseSprite(fo, parent);
	}

	public static PoolMonoBehaviour CreateObject(GameObject g, Transform parent) {
		// The component is looked up by the interface type. A GameObject without such a component
		// raises a SystemException carrying its name.
		IFactoryObject fo = g.GetComponent(typeof(IFactoryObject)) as IFactoryObject;
		if (fo == null) {
			throw new System.SystemException("错误:传入对象" + g.name + "没有实现IFactoryObject接口的组件");
		}
		return CreateObject(fo, parent);
	}

	public static void DeteleObject(IFactoryObject fo) {
		// Returning an object does nothing when the factory has not been initialised or has been
		// cleared.
		if (single != null) {
			single.UnUsed(fo);
		}
	}
	
	public static void DeteleObject(GameObject g){
		IFactoryObject fo = g.GetComponent(typeof(IFactoryObject)) as IFactoryObject;
		if (fo == null) {
			throw new System.SystemException("错误:传入对象" + g.name + "没有实现IFactoryObject接口的组件");
		}
		DeteleObject (fo);
	}

	public static void ClearObjectPool(){
		single.DestroyAllObject ();
		single = null;
	}

	public static int GetObjectsCount(){
		return single.GetAllObjectNum ();
	}
}
