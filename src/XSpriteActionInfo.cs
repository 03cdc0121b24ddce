using System;

/// <summary>
/// One action to play on a sprite: the action id, how many passes (0 loops forever) and a factor
/// on the sprite's base frame speed.
/// </summary>
[Serializable]
public struct XSpriteActionInfo
{
	public int actionID;
	public int loop;
	public float playSpeed;
}
