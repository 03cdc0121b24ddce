/*
 * Pooled floating bonus text. StartTips bounces it in from 100 units to the left while the sprite
 * fades in, then after 0.7 s lifts it 30 units and fades the sprite out; the end of that fade
 * hands the object back to ObjectFactory, which then runs the Uninstall and ResetObject pool
 * hooks.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class PguiTipTextGroupBonus : PoolMonoBehaviour
{
    public UISprite uiSprite;
    public UILabel uiLabel;

    public void StartTips()
    {
        Transform.localScale = Vector3.one;

        Vector3 shift = new Vector3(-100, 0);
        // Both animation phases are measured from this resting position, so the caller must place
        // the tip before calling StartTips.
        Vector3 postion = Transform.localPosition;
        HOTween.From(Transform, 0.5f, new TweenParms().Prop("localPosition", postion + shift).Ease(EaseType.EaseOutBounce));

        HOTween.From(uiSprite, 0.5f, new TweenParms().Prop("alpha", 0));

        shift = new Vector3(0, 30);
        HOTween.To(Transform, 0.5f, new TweenParms().Prop("localPosition", postion + shift).Delay(0.7f));
        HOTween.To(uiSprite, 0.5f,
                   new TweenParms().Prop("alpha", 0).Delay(0.7f).OnComplete(hoComplete));
      
    }

    void hoComplete()
    {
        ObjectFactory.DeteleObject(this);
    }

    public void SetText(string str)
    {
        uiLabel.text = "+" + str;
    }

    public override void ResetObject()
    {
        used = true;
        uiLabel.enabled = true;
        uiSprite.alpha = 1;
    }

    public override void Uninstall(Action onComplete)
    {
        used = false;
        Transform.localPosition = new Vector3(-1000, 0, 0);
        uiLabel.enabled = false;
        if (onComplete != null)
            onComplete();
    }

    public override bool Prestrain()
    {
        return false;
    }
}
