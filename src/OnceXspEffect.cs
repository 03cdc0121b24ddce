/*
 * Ends a sprite effect: Start gives spr this component as its frame event receiver and sets its
 * speed, and OnTrigger destroys or deactivates the object according to type.
 */
using System;
using UnityEngine;

public class OnceXspEffect : MonoBehaviour, IFrameEvent
{
	public enum PLAY_END_TYPE
	{
		DESTROY,
		DISABLE
	}

	public XNSprite spr;

	public float fsp;

	public PLAY_END_TYPE type;

	private void Start()
	{
		spr.frameEvent = this;
		spr.frameSpeed = fsp;
	}

	public void OnTrigger(object o)
	{
		switch (type)
		{
		case PLAY_END_TYPE.DESTROY:
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		case PLAY_END_TYPE.DISABLE:
			base.gameObject.SetActive(false);
			break;
		}
	}
}
