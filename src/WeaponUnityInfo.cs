using System;

/// <summary>
/// A weapon's bullet speed and its delay before the first shot.
/// </summary>
[Serializable]
public class WeaponUnityInfo
{
	public float battleSpeed;
	public float fireBeginTime;
}
