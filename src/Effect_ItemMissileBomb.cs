/*
 * Plays a bomb and a smoke XSprite animation together from frame 0, and ends when the longer of
 * the two would finish. ResetObject and Uninstall switch both renderers and both XSprite
 * components together with the pool flag.
 */
using UnityEngine;

/// <summary>
/// 玉碎带的爆炸特效
/// </summary>
public class Effect_ItemMissileBomb : Effect 
{
    public XSprite bombXprite;

    public XSprite smokeXsprite;

    private Renderer bombRenderer;

    private Renderer smokeRenderer;

	void Awake () 
    {
        bombRenderer = bombXprite.renderer;
        smokeRenderer = smokeXsprite.renderer;
	}
	
    public override void StartEffect()
    {
        bombXprite.SequenceFrame = 0;
        bombXprite.Play(false);
        smokeXsprite.SequenceFrame = 0;
        smokeXsprite.Play(false);

        // Each animation's length is its frame count divided by frameSpeed: 12 frames at 24 and 20
        // frames at 20 give max(0.5, 1) = 1 second.
        float time = Mathf.Max( bombXprite.TotalFrameInCurrentAction/bombXprite.frameSpeed , smokeXsprite.TotalFrameInCurrentAction/smokeXsprite.frameSpeed);
        Invoke("OverEffect", time);
    }

    public override void OverEffect()
    {
        base.OverEffect();

        bombXprite.Pause();
        smokeXsprite.Pause();
        // Cancels the pending timed call in case OverEffect ran early, so it cannot run a second
        // time.
        CancelInvoke("OverEffect");

        ObjectFactory.DeteleObject(this);
    }


    public override void ResetObject()
    {
        used = true;
        bombRenderer.enabled = true;
        bombXprite.enabled = true;
        smokeRenderer.enabled = true;
        smokeXsprite.enabled = true;
    }

    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        bombRenderer.enabled = false;
        bombXprite.enabled = false;
        smokeRenderer.enabled = false;
        smokeXsprite.enabled = false;

        if (onComplete != null) onComplete();
    }
}
