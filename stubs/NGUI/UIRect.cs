// Stand-in for NGUI's UIRect: the base of widgets and panels, with cached transform and game object
// and the Awake/Start→OnStart lifecycle that the project's widgets override.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public GameObject cachedGameObject { get { return gameObject; } }

	public Transform cachedTransform { get { return transform; } }

	protected virtual void Awake () {}

	protected void Start ()
	{
		OnStart();
	}

	protected virtual void OnStart () {}
}
