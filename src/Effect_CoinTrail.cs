/*
 * Drives a pooled coin trail. StartEffect sets up and shows the TrailRenderer on a back sorting
 * layer, ChangBackTeype tweens its lifetime down, and SetColor tints the trail and the halo.
 * ResetObject and Uninstall switch the pool flag and active state, and when FollowStageMove is set
 * they also add or remove the game flow's move-list entry. OverEffect reparents the object to the
 * shared element container and returns it to ObjectFactory after 0.15 seconds.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;

public class Effect_CoinTrail : Effect
{
    public TrailRenderer trailRenderer;
    public SpriteRenderer haloSpriteRenderer;

    private void Awake()
    {
    }

    public override void StartEffect()
    {
        trailRenderer.sortingLayerName = "EffectBack";
        trailRenderer.sortingOrder = -2;
        trailRenderer.time = 1;
        trailRenderer.enabled = true;
    }

    public void ChangBackTeype()
    {
        // Over 0.05 seconds this shrinks the trail lifetime from the 1 second set in StartEffect
        // down to 0.1, so existing segments fade out quickly.
        HOTween.To(trailRenderer, 0.05f, new TweenParms().Prop("time", 0.1f) );
    }

    /// <summary>
    /// 设置颜色
    /// </summary>
    /// <param name="color"></param>
    public void SetColor(Color color)
    {
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        trailRenderer.GetPropertyBlock(block);
        // Clearing after reading drops any earlier per-renderer overrides, so only _TintColor is
        // left in the block.
        block.Clear();
        block.AddColor("_TintColor", color);
        trailRenderer.SetPropertyBlock(block);

        // The halo keeps its own alpha and takes only the RGB of the new color.
        haloSpriteRenderer.color = new Color(color.r, color.g, color.b, haloSpriteRenderer.color.a);
    }

    /// <summary>
    /// 设置材质
    /// </summary>
    /// <param name="mat"></param>
    public void SetMaterial(Material mat)
    {
        trailRenderer.material = mat;
    }

    public override void ResetObject()
    {
        used = true;
        CacheGameObject.SetActive(true);

        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        }
    }

    public override void Uninstall(System.Action onComplete)
    {
        used = false;

        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        }

        CacheGameObject.SetActive(false);

        if (onComplete != null) onComplete();
    }

    public override void OverEffect()
    {
        CacheTranform.parent = MGameMain.GetInstance().elementContainer;

        StartCoroutine(VTools.WaitInvoke(0.15f, delegate()
        {
            ObjectFactory.DeteleObject(this);
        }));
    }
}
