/*
 * Manages the trail behind a flying item icon. Awake caches the TrailRenderer, its lifetime and
 * its material, then hides it, and StartEffect only shows it. OverEffect detaches the object,
 * shortens the lifetime to 0.1 s, and after twice that lifetime restores the original lifetime and
 * returns the GameObject to ObjectFactory.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 功能图标飞行尾迹
/// </summary>
public class Effect_ItemFlyTrail : Effect
{
    TrailRenderer trailTenderer;

    GameObject myGameObject;
    Transform myTransform;

    float rawTime;

    Material trailMaterial;

    private void Awake()
    {
        trailTenderer = renderer as TrailRenderer;
        trailTenderer.sortingLayerName = "EffectBack";
        myGameObject = gameObject;
        myTransform = transform;
        rawTime = trailTenderer.time;
        trailMaterial = trailTenderer.material;
        trailTenderer.enabled = false;
    }

    public void SetBeginWidth(float width)
    {
        trailTenderer.startWidth = width;
    }

    public void SetColor(Color c)
    {
        Color c2 = c;
        // The tint uses half the given alpha, so an alpha of 1 becomes 0.5.
        c2.a *= 0.5f;
        trailMaterial.SetColor("_TintColor", c2);
    }

    public override void StartEffect()
    {
        trailTenderer.enabled = true;
    }

    public override void OverEffect()
    {
        base.OverEffect();

        // With no parent, the trail no longer moves with the icon while it fades.
        myTransform.parent = null;
        trailTenderer.time = 0.1f;

        StartCoroutine(Coro_Detele());
    }

    IEnumerator Coro_Detele()
    {
        yield return new WaitForSeconds(trailTenderer.time * 2f);

        trailTenderer.enabled = false;
        // The cached lifetime is restored so the next use starts with the full trail.
        trailTenderer.time = rawTime;
        ObjectFactory.DeteleObject(myGameObject);
    }

    public override void ResetObject()
    {
        used = true;
        myGameObject.SetActive(true);
    }

    public override void Uninstall(System.Action onComplete)
    {
        myTransform.localPosition = Vector3.one;
        myGameObject.SetActive(false);

        used = false;
        if (onComplete != null) onComplete();
    }
}
