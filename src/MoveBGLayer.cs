/*
 * Holds fields for a background layer: a sprite, two copy slots, an x value and a move factor.
 */
using UnityEngine;

public class MoveBGLayer : MonoBehaviour
{
	private Transform myTransform;
	public UISprite bgSprite;
	private UISprite copyBGSprite;
	private UISprite copyBGSprite2;
	private float x;
	
	public float moveFactor=1;

}
