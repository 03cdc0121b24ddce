/*
 * Asset data listing a stage's background prefab names plus its coin and diamond background names.
 */
using UnityEngine;

public class StageBackgroundInfo : ScriptableObject
{
    public string[] backgroundPrefabNames;
    public string coinBGPrefabNames;
    public string diamondBGPrefabName;
}
