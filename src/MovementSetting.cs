using UnityEngine;
/// <summary>
/// 全局移动相关设定
/// </summary>
public class MovementSetting : ScriptableObject
{
    private static MovementSetting single;
    /// <summary>
    /// Loaded lazily from Resources at Setting/Movement and cached until Clear is called.
    /// </summary>
    public static MovementSetting Single
    {
        get
        {
            if (single == null)
            {
                single = Resources.Load<MovementSetting>("Setting/Movement");
            }
            return single;
        }
    }
    /// <summary>
    /// 滑行减速度
    /// </summary>
    public float SlowFallDecay = 0.2f;
    /// <summary>
    /// 滑行下落最高速度
    /// </summary>
    public float SlowFallMaxSpeed = -250;
    /// <summary>
    /// 飞行加速度
    /// </summary>
    public float roleFlyAcceleration = 600;
    /// <summary>
    /// 飞行上界速度
    /// </summary>
    public float roleFlySpeedMax = 320;
    /// <summary>
    /// 飞行时产生惯性
    /// </summary>
    public bool skyFlyUsedInertia;

    /// <summary>
    /// After Clear the next access to Single loads the asset again from Resources.
    /// </summary>
    public void Clear()
    {
        Destroy(single);
        single = null;
    }
}
