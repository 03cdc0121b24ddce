/*
 * Boss entry point that sets looping and scales fps from baseFps before playing.
 */
using UnityEngine;

public class Effect_PlayFrame_Boss : Effect_PlayFrame, IBossEffect
{
    public void StartEffect(bool loop, float speed)
    {
        this.loop = loop;
        fps = Mathf.RoundToInt(baseFps * speed);
        StartEffect();
    }
}
