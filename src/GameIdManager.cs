/*
 * Keeps two-way maps between string ids and integer orders in static dictionaries shared by all
 * callers, one pair for items and one for obstacles. CtreateItemFromRuntime turns a stored item
 * order back into an item instance.
 */
using UnityEngine;
using System.Collections.Generic;
///<summary>
///游戏的物品ID全局管理器
/// 
///</summary>
public class GameIdManager
{
	public static Dictionary<string,int> itemIdToOrder=new Dictionary<string, int>();
	public static Dictionary<int,string> itemOrderToID = new Dictionary<int, string>();
	public static Dictionary<string,int> obstacleIdToOrder=new Dictionary<string, int>();
	public static Dictionary<int,string> obstacleOrderToID = new Dictionary<int, string>();
	
	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so each id and each order can be registered once
	/// until Clear is called.
	/// </summary>
	public static void AddItem(string id,int order)
	{
		itemIdToOrder.Add(id,order);
		itemOrderToID.Add(order,id);
	}
	
	public static void Clear()
	{
		itemIdToOrder.Clear();
		itemOrderToID.Clear();
		obstacleIdToOrder.Clear();
		obstacleOrderToID.Clear();
	}
	
	public static ItemBase CtreateItemFromRuntime(MGameMain gameMain,int saveOrder)
	{
		// Throws KeyNotFoundException if saveOrder was never added with AddItem.
		string id = itemOrderToID[saveOrder];
		
		ItemBase pre = gameMain.resourcesLoader.GetItemPrefab(id);
		if(null == pre)
		{
			Debug.Log("物品不存在，ID："+id);
		}	
		
		ItemBase item = (ItemBase) ObjectFactory.CreateObject(pre,gameMain.elementLayer);
		item.itemID = id;
		
		return item;
	}
	
	public static void AddObstacle(string id,int order)
	{
		obstacleIdToOrder.Add(id,order);
		obstacleOrderToID.Add(order,id);
	}
}
