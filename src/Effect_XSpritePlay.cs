/*
 * Plays one XSprite animation as a pooled effect. StartEffect chooses an action in a fixed order:
 * a random action when randomAction is set, else a caller-set targetAction, else the sprite's
 * current action. It then plays from frame 0. With a finite loop count, the effect ends itself
 * after frames divided by frame speed, times loops. For example, 10 frames at 20 fps looping twice
 * ends at 1 s. With LoopTimes 0, no automatic end is scheduled.
 */
using UnityEngine;
/// <summary>
/// XSprite播放
/// </summary>
[RequireComponent(typeof(XSprite))]
public class Effect_XSpritePlay : Effect
{
    public bool randomAction;
    /// <summary>
    /// 指定播放的动作
    /// </summary>
    [System.NonSerialized]
    public int targetAction = -1;
    protected XSprite xSprite;
    protected MeshRenderer meshRenderer;

    protected virtual void Awake()
    {
        xSprite = GetComponent<XSprite>();
        meshRenderer = renderer as MeshRenderer;
    }

    #region 实现父类的虚函数
    public override void StartEffect()
    {
        if (randomAction)
        {
            // The integer Random.Range excludes its upper bound, so the pick is always an index
            // from 0 to TotalAction - 1.
            xSprite.Action = Random.Range(0, xSprite.TotalAction);
        }
        else if (targetAction >= 0)
        {
            xSprite.Action = targetAction;
        }
        xSprite.SequenceFrame = 0;
        xSprite.Play(false);
        //达到一定时间后自动删除
        if (xSprite.LoopTimes != 0)
        {
            Invoke("OverEffect", (xSprite.TotalFrameInCurrentAction / xSprite.frameSpeed) * xSprite.LoopTimes);
        }
    }
    public override void OverEffect()
    {
        base.OverEffect();
        xSprite.Pause();
        // Cancelling here stops a pending timed end from running OverEffect a second time when the
        // effect is ended early.
        CancelInvoke("OverEffect");
        ObjectFactory.DeteleObject(this);
    }

    public override void ResetObject()
    {
        used = true;
        meshRenderer.enabled = true;
        xSprite.enabled = true;
        // Clearing it on every reset means a caller's chosen action lasts for one use only.
        targetAction = -1;
        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        }
    }

    public override void Uninstall(System.Action onComplete)
    {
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
    #endregion
}
