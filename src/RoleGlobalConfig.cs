using UnityEngine;

/// <summary>
/// 角色全局配置参数.
/// </summary>
public struct RoleGlobalConfig {
    /// <summary>
    /// 杀敌连击中连击剩余时间.
    /// </summary>
    public float killComboMaxTime;

    /// <summary>
    /// 连击奖励叠加几率.
    /// </summary>
    public float killComboRewardSuperposeProb;

    /// <summary>
    /// 飞行额外奖励系数.
    /// </summary>
    public float flyBonusDistanceForMetre;
}
