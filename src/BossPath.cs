using System;

/// <summary>
/// The Resources path of a boss prefab.
/// </summary>
[Serializable]
public class BossPath
{
	public string bossPath;
}
