/*
 * Boss obstacle with an optional particle system. The particle's sorting is set once at init, it
 * plays on each reuse, and it stops before the base uninstall runs.
 */
using UnityEngine;

public class ObstacleBossAddParticle : ObstacleBoss {

    public ParticleSystem particle;

    public string particleSortName;
    public int particleSortOrder;

    protected override void Node_Init()
    {
        base.Node_Init();
        // Every particle call is skipped when no particle system is assigned.
        if (particle)
        {
            particle.renderer.sortingLayerName = particleSortName;
            particle.renderer.sortingOrder = particleSortOrder;
        }
    }

    public override void ResetObject()
    {
        base.ResetObject();
        if (particle)
            particle.Play();
    }

    public override void Uninstall(System.Action onComplete)
    {
        if(particle)
            particle.Stop();
        base.Uninstall(onComplete);
    }
}
