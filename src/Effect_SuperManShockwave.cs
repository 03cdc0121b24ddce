/*
 * Shows a sprite-animation shockwave whose XSprite action is set once in Awake from actionID. The
 * object starts inactive and only becomes visible when StartEffect activates it. OverEffect
 * returns it to ObjectFactory immediately. Uninstall hides it, parks it at (1,1,1) and clears
 * used.
 */
using UnityEngine;
public class Effect_SuperManShockwave : Effect
{
    public int actionID;

    private Transform myTransform;
    private GameObject myGameObject;
    private XSprite xsprite;
    private void Awake()
    {
        used = false;
        myTransform = transform;
        myGameObject = gameObject;
        xsprite = GetComponent<XSprite>();
        xsprite.Action = actionID;
        myGameObject.SetActive(false);
    }

    public override void StartEffect()
    {
        myGameObject.SetActive(true);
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
        myGameObject.SetActive(false);
        myTransform.localPosition = Vector3.one;
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
