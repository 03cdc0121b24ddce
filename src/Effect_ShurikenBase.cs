/*
 * Wraps a Shuriken particle system whose sorting layer and order come from the inspector.
 * StartEffect plays it, and for a non-looping system it schedules Detele for one second after the
 * system's duration. For example, a 2 s system is returned to ObjectFactory at 3 s. OverEffect
 * stops the system, clears it and returns it at once. Prestrain warms the effect up far off screen
 * at (5000, 5000) and ends it after one second.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class Effect_ShurikenBase : Effect {
    /// <summary>
    /// 图层
    /// </summary>
    public string sortingLayerName;
    /// <summary>
    /// 排序
    /// </summary>
    public int sortingOrder;

    private ParticleSystem shuriken;
    private GameObject myGameObject;
    private Transform myTransform;

    private void Awake()
    {
        shuriken = GetComponent<ParticleSystem>();
        myGameObject = gameObject;
        myTransform = transform;

        renderer.sortingLayerName = sortingLayerName;
        renderer.sortingOrder = sortingOrder;
    }

    void Detele()
    {
        ObjectFactory.DeteleObject(this);
    }

    public override void StartEffect()
    {
        shuriken.Play();
        // Looping systems never end by themselves and depend on OverEffect being called from
        // outside.
        if (!shuriken.loop)
        {
            Invoke("Detele", shuriken.duration + 1);
        }
    }

    //时间到（统一由效果管理器安排结束）
    public override void OverEffect()
    {
        base.OverEffect();
        shuriken.Stop();
        shuriken.Clear();
        Detele();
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
        // Cancels a pending Detele or warm-up OverEffect, so neither can end a reused instance.
        CancelInvoke();
        if (shuriken.isPlaying)
        {
            shuriken.Stop ();
        }

        // Pooled instances are parked at the local origin until their next reuse.
        myTransform.localPosition = Vector3.zero;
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

    public override bool Prestrain()
    {
        myTransform.localPosition = new Vector2(5000, 5000);
        StartEffect();
        Invoke("OverEffect", 1);
        return false;
    }
}
