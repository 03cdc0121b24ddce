/*
 * At Start, copies the inspector's sorting layer and order onto this object's renderer, then
 * removes this component; the values stay on the renderer.
 */
using UnityEngine;

public class SetRendererSortingLayer : MonoBehaviour {

	public string sortingLayerName;
	public int sortingOrder;

	void Start () {
		Renderer targetRenderer = renderer;
		targetRenderer.sortingLayerName = sortingLayerName;
		targetRenderer.sortingOrder = sortingOrder;
		Destroy (this);
	}
}
