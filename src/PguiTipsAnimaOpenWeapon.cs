/*
 * Pooled one-shot frame animation. StartTips rewinds the XNSprite to frame 0, sets the fps rate
 * and plays it, and Update returns the object to ObjectFactory on the first frame the sprite is no
 * longer playing.
 */
using UnityEngine;
using System;

public class PguiTipsAnimaOpenWeapon : PoolMonoBehaviour
{
    public XNSprite xnSprite;
    public int fps;

    Transform _transform;
    bool actived;

    public Transform CacheTransform
    {
        get
        {
            if(_transform == null)
                _transform = gameObject.transform;
            return _transform;
        }
    }

    public void StartTips()
    {
        // Set only by StartTips, so Update does not delete an idle pooled copy whose sprite is
        // stopped.
        actived = true;
        xnSprite.SequenceFrame = 0;
        xnSprite.frameSpeed = fps;
        xnSprite.Play();
    }

    void Update()
    {
        if (actived && !xnSprite.IsPlaying)
        {
            actived = false;
            ObjectFactory.DeteleObject(this);
        }
    }

    public override void ResetObject()
    {
        xnSprite.enabled = true;
        used = true;
    }

    public override void Uninstall(Action onComplete)
    {
        used = false;
        xnSprite.enabled = false;
        if (onComplete != null)
            onComplete();
    }

    public override bool Prestrain()
    {
        return false;
    }
}
