/*
 * Serializable pair of a float time and a Vector3 of scales for a scale animation.
 */
using UnityEngine;
[System.Serializable]
public struct ScaleAnimaParms{
    public float time;
    public Vector3 scales;
}
