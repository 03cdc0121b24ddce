/*
 * When started, slides a pooled effect 1170 units to the right over fadeTime seconds. When ended,
 * it slides back to the position recorded at start. Only after that return tween finishes does it
 * run the base end logic and return the object to ObjectFactory.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
/// <summary>
/// 红毯入场
/// </summary>
public class Effect_RedCarpet : Effect {

    private Vector3 rawPositon;
    public float fadeTime = 1f;

    public override void StartEffect()
    {
        // Saved here so that OverEffect can tween back to this exact spot.
        rawPositon = CacheTranform.localPosition;
        HOTween.To(CacheTranform, fadeTime, new TweenParms().Prop("localPosition", rawPositon + new Vector3(1170, 0)));
    }

    public override void OverEffect()
    {
        HOTween.To(CacheTranform, fadeTime, new TweenParms().Prop("localPosition", rawPositon).OnComplete(
            () =>
            {
                base.OverEffect();
                ObjectFactory.DeteleObject(this);
            }
            ));
    }

    //重置特效内容（初始化特效的一些属性）
    public override void ResetObject()
    {
        used = true;
        CacheGameObject.SetActive(true);
    }

    //卸载数据（注销注册的方法、清除变量、从工厂卸载、销毁）
    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        CacheGameObject.SetActive(false);
        if (onComplete != null) onComplete();
    }
}
