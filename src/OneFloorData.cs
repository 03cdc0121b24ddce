/*
 * Serializable floor entry that pairs a sprite with an array of horizontal points.
 */
using UnityEngine;

/// 地板类
[System.Serializable]
public struct OneFloorData
{
    public Sprite sprite;           //地板的图片显示
    public Vector2[] horizontalPoints;  
}
