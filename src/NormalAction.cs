using System;

/// <summary>
/// An idle action of a pet, picked by weight (prob) and played at speed.
/// </summary>
[Serializable]
public class NormalAction
{
	public int actionID;
	public float prob;
	public float speed;
}
