/*
 * Pairs an array of path points with a float time for one enemy move.
 */
using UnityEngine;
public struct EnemyMove
{
    public float use_time;
    public Vector3[] path;
}
