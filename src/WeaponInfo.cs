using System;

/// <summary>
/// A weapon entry of WeaponData; nothing reads its fields.
/// </summary>
[Serializable]
public class WeaponInfo
{
}
