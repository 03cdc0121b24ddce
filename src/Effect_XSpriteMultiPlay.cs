/*
 * Extends the single-XSprite player to every XSprite on this object and its children. All of them
 * are started, paused, shown and hidden together with the base sprite. Awake collects their
 * renderers once, at the same indexes as the sprites. Uninstall hides them all before handing off
 * to the base, which calls onComplete.
 */
using UnityEngine;

/// <summary>
/// XSprite多个组合
/// </summary>
public class Effect_XSpriteMultiPlay : Effect_XSpritePlay
{
    XSprite[] xSprites;
    MeshRenderer[] meshRenderers;
    protected override void Awake()
    {
        base.Awake();
        xSprites = GetComponentsInChildren<XSprite>();
        meshRenderers = new MeshRenderer[xSprites.Length];
        for (int i = 0; i < meshRenderers.Length; i++)
        {
            // Index i in both arrays always refers to the same sprite, so the loops below can
            // toggle a renderer and its sprite together.
            meshRenderers[i] = xSprites[i].renderer as MeshRenderer;
        }
    }

    #region 实现父类虚函数
    public override void StartEffect()
    {
        base.StartEffect();
        for (int i = 0; i < xSprites.Length; i++)
        {
            xSprites[i].Play(false);
        }
    }

    public override void OverEffect()
    {
        base.OverEffect();
        for (int i = 0; i < xSprites.Length; i++)
        {
            xSprites[i].Pause();
        }
    }

    public override void ResetObject()
    {
        base.ResetObject();
        for (int i = 0; i < xSprites.Length; i++)
        {
            meshRenderers[i].enabled = true;
            xSprites[i].enabled = true;
        }
    }

    public override void Uninstall(System.Action onComplete)
    {
        for (int i = 0; i < xSprites.Length; i++)
        {
            meshRenderers[i].enabled = false;
            xSprites[i].enabled = false;
        }
        base.Uninstall(onComplete);
    }
    #endregion
}
