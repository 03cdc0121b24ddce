/*
 * Holds inspector references to floor, obstacle and background layer prefabs used to build a
 * stage.
 */
using UnityEngine;
/// <summary>
/// 场景用到的所有控制元素装配
/// </summary>
public class StageElementAssembly : MonoBehaviour
{
    public Floor floorPrefabN2D;
    public ObstacleBase[] obstaclePrefabN2D;
    public StageBackgroundLayer[] bglayerPrefabN2D;

}
