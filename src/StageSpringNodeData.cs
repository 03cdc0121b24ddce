/*
 * Serializable spring node: position, id, spring distance, and a movement type with its list of
 * float parameters.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public struct StageSpringNodeData
{
    /// 位置
    public Vector2 pos;
    /// id
    public int id;
    /// 适用弹簧距离
    public int springDistance;
    /// 移动类
    public StageNodeMovementType movementType;
    /// 移动类数据
    public List<float> movenntParam;
}
