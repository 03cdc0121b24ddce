/*
 * Asset data holding two arrays, one of WeaponInfo and one of WeaponUnityInfo entries.
 */
using UnityEngine;

public class WeaponData : ScriptableObject
{
    public WeaponInfo[] weaponInfos;
    public WeaponUnityInfo[] weaponUnityInfos;
}
