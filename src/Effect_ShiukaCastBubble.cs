/// <summary>
/// Plays a bubble particle system. When effects are switched on in GameData, it also spawns a
/// second effect parented to the player, placed at the role's center at unit scale. Ending the
/// effect goes straight to ObjectFactory. Uninstall first ends the spawned role effect, then turns
/// off emission and checks once per frame until no particles remain. Only then does it stop the
/// system, clear used and call onComplete, so onComplete can arrive several frames after Uninstall
/// is called.
/// </summary>
public class Effect_ShiukaCastBubble : Effect
{
    public UnityEngine.ParticleSystem particle;
    public Effect roleSelfEffect;

    private Effect roleSelfEffectObject;

    public override void StartEffect()
    {
        particle.enableEmission = true;
        particle.Play();
        if (GameData.GetInstance().effectOn)
        {
            var character = MGameMain.GetInstance().Player;
            roleSelfEffectObject = ObjectFactory.CreateObject(roleSelfEffect, character.CacheTransform) as Effect;
            roleSelfEffectObject.CacheTranform.localPosition = character.GetCenterForRole();
            roleSelfEffectObject.CacheTranform.localScale = UnityEngine.Vector3.one;
            roleSelfEffectObject.StartEffect();
        }
    }

    public override void OverEffect()
    {
        base.OverEffect();
        ObjectFactory.DeteleObject(this);
    }

    public override void ResetObject()
    {
        used = true;
    }

    public override void Uninstall(System.Action onComplete)
    {
        if (roleSelfEffectObject != null)
        {
            roleSelfEffectObject.OverEffect();
            roleSelfEffectObject = null;
        }
        StartCoroutine(Coro_Uninstalling(() =>
        {
            used = false;
            if (onComplete != null)
            {
                onComplete();
            }
        }));
    }

    System.Collections.IEnumerator Coro_Uninstalling(System.Action func)
    {
        particle.enableEmission = false;
        while (true)
        {
            if (particle.particleCount == 0)
            {
                particle.Stop();
                func();
                yield break;
            }
            yield return 0;
        }
    }
}
