/*
 * Prefab references that ShowTutorials copies into Tutorials: finger, textArea and text.
 */
using UnityEngine;


public class TutorialsUI : MonoBehaviour
{
	public GameObject finger;
	public GameObject textArea;
	public BoxCollider mask;
	public UILabel text;
}
