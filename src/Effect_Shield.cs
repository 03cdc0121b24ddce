/*
 * Plays a shield as a three-phase sprite animation. The fadeIn action runs on start, the normal
 * action takes over once fadeIn finishes, and the fadeOut action runs when the effect is ended.
 * Every phase switch goes through ChangXSpriteAction, which scales the base frame rate by the
 * phase's playSpeed. OverEffect waits out the fadeOut action before pausing and returning the
 * object to ObjectFactory. When FollowStageMove is set, reset and uninstall add the instance to
 * the game flow's move list and remove it again.
 */
using UnityEngine;
/// <summary>
/// 技能盾牌
/// </summary>
public class Effect_Shield : Effect
{
    protected XSprite xSprite;
    MeshRenderer meshRenderer;

    public XSpriteActionInfo normal;
    public XSpriteActionInfo fadeIn;
    public XSpriteActionInfo fadeOut;

    protected float xSpriteBaseFPS;

    protected virtual void Awake()
    {
        xSprite = GetComponent<XSprite>();
        meshRenderer = renderer as MeshRenderer;
        // The base rate is captured once, so each phase speed is a multiple of the authored rate
        // rather than of the previous phase's speed.
        xSpriteBaseFPS = xSprite.frameSpeed;
        xSprite.CallBack_PlayOver += CallBackXspritePlayOver;
    }

    public override void StartEffect()
    {
        ChangXSpriteAction(fadeIn);
        xSprite.Play(false);
    }

    //时间到（统一由效果管理器安排结束）
    public override void OverEffect()
    {
        ChangXSpriteAction(fadeOut);
        // The wait is the action's frame count divided by the current frame speed. For example, 12
        // fadeOut frames at 24 fps gives half a second.
        StartCoroutine(VTools.WaitInvoke(xSprite.TotalFrameInCurrentAction / xSprite.frameSpeed, () =>
        {
            base.OverEffect();
            xSprite.Pause();
            ObjectFactory.DeteleObject(this);
        }));
    }

    //重置特效内容（初始化特效的一些属性）
    public override void ResetObject()
    {
        used = true;
        meshRenderer.enabled = true;
        xSprite.enabled = true;
        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        }
    }

    //卸载数据（注销注册的方法、清除变量、从工厂卸载、销毁）
    public override void Uninstall(System.Action onComplete)
    {
        CacheTranform.parent = MGameMain.GetInstance().effectLayer;
        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        }
        used = false;
        meshRenderer.enabled = false;
        xSprite.enabled = false;

        if (onComplete != null)
        {
            onComplete();
        }
    }

    //--------------------------------------------------------
    void CallBackXspritePlayOver()
    {
        if (xSprite.Action == fadeIn.actionID)  //开始阶段播放完成进入循环
        {
            ChangXSpriteAction(normal);
        }
    }

    void ChangXSpriteAction(XSpriteActionInfo info)
    {
        if (!xSprite.enabled)   //代表已经被卸载
            return;
        xSprite.frameSpeed = info.playSpeed * xSpriteBaseFPS;
        xSprite.Action = info.actionID;
        xSprite.LoopTimes = info.loop;
        xSprite.SequenceFrame = 0;
        xSprite.Play(false);
    }
}
