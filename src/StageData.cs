/*
 * Stores a level layout as a ScriptableObject asset, with the same groups as Stage. It uses
 * StageNodeData entries, StageSpringNodeData for obstacles and a Vector2 heart position. Each
 * property reads or replaces a private serialized list that starts empty. The fields are hidden
 * from the default Inspector but are still saved in the asset.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageData : ScriptableObject
{
    public List<StageNodeData> FloorNodes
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

    public List<StageNodeData> AirfloorNodes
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

    /// <summary>
    /// Only the obstacle list uses StageSpringNodeData; the other node lists use StageNodeData.
    /// </summary>
    public List<StageSpringNodeData> ObstacleNodes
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

    public List<StageNodeData> ItemNodes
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

    /// <summary>
    /// This is two-dimensional, unlike Stage.HeartNode, which is a Vector3. Converting from that
    /// Vector3 drops z, and converting back sets z to 0.
    /// </summary>
    public Vector2 HeartNode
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

    public float stageAddedSpeed;
    public StageBackgroundType backgroundType;
    public int backgroundId;
    /// <summary>
    /// Has no initializer, so a newly created asset starts at 0.
    /// </summary>
    public int themeID;


    [SerializeField]
    [HideInInspector]
    private Vector2 heartNode;
    [SerializeField]
    [HideInInspector]
    private List<StageNodeData> floorNodes = new List<StageNodeData>();
    [SerializeField]
    [HideInInspector]
    private List<StageNodeData> airfloorNodes = new List<StageNodeData>();
    [SerializeField]
    [HideInInspector]
    private List<StageSpringNodeData> obstacleNodes = new List<StageSpringNodeData>();
    [SerializeField]
    [HideInInspector]
    private List<StageNodeData> itemNodes = new List<StageNodeData>();
    [SerializeField]
    [HideInInspector]
    private List<float> eventNodes = new List<float>();
    
    
}
