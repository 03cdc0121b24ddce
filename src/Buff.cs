/*
 * ScriptableObject timed effect attached to a BuffableObject. ActiveBuff runs the subclass hook,
 * announces the buff, and starts a removal timer plus an optional near-end warning timer as
 * coroutines on the owner. RefreshBuffTime restarts both timers. DeleteBuffImmediately stops the
 * timers, announces removal, and runs either only the clear hook or the clear hook plus the
 * after-disposal hook, then destroys the instance. Subclasses supply the behavior through the
 * protected hooks.
 */
using System.Collections;
using UnityEngine;

public class Buff : ScriptableObject
{
    public string BuffName;//道具名称，实则编号，区分buff种类
    public float Duration;
    public float TipRestTime;//剩余多少时间开始提示快要结束了，为正数
    public float DeleteTimelog;//消失的提示消失动画的时间
    public string[] clashBuffs;
    
    private BuffableObject currectBuffable;
    private bool overTiping;
    private IEnumerator actingEnumerator;
    private IEnumerator overTipEnumerator;
    /// <summary>
    /// When true, GameData's acceptBoostAddItemTime is added to Duration for both the removal and
    /// warning timers.
    /// </summary>
    public bool acceptBoostAddItemTime = true;

    public void ActiveBuff(BuffableObject playerBuffable)
    {
        // The owner must be stored first, because the hook, the event and both coroutines all
        // depend on it.
        currectBuffable = playerBuffable;
        _ActiveBuffImpl();
        GameEventCanter.GetInstance().TriggerEvent_Player_BuffChange(BuffName, true);
        actingEnumerator = Coro_Acting();
        currectBuffable.StartCoroutine(actingEnumerator);
        if (TipRestTime > 0)
        {//只有大于0的时候才提示快要结束了
            overTipEnumerator = Coro_OverTips();
            currectBuffable.StartCoroutine(overTipEnumerator);
        }
    }

    IEnumerator Coro_Acting()
    {
        yield return new WaitForSeconds(GetBuffRealDuration());
        // Expiry goes through the owner, by name, rather than deleting the buff directly.
        currectBuffable.RemoveBuffImmediately(BuffName);
    }

    IEnumerator Coro_OverTips()
    {
        // Example: Duration 10, a bonus of 2 and TipRestTime 3 make the warning open at 9 s, which
        // is 3 s before the 12 s removal.
        yield return new WaitForSeconds(GetBuffRealDuration() - TipRestTime);
        overTiping = true;
        _OpenOverTip();
    }

    //刷新时间
    public void RefreshBuffTime()
    {
        //停止之前的计时
        currectBuffable.StopCoroutine(actingEnumerator);
        actingEnumerator = Coro_Acting();
        currectBuffable.StartCoroutine(actingEnumerator);

        if (TipRestTime > 0)
        {
            // If the warning is already showing, it is closed so that the restarted tip timer can
            // open it again later.
            if (overTiping)
            {//结束动画已经出现了
                _CloseOverTips();
            }
            //提示快结束了
            currectBuffable.StopCoroutine(overTipEnumerator);
            overTipEnumerator = Coro_OverTips();
            currectBuffable.StartCoroutine(overTipEnumerator);
        }
    }

    //立刻删除此Buff
    public void DeleteBuffImmediately(bool notAfterDisposal = false)
    {
        // The owner is checked with Unity's object test, so the timers are stopped only if the
        // owner still exists.
        if (currectBuffable)
        {//此时prefab删除该buff
            if (actingEnumerator != null)
                currectBuffable.StopCoroutine(actingEnumerator);
            if (overTipEnumerator != null)
                currectBuffable.StopCoroutine(overTipEnumerator);
        }
        GameEventCanter.GetInstance().TriggerEvent_Player_BuffChange(BuffName, false);
        if (overTiping)
            _CloseOverTips();
        // Passing true skips _ActiveAfterDisposal, so after-effects such as a post-buff
        // invulnerability period are not granted.
        if (notAfterDisposal)
            _ClearBuff();//先清除（清除buff自身数据）
        else
            _DestroyBuff();//先清除（清除buff自身数据），在销毁（BUff管理的要激活的data等等，在clear后发生）
        Destroy(this);
    }

    //开启此Buff
    protected virtual void _ActiveBuffImpl(){}

    //淘汰Buff时，extend里，先执行_ClearBuff，然后_ActiveAfterDispodal
    protected virtual void _DestroyBuff()
    {
        _ClearBuff();
        _ActiveAfterDisposal();
    }

    //清空Buff的工作,一般是清除在ActiveBuff里添加的东西
    protected virtual void _ClearBuff(){}

    //激活ActiveBuff后的动作
    protected virtual void _ActiveAfterDisposal()
    {

    }

    //Buff结束要给提示，此时打开结束提示,默认结束计时是删除
    protected virtual void _OpenOverTip()
    {

    }

    //关闭结束提示
    protected virtual void _CloseOverTips(){}

    protected float GetBuffRealDuration()
    {
        return Duration + (acceptBoostAddItemTime ? GameData.GetInstance().acceptBoostAddItemTime : 0f);
    }
}
