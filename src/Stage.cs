/*
 * Holds one level's layout on a scene object. It keeps lists of StageNode entries for floors, air
 * floors, obstacles and items, plus a list of event values, a heart position, and background,
 * theme and speed settings. The lists are private serialized fields exposed through properties, so
 * they are saved with the object but are not drawn by the default Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Marked serializable so lists of it are saved inside Stage. Each node stores its own position,
/// id, spring distance and movement values, and none of them are checked here.
/// </summary>
[System.Serializable]
public class StageNode
{
    public Vector3 pos;
    public int id;

    public int springDistance;
    
    public StageNodeMovementType movementType;
    public List<float> movenntParam;
}

public class Stage : MonoBehaviour
{
    [HideInInspector]
    [SerializeField]
    private Vector3 heartNode;
    /// <summary>
    /// The setter replaces the whole list. The fields start as empty lists, so a getter returns
    /// null only after null has been assigned.
    /// </summary>
    public List<StageNode> FloorNodes
    {
        get
        {
            return floorNodes;
        }
        set
        {
            floorNodes = value;
        }
    }

    public List<StageNode> AirfloorNodes
    {
        get
        {
            return airfloorNodes;
        }
        set
        {
            airfloorNodes = value;
        }
    }

    public List<StageNode> ObstacleNodes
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

    public List<StageNode> ItemNodes
    {
        get
        {
            return itemNodes;
        }
        set
        {
            itemNodes = value;
        }
    }

    public List<float> EventNodes
    {
        get
        {
            return eventNodes;
        }
        set
        {
            this.eventNodes = value;
        }
    }

    public Vector3 HeartNode
    {
        get
        {
            return heartNode;
        }
        set
        {
            heartNode = value;
        }
    }
    /// <summary>
    /// Stage滚动速度加成。
    /// </summary>
    public float stageAddedSpeed;
    public StageBackgroundType backgroundType;
    public int backgroundId;


    [SerializeField]
    [HideInInspector]
    private List<StageNode> floorNodes = new List<StageNode>();
    [SerializeField]
    [HideInInspector]
    private List<StageNode> airfloorNodes = new List<StageNode>();
    [SerializeField]
    [HideInInspector]
    private List<StageNode> obstacleNodes = new List<StageNode>();
    [SerializeField]
    [HideInInspector]
    private List<StageNode> itemNodes = new List<StageNode>();
    [SerializeField]
    [HideInInspector]
    private List<float> eventNodes = new List<float>();

    /// <summary>
    /// Defaults to 1, while StageData.themeID has no initializer.
    /// </summary>
    public int themeID = 1;
}
