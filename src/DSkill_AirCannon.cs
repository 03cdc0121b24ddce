/*
 * A pooled skill that plays a charge animation, stretched to the cast time, while attached to the
 * current pet. After castTime seconds it fires one bullet from its own position, shakes the screen
 * and calls fireComplete. It then plays the fired animation at normal speed and returns itself to
 * the pool when that animation ends. baseFps is read once in _Awake so that frameSpeed can be
 * restored after the charge phase changes it.
 */
using UnityEngine;

//空气大炮
public class DSkill_AirCannon : DoraUniqueSkill {

    public float buttleSpeed = 600;
    public float flyDistance = 900;
    public XSprite xSprite;
    public Buttle buttlePrefab;

    public int beginActionID;
    public int firedActionID;

    MeshRenderer _renderer;
    MeshRenderer cacheRenderer
    {
        get
        {
            // Caches the renderer cast to MeshRenderer on first use; the ! test on a Unity object
            // also treats a destroyed renderer as missing.
            if (!_renderer) _renderer = renderer as MeshRenderer;
            return _renderer;
        }
    }

    float baseFps;

    protected override void _Awake()
    {
        base._Awake ();
        baseFps = xSprite.frameSpeed;
    }

    public override void StartSkill (float castTime ,System.Action fireComplete = null)
    {
        MGameMain.GetInstance().BackgroundDark(0.3f,0.5f);
        cacheTransform.parent = MGameMain.GetInstance().currentPet.CacheTransform;
        if(castTime > 0)
        {
            xSprite.enabled = true;
            cacheRenderer.enabled = true;
            xSprite.Action = beginActionID;
            xSprite.SequenceFrame = 0;
            // Stretches the charge animation to end exactly at fire time, e.g. 30 frames over a
            // 0.5 s cast gives 60 frames per second; the castTime > 0 guard avoids dividing by
            // zero, and a zero cast skips the charge animation.
            xSprite.frameSpeed = xSprite.TotalFrameInCurrentAction / castTime;
            xSprite.Play(false);
        }
        StartCoroutine(VTools.WaitInvoke(castTime,()=>
           {
                var buttle = ObjectFactory.CreateObject(buttlePrefab,MGameMain.GetInstance().elementContainer) as Buttle;
                buttle.CacheTranform.position = Transform.position;
                buttle.speed = buttleSpeed;
                buttle.attackObstacle = true;
                if(buttle is Buttle_DS_AirCannon)
                {
                    (buttle as Buttle_DS_AirCannon).flyDistance = flyDistance;
                }
                buttle.StartMove();
                MGameMain.GetInstance().ShakeScreen(0.1f);
                if(fireComplete != null) fireComplete();
                xSprite.Action = firedActionID;
                xSprite.frameSpeed = baseFps;
                // Detaches from the pet back to the element container so the fired animation stays
                // where it was fired instead of following the pet.
                cacheTransform.parent = MGameMain.GetInstance().elementContainer;
                xSprite.Play(false);
                // Waits for the fired animation's length in seconds (frames divided by the
                // restored baseFps) before returning to the pool.
                StartCoroutine(VTools.WaitInvoke(xSprite.TotalFrameInCurrentAction / xSprite.frameSpeed,()=>
                {
                   ObjectFactory.DeteleObject(this);
                }));
            
           }));
    }

    public override void ResetObject ()
    {
        used = true;
    }

    public override void Uninstall(System.Action onComplete)
    {
        // Hides the sprite and renderer on return to the pool; StartSkill turns them back on only
        // when castTime is positive.
        used = false;
        xSprite.enabled = false;
        cacheRenderer.enabled = false;
        if(onComplete != null)onComplete();
    }

    public override bool Prestrain ()
    {
        return false;
    }

}
