/*
 * Squashes a sprite to zero height over time seconds with iTween. The tween's oncomplete then
 * calls OverEffect, which returns the object to ObjectFactory. ResetObject restores unit scale so
 * the next blink starts at full height. FollowStageMove decides whether the instance sits on the
 * game flow's move list between reset and uninstall.
 */
using UnityEngine;
/// <summary>
/// 悟空传送（放完冲刺会出现的消失特效）
/// </summary>
public class Effect_WukongBlink : Effect
{
    public float time = 0.1f;
    public iTween.EaseType easeType;
    private SpriteRenderer spriteRenderer;
    private Transform myTransform;
    private GameObject myGameObject;

    private void Awake()
    {
        spriteRenderer = renderer as SpriteRenderer;
        myTransform = transform;
        myGameObject = gameObject;
    }

    public override void StartEffect()
    {
        // Only y is scaled. The oncomplete string is looked up by name on this game object, so it
        // must keep matching the OverEffect method.
        iTween.ScaleTo(myGameObject, iTween.Hash("y", 0, "time", time, "easetype", easeType, "oncomplete", "OverEffect"));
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
        myTransform.localScale = Vector3.one;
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
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
