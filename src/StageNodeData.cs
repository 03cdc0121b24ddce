using UnityEngine;
using System.Collections.Generic;
/// 节点类
[System.Serializable]
public struct StageNodeData
{
    /// 位置
    public Vector2 pos;
    /// id
    public int id;
    /// 组id
    public int group;
    /// 移动类
    public StageNodeMovementType movementType;
    /// 移动类数据
    public List<float> movenntParam;
}
