/*
 * Tests ObjectFactory from the keyboard. Key 1 creates an object from the IFactoryObject component
 * on myobject under this transform, key 2 deletes the oldest tracked object, and key 5 clears the
 * pool and the tracking list.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestFactory : MonoBehaviour
{
	public GameObject myobject;
	private List<GameObject> obs;

	// Use this for initialization
	void Start ()
	{
		obs = new List<GameObject> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			GameObject tempGo = ((Component)ObjectFactory.CreateObject ((IFactoryObject)myobject.GetComponent (typeof(IFactoryObject)), transform)).gameObject;
			obs.Add (tempGo);
		}

		// The list is kept in creation order, so index 0 is always the oldest object still
		// tracked.
		if (Input.GetKeyDown (KeyCode.Alpha2) && obs.Count > 0) {
			ObjectFactory.DeteleObject ((IFactoryObject)obs [0].GetComponent (typeof(IFactoryObject)));
			obs.RemoveAt (0);
		}

		if (Input.GetKeyDown (KeyCode.Alpha5)) {
			ObjectFactory.ClearObjectPool ();
			obs.Clear ();
		}
	}
}
