/*
 * Plays a warning line's sprite animation on start. Reset and uninstall toggle the object's active
 * state and the used flag for pooling.
 */
using UnityEngine;

public class Effect_WarningLine : Effect {

    public XSprite xSprite;

    public override void StartEffect()
    {
        xSprite.Play(true);
    }

    public override void ResetObject()
    {
        CacheGameObject.SetActive(true);
        used = true;
    }

    public override void Uninstall(System.Action onComplete)
    {
        CacheGameObject.SetActive(false);
        used = false;
        if (onComplete != null) onComplete();
    }
}
