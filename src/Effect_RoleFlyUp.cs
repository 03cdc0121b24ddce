/*
 * Spins a pooled effect around its z axis at rotateSpeed degrees per second; for example, 360
 * gives one full turn a second. On start it also enables an alpha tween and plays a scale tween
 * forward. OverEffect returns it to ObjectFactory at once. Uninstall disables both tweens, hides
 * the object and parks it at (1,1,1).
 */
using UnityEngine;

public class Effect_RoleFlyUp : Effect {

    private TweenAlphaN2D tAlpha;
    private TweenScale tScale;
    public float rotateSpeed = 360;
    private Transform myTransform;
    private GameObject myGameObject;
    private void Awake()
    {
        used = false;
        tAlpha = GetComponent<TweenAlphaN2D>();
        tScale = GetComponent<TweenScale>();
        myTransform = transform;
        myGameObject = gameObject;
    }

    private void Update()
    {
        //不受时停影响
        myTransform.Rotate(Vector3.forward, rotateSpeed * Time.deltaTime);
    }

    public override void StartEffect()
    {
        tAlpha.enabled = true;
        tScale.PlayForward();
        used = true;
        // The rotation is zeroed on each start so every run begins upright, because Update keeps
        // turning the object whenever it is active.
        myTransform.localRotation = Quaternion.Euler(Vector3.zero);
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
        myGameObject.SetActive(true);
    }

    //卸载数据（注销注册的方法、清除变量、从工厂卸载、销毁）
    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        myGameObject.SetActive(false);
        myTransform.localPosition = Vector3.one;
        tAlpha.enabled = false;
        tScale.enabled = false;
        if (onComplete != null)
            onComplete();
    }
}
