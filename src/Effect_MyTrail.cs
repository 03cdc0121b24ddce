/*
 * Wraps a TrailMine emitter. StartEffect moves it to a configured local position and turns
 * emission on. OverEffect detaches it, stops emission and returns the GameObject to ObjectFactory
 * after one second.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 我使用的尾迹特效，解决跨兼容性问题
/// </summary>
public class Effect_MyTrail : Effect
{
    public TrailMine trail;

    public Vector2 position = Vector2.one;

    Transform myTransform;
    GameObject myGameObject;

    void Awake()
    {
        myGameObject = gameObject;
        myTransform = transform;
    }

    public override void StartEffect()
    {
        myTransform.localPosition = position;
        trail.emit = true;
    }

    public override void OverEffect()
    {
        base.OverEffect();
        // Detaching keeps the object from following its former parent during that second.
        myTransform.parent = null;

        trail.emit = false;

        StartCoroutine(Coro_Detele());
    }

    IEnumerator Coro_Detele()
    {
        yield return new WaitForSeconds(1f);
        ObjectFactory.DeteleObject(myGameObject);
    }

    public override void ResetObject()
    {
        used = true;
        myGameObject.SetActive(true);
    }

    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        trail.emit = false;
        // Resets the position, and the next StartEffect sets it again from position.
        myTransform.localPosition = Vector3.one;
        myGameObject.SetActive(false);

        if (onComplete != null) onComplete();
    }
}
