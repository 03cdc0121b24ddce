/*
 * Pooled effect with no start behavior of its own, whose OverEffect only returns it to
 * ObjectFactory. Prestrain parks it at 5000, 5000, starts it and schedules OverEffect one second
 * later.
 */
using UnityEngine;

/// <summary>
/// 吸铁石 特效
/// </summary>
public class Effect_Magnet : Effect
{
    private Transform myTransform;
    private GameObject myGameObject;
    
    void Awake()
    {
        myTransform = transform;
        myGameObject = gameObject;
    }


    public override void StartEffect()
    {
    }

    private void FallInUpdate(float newValue)
    {
    }

    public override void OverEffect()
    {
        base.OverEffect();
        ObjectFactory.DeteleObject(this);
    }

    public override void ResetObject()
    {
        used = true;
        myGameObject.SetActive(true);
    }

    public override void Uninstall(System.Action onComplete)
    {
        // Resets the position before deactivation so the next use does not start from the parked
        // point.
        myTransform.localPosition = Vector3.one;
        myGameObject.SetActive(false);

        used = false;
        if (onComplete != null) onComplete();
    }

    public override bool Prestrain()
    {
        myTransform.localPosition = new Vector2(5000, 5000);
        StartEffect();
        Invoke("OverEffect", 1);
        // Unlike the Prestrain overrides that return true, this one returns false and cleans
        // itself up through the scheduled OverEffect.
        return false;
    }
}
