/*
 * Serializable struct pairing a name string with an icon string.
 */
using UnityEngine;

[System.Serializable]
public struct DpIconName
{
    public string name;
    public string icon;
}
