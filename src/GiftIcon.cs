/*
 * Holds the sprite and time label that Main's gift countdown uses.
 */
using UnityEngine;
public class GiftIcon : UnityEngine.MonoBehaviour
{
	public XNSprite icon;
	public UILabel time;
}
