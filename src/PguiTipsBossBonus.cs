/*
 * Unpooled banner that grows its sprite from zero to its authored width, waits, shrinks it back to
 * zero and then destroys its GameObject.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;

public class PguiTipsBossBonus : MonoBehaviour
{
    public UISprite uiSprite;
    public float inDuration = 1.0f;

    public float inDealy = 0.0f;
    public float outDealy = 2.0f;

    public float outDuration = 1.0f;
    public EaseType inEaseType = EaseType.Linear;
    public EaseType outEaseType = EaseType.Linear;

    int spWidth;
    Transform cacheTransform;

    public Transform CacheTransform
    {
        get 
        {
            if (cacheTransform == null)
                cacheTransform = transform;
            return cacheTransform; 
        }
    }

    void Awake()
    {
        uiSprite.enabled = false;
        // Captured once, before StartAnima zeroes the width, so the authored width is the target
        // of every grow tween.
        spWidth = uiSprite.width;
    }

    public void StartAnima()
    {
        uiSprite.width = 0;
        HOTween.To(uiSprite, inDuration,
                   new TweenParms().Prop("width", spWidth).Delay(inDealy).Ease(inEaseType).OnStart(AnimaStart));
        // Both tweens start at the same time and outDealy counts from this call. It must exceed
        // inDealy + inDuration for the grow to finish first; the defaults give 2 against 0 + 1.
        HOTween.To(uiSprite, outDuration,
                   new TweenParms().Prop("width", 0).Delay(outDealy).Ease(outEaseType).OnComplete(AnimaOver));
    }

    private void AnimaStart()
    {
        uiSprite.enabled = true;
    }

    private void AnimaOver()
    {
        Object.Destroy(gameObject);
    }
}
