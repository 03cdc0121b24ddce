/*
 * Finds the horizontal point list stored for a sprite in a FloorData asset. Single loads that
 * asset from Resources under the name "FloorData" and caches it after the first load.
 */
using UnityEngine;

public class FloorData : ScriptableObject
{
  
	public static FloorData Single
    {
        get
        {
            if (single == null)
            {
                single = (FloorData)Resources.Load<FloorData>("FloorData");
            }
            return single;
        }
    }
    public OneFloorData[] floorDatas;

    private static FloorData single;

    /// <summary>
    /// Scans the entries in order and returns the points of the first entry whose sprite matches.
    /// No match gives an empty array, not null.
    /// </summary>
    public static Vector2[] GetHorizontalPointsForSprite(Sprite sp)
    {
        for (int i = 0; i < FloorData.Single.floorDatas.Length; i++)
        {
            if (FloorData.Single.floorDatas[i].sprite.Equals(sp))
            {
                return FloorData.Single.floorDatas[i].horizontalPoints;
            }
        }
        return new Vector2[0];
    }
}
