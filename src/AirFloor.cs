/*
 * Shows this mask object while at least one caller holds it open: Open and CloseTry keep a use
 * count, and CloseForce resets the count and hides the object at once.
 */
using UnityEngine;

/// <summary>
/// 遮罩层,使用计数器开启/关闭
/// </summary>
public class AirFloor : MonoBehaviour {
	private GameObject myGameObject;
	private int usedNum;
	
	void Awake () {
		// The object starts hidden with a count of zero, so only the first Open makes it visible.
		usedNum = 0;
		myGameObject = gameObject;
		myGameObject.SetActive (false);
	}
	
	public void Open()
	{
		if(usedNum == 0)
		{
			myGameObject.SetActive (true);
		}
		usedNum++;
	}
	
	public void CloseTry()
	{
		usedNum--;
		if(usedNum == 0)
		{
			myGameObject.SetActive (false);
		}
	}
	
	public void CloseForce()
	{
		usedNum = 0;
		myGameObject.SetActive (false);
	}
}
