using UnityEngine;

public class TestScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
#if UNITY_EDITOR||UNITY_STANDALONE||UNITY_STANDALONE_WIN
		Debug.Log("BBBBBBBBB");
#endif
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
