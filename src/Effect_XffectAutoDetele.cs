/*
 * Provides a pooled effect whose StartEffect does nothing. The object is inactive from Awake,
 * becomes active on reset and is returned to ObjectFactory when OverEffect is called. Prestrain
 * moves it to (5000, 5000), starts it and schedules OverEffect for one second later. Uninstall
 * cancels that pending call, so it cannot end a later reuse. FollowStageMove decides whether the
 * instance joins the game flow's move list while in use.
 */
using UnityEngine;

/// <summary>
/// 删除
/// </summary>
public class Effect_XffectAutoDetele : Effect
{
    private Transform myTransform;
    private GameObject myGameObject;
    private void Awake()
    {
        myGameObject = gameObject;
        myTransform = transform;
        myGameObject.SetActive(false);
    }

    public override void StartEffect()
    {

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
        myGameObject.SetActive(true);
        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        }
    }

    //卸载数据（注销注册的方法、清除变量、从工厂卸载、销毁）
    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        myTransform.localPosition = Vector3.one;
        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        }
        myGameObject.SetActive(false);
        CancelInvoke("OverEffect");
        if (onComplete != null)
        {
            onComplete();
        }
    }

    public override bool Prestrain()
    {
        myTransform.localPosition = new Vector2(5000, 5000);
        StartEffect();
        Invoke("OverEffect", 1);
        return false;
    }
}
