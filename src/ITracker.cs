using UnityEngine;

/// <summary>
/// A bullet that flies at a target.
/// </summary>
public interface ITracker
{
	void SetTarget(Transform target);
}
