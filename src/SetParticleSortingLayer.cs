/*
 * At Start, copies the inspector's sorting layer name and order onto this object's particle
 * renderer.
 */
using UnityEngine;

public class SetParticleSortingLayer : MonoBehaviour {

	public string sortingLayerName;
	public int sortingOrder;

	void Start () {
		particleSystem.renderer.sortingLayerName = sortingLayerName;
		particleSystem.renderer.sortingOrder = sortingOrder;
	}
}
