/*
 * Stores a boss stage as a ScriptableObject: a boss ID, an array of boss event values, floor
 * positions as plain Vector2 points, and obstacle nodes.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageDataBoss : ScriptableObject
{
    public int bossID;
    [SerializeField]
    public int[] bossEvent;
    [SerializeField]
    public float[][] test;
    /// <summary>
    /// Reads and replaces floorPosition, which holds positions only and no other node data.
    /// </summary>
    public List<Vector2> FloorNodes
    {
        get
        {
            return floorPosition;
        }
        set
        {
            floorPosition = value;
        }
    }

    public List<StageNodeData> ObstacleNodes
    {
        get
        {
            return obstacleNodes;
        }
        set
        {
            obstacleNodes = value;
        }
    }

    [SerializeField]
    private List<Vector2> floorPosition = new List<Vector2>();
    [SerializeField]
    private List<StageNodeData> obstacleNodes = new List<StageNodeData>();

}
