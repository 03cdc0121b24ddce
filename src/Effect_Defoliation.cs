/*
 * Leaf particle effect whose start and stop only switch emission on both particle systems, while
 * the pool methods switch the used flag and active state.
 */
using UnityEngine;

/// <summary>
/// 返老还童的叶子粒子
/// </summary>
public class Effect_Defoliation : Effect
{
    public ParticleSystem frontParticle;
    public ParticleSystem backgroundParticle;

    public override void StartEffect()
    {
        frontParticle.enableEmission = true;
        backgroundParticle.enableEmission = true;
    }

    public override void OverEffect()
    {
        // Turning off emission rather than stopping the systems lets particles already emitted
        // live out their lifetime.
        frontParticle.enableEmission = false;
        backgroundParticle.enableEmission = false;
    }

    public override void ResetObject()
    {
        used = true;
        CacheGameObject.SetActive(true);
        
    }

    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        CacheGameObject.SetActive(false);
        if (onComplete != null) onComplete();
    }
}
