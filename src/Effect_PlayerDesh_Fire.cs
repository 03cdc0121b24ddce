/*
 * Drives a fire particle effect, plus an optional top particle system, drawn on the EffectBack
 * sorting layer. StartEffect plays the particles. OverEffect detaches the object from its parent
 * and stops emission, then returns it to ObjectFactory one second later. The isWaitDetele flag
 * keeps repeated OverEffect calls from starting a second delayed delete while one is already
 * pending.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 疾跑的火特效
/// </summary>
public class Effect_PlayerDesh_Fire : Effect
{
    public ParticleSystem firePartilce;
    public ParticleSystem topPartilece;
    public Transform target;
    private bool isWaitDetele;

    private Transform myTransform;
    private GameObject myGameObject;
    private void Awake()
    {
        myGameObject = gameObject;
        myTransform = transform;
        renderer.sortingLayerName = "EffectBack";
        if (topPartilece != null)
        {
            topPartilece.renderer.sortingLayerName = "EffectBack";
        }
    }

    public override void StartEffect()
    {
        firePartilce.Play();
        if (topPartilece != null)
        {
            topPartilece.Play();
        }
    }

    //时间到（统一由效果管理器安排结束）
    public override void OverEffect()
    {
        base.OverEffect();
        if (isWaitDetele == false)
        {
            isWaitDetele = true;
            // Unparenting first means the object is no longer moved or deactivated along with its
            // former parent during the delay.
            transform.parent = null;
            firePartilce.Stop();
            if (topPartilece != null)
            {
                topPartilece.Stop();
            }
            StartCoroutine(Coro_Detele());
        }
    }

    IEnumerator Coro_Detele()
    {
        yield return new WaitForSeconds(1f);
        ObjectFactory.DeteleObject(myGameObject);
        // The flag is cleared after the delete so that a pooled instance reused later can run
        // OverEffect again.
        isWaitDetele = false;
    }

    //重置特效内容（初始化特效的一些属性）
    public override void ResetObject()
    {
        used = true;
        myGameObject.SetActive(true);
    }

    //卸载数据（注销注册的方法、清除变量、从工厂卸载、销毁）
    public override void Uninstall(System.Action onComplete)
    {
        myTransform.localPosition = Vector3.one;
        myGameObject.SetActive(false);
        used = false;

        if (onComplete != null)
        {
            onComplete();
        }
    }
}
