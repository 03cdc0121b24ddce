using System;

/// <summary>
/// The sprite names a bonus-time bar piece shows outside and during bonus time.
/// </summary>
[Serializable]
public class BonusSliceSpriteState
{
	public string Normal;
	public string Bonus;
}
