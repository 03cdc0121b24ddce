/*
 * Shows a footballer's shield by enabling an Animator on start, and returns the object to
 * ObjectFactory as soon as the effect is ended. Uninstall stops the animator, moves the object to
 * x = -1000 and restores the local scale captured in Awake. This means a pooled reuse starts from
 * the authored scale.
 */
using UnityEngine;

/// <summary>
/// 橄榄人物的技能盾牌
/// </summary>
public class Effect_Shield_Footballer : Effect
{

    public Animator animator;
    private Transform myTransform;
    private Vector3 saveScale;
    private void Awake()
    {
        myTransform = transform;
        saveScale = myTransform.localScale;
    }

    public override void StartEffect()
    {
        animator.enabled = true;
    }

    //时间到（统一由效果管理器安排结束）
    public override void OverEffect()
    {
        base.OverEffect();
        ObjectFactory.DeteleObject(this);
    }

    //重置特效内容（初始化特效的一些属性）
    public override void ResetObject()
    {
        used = true;
    }

    //卸载数据（注销注册的方法、清除变量、从工厂卸载、销毁）
    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        animator.enabled = false;
        myTransform.localPosition = new Vector3(-1000, 0, 0);
        myTransform.localScale = saveScale;
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
