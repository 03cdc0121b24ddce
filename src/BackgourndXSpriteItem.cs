/*
 * At start, copies ActionID into the required XSprite's Action, then removes itself.
 */
using UnityEngine;

[ExecuteInEditMode()]
[RequireComponent(typeof(XSprite))]
public class BackgourndXSpriteItem : MonoBehaviour
{
    public int ActionID = 0;

	// Use this for initialization
	void Start()
    {
        GetComponent<XSprite>().Action = ActionID;
        Destroy(this);
	}
}
