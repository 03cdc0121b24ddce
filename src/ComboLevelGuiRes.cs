/*
 * Serializable struct pairing a sprite name string with a UIFont asset.
 */
using System;
using UnityEngine;

[System.Serializable]
public struct ComboLevelGuiRes
{
    public string comboSpriteName;
    public UIFont comboFont;
}
