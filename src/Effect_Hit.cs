/*
 * Plays a hit burst. StartEffect starts the star particles, rewinds and enables each listed
 * UITweener, enables the extra components and schedules OverEffect one second later. OverEffect
 * undoes those steps and returns the object to ObjectFactory. ResetObject and Uninstall handle the
 * pool flag and active state, and also the move-list entry when FollowStageMove is set.
 */
using UnityEngine;

/// <summary>
/// 爆炸碰撞特效
/// </summary>
public class Effect_Hit : Effect
{
    public ParticleSystem starParticle;
    public UITweener[] usedNTweenComponents;
    public MonoBehaviour[] usedComponents;

    private Transform myTransform;
    private GameObject myGameObject;

    private void Awake()
    {
        myTransform = transform;
        myGameObject = gameObject;
    }

    public override void StartEffect()
    {
        starParticle.Play();

        int n = usedNTweenComponents.Length;
        for (int i = 0; i < n; i++)
        {
            //这个地方会触发回调
            usedNTweenComponents[i].ResetToBeginning();
            // The tweener is rewound before it is enabled, so each reuse plays from its starting
            // values.
            usedNTweenComponents[i].enabled = true;
        }

        n = usedComponents.Length;
        for (int i = 0; i < n; i++)
        {
            usedComponents[i].enabled = true;
        }

        // The effect lasts a fixed 1 second, whatever the particle or tween durations are.
        Invoke("OverEffect", 1f);
    }

    public override void OverEffect()
    {
        base.OverEffect();

        starParticle.Stop();

        int n = usedNTweenComponents.Length;
        for (int i = 0; i < n; i++)
        {
            usedNTweenComponents[i].enabled = false;
        }
        n = usedComponents.Length;
        for (int i = 0; i < n; i++)
        {
            usedComponents[i].enabled = false;
        }

        ObjectFactory.DeteleObject(this);
    }

    public override void ResetObject()
    {
        used = true;
        myGameObject.SetActive(true);

        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        }
    }

    public override void Uninstall(System.Action onComplete)
    {
        // Resets the position before the object is deactivated and returned to the pool.
        myTransform.localPosition = Vector3.one;
        myGameObject.SetActive(false);

        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        }

        used = false;
        if (onComplete != null) onComplete();
    }
}
