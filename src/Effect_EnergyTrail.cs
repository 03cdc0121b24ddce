/*
 * Flies a trail from its spawn position to the bonus energy bar along a randomized four-point
 * path. Awake caches the TrailRenderer and transform, Start applies the configured sorting values,
 * and StartEffect builds the path and tweens along it for 1.25 seconds. When the tween completes,
 * OverEffect waits for the trail's lifetime before returning the object to ObjectFactory, and
 * Uninstall hides the trail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween.Plugins;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 这个特效用于推动攻击打中进度条出现
/// </summary>
public class Effect_EnergyTrail : Effect
{
    public string sortName;

    public int sortID;

    Transform myTransform;

    TrailRenderer trailRenderer;

    float rawTime;

    private void Awake()
    {
        trailRenderer = GetComponent<TrailRenderer>();
        myTransform = transform;
        rawTime = trailRenderer.time;
    }

    void Start()
    {
        trailRenderer.sortingLayerName = sortName;
        trailRenderer.sortingLayerID = sortID;
    }

    public override void StartEffect()
    {
        trailRenderer.enabled = true;
        var arr = new Vector3[4];
        arr[0] = myTransform.localPosition;
        // The first control point is a random offset of up to 300 units from the start, which
        // bends the path differently on each run.
        arr[1] = arr[0] + (Vector3)UnityEngine.Random.insideUnitCircle * 300f;
        // The end point's x moves across a 338-unit span from 415 by the energy fill ratio, so a
        // value of 50 out of a max of 100 gives 415 + 169 = 584; y is 70 shifted down by
        // gameDeviate.
        arr[3] = new Vector3(415f + (float)GameData.GetInstance().BonusEnergyValue / (float)GameData.GetInstance().bonusEnergyMax * 338f, 70f - MGameMain.GetInstance().gameDeviate);
        arr[2] = arr[3] + (Vector3)UnityEngine.Random.insideUnitCircle * UnityEngine.Random.Range(0, 100);


        HOTween.To(myTransform, 1.25f,
            new TweenParms().Prop("localPosition", new PlugVector3Path(arr))
                            .OnComplete(OverEffect));
    }

    public override void OverEffect()
    {
        base.OverEffect();
        this.StartCoroutine(DeteleEffect());
    }

    private IEnumerator DeteleEffect()
    {
        yield return new WaitForSeconds(trailRenderer.time);
        ObjectFactory.DeteleObject(this);
    }

    public override void ResetObject()
    {
        used = true;
    }

    public override void Uninstall(Action onComplete)
    {
        used = false;
        trailRenderer.enabled = false;
        if (onComplete != null) onComplete();
    }
}
