/*
 * Repeats a one-shot frame animation. Start sets spr to play once and report to OnTrigger, which
 * schedules replay after a random interval between minInterval and maxInterval, or after
 * minInterval. OnDestroy cancels pending replays.
 */
using UnityEngine;

public class LoopXspEffect : MonoBehaviour, IFrameEvent
{
	public enum PLAY_END_TYPE
	{
		DYNAMICS_INTERVAL,
		CONST_INTERVAL
	}

	public XNSprite spr;

	public float fsp;

	public float minInterval;

	public float maxInterval;

	public PLAY_END_TYPE type;

	private void Start()
	{
		spr.frameEvent = this;
		spr.frameSpeed = fsp;
		spr.playOnce = true;
	}

	public void OnTrigger(object o)
	{
		switch (type)
		{
		case PLAY_END_TYPE.DYNAMICS_INTERVAL:
			Invoke("replay", Random.Range(minInterval, maxInterval));
			break;
		case PLAY_END_TYPE.CONST_INTERVAL:
			Invoke("replay", minInterval);
			break;
		}
	}

	public void OnDestroy()
	{
		CancelInvoke();
	}

	private void replay()
	{
		spr.SequenceFrame = 0;
		spr.Play();
	}
}
