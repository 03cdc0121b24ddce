/*
 * Spins the object each frame by speed degrees per second around dir.
 */
using UnityEngine;

public class RotationAnima : MonoBehaviour
{
	private Transform tf;

	public Vector3 dir = Vector3.forward;

	public float speed = 0.8f;

	private void Start()
	{
		tf = base.transform;
	}

	private void Update()
	{
		tf.Rotate(dir, speed * Time.deltaTime);
	}
}
