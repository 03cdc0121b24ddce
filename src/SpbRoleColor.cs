/*
 * Serializable struct linking a name to a Unity Color and a bar name.
 */
using UnityEngine;

[System.Serializable]
public struct SpbRoleColor
{
    public string name;
    public Color color;
    public string barName;
}
