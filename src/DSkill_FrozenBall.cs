/*
 * A pooled skill that shows a begin effect on the current pet for castTime seconds, then reveals a
 * spinning ball that travels along its local x axis. While travelling, the ball sprays bullets
 * from randomly chosen fire points at a fixed interval. Once it has gone flyDistance, it fires one
 * bullet from each fire point, spawns an ice bomb effect, shakes the screen and returns itself to
 * the pool. The activating flag, set by the StartSkill callback and cleared by Uninstall, gates
 * all per-frame work, and ResetObject zeroes the timer and distance for each reuse.
 */
using UnityEngine;

public class DSkill_FrozenBall : DoraUniqueSkill {

    public float rSpeed = 360;
    public float ballSpeed = 600;
    public float buttleSpeed = 1000;
    public Transform ballTransform;
    public Transform[] firePointForms;
    public Buttle buttlePrefab;
    public Effect beginEffect;
    public Effect iceBomb;
    public float fireCoolTime = 0.2f;
    public float flyDistance = 900;

    float fireTimer;
    float flyedDis;
    bool activating;
    #region Components & Properties
    SpriteRenderer _spriteRenderer;
    SpriteRenderer spriteRenderer {
        get
        {
            if(_spriteRenderer == null)
            {
                _spriteRenderer = ballTransform.GetComponent<SpriteRenderer>();
            }
            return _spriteRenderer;
        }
    }
    #endregion
    void Update()
    {
        if(activating)
        {
            ballTransform.Rotate(Vector3.forward,rSpeed * Time.deltaTime,Space.Self);
            cacheTransform.Translate(ballSpeed * Time.deltaTime,0,0);
            // The distance grows by the same step as the translation, so the ball bursts after
            // flyDistance units: at 600 units/s and 900 units, after 1.5 s.
            flyedDis += ballSpeed * Time.deltaTime;
            fireTimer += Time.deltaTime;
            // A loop rather than an if, so a long frame fires every interval it covered: with
            // fireCoolTime 0.2 and a 0.5 s frame, two bullets fire and 0.1 s carries over.
            while(fireTimer >= fireCoolTime)
            {
                fireTimer -= fireCoolTime;
                var buttle = (Buttle)ObjectFactory.CreateObject(buttlePrefab,MGameMain.GetInstance().elementContainer);
                // The int overload of Random.Range excludes the upper bound, so any valid index
                // can be picked; an empty array makes the indexing throw.
                var pointForm = firePointForms[UnityEngine.Random.Range(0,firePointForms.Length)];
                buttle.CacheTranform.position = pointForm.position;
                buttle.CacheTranform.rotation = pointForm.rotation;
                buttle.speed = buttleSpeed;
                buttle.attackObstacle = true;
                // Registers each bullet in the game flow's scene bullet list before it starts
                // moving.
                MGameMain.GetInstance().gameFlow.AddButtleAtSceneButtlesList(buttle);
                buttle.StartMove();
            }
            if(flyedDis > flyDistance)
            {
                for(int i = 0 ; i < firePointForms.Length ; i ++)
                {
                    var buttle = (Buttle)ObjectFactory.CreateObject(buttlePrefab,MGameMain.GetInstance().elementContainer);
                    var pointForm = firePointForms[i];
                    buttle.CacheTranform.position = pointForm.position;
                    buttle.CacheTranform.rotation = pointForm.rotation;
                    buttle.speed = buttleSpeed;
                    buttle.attackObstacle = true;
                    MGameMain.GetInstance().gameFlow.AddButtleAtSceneButtlesList(buttle);
                    buttle.StartMove();
                }
                var bomb = ObjectFactory.CreateObject(iceBomb,MGameMain.GetInstance().effectLayer) as Effect;
                // The bomb is placed at a fixed offset of 43 units left and 43 up from the ball.
                bomb.CacheTranform.position = cacheTransform.position + new Vector3(-43f,43f);
                bomb.StartEffect();
                MGameMain.GetInstance().ShakeScreen(0.25f);
                ObjectFactory.DeteleObject(this);
            }
        }
    }

    public override void StartSkill (float castTime ,System.Action fireComplete = null)
    {
        // The ball stays hidden during the cast; only the begin effect, parented to the pet at its
        // local origin, is visible.
        spriteRenderer.enabled = false;
        var effect = (Effect)ObjectFactory.CreateObject(beginEffect,MGameMain.GetInstance().currentPet.CacheTransform);
        effect.transform.localPosition = Vector2.zero;
        effect.StartEffect();
        StartCoroutine(VTools.WaitInvoke(castTime,()=>
        {
            effect.OverEffect();
            spriteRenderer.enabled = true;
            activating = true;
            if(fireComplete != null) fireComplete();
        }));
    }

    public override void ResetObject ()
    {
        used = true;
        ballTransform.localRotation = Quaternion.identity;
        fireTimer = 0;
        flyedDis = 0;
    }

    public override void Uninstall (System.Action onComplete)
    {
        used = false;
        activating = false;
        // Parks the pooled object at local x = -1000 when it is returned.
        cacheTransform.localPosition = new Vector3(-1000,0,0);
        if(onComplete != null) onComplete();
    }

    public override bool Prestrain ()
    {
        return false;
    }
}
