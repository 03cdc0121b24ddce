using UnityEngine;

using LuaInterface;
/// <summary>
/// 复活资源消耗类型.
/// </summary>
public enum ReviveResourceType{
    /// <summary>
    /// What a revive is paid with.
    /// </summary>
    Diamond,
    RMB
}
