using System;
using UnityEngine;

/// <summary>
/// A prefab and how many copies MGameMain puts into the ObjectFactory's pool while loading.
/// </summary>
[Serializable]
public class PrecreateObject
{
	public GameObject gameObject;
	public int count;
}
