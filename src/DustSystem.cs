/*
 * Spawns dust effects in response to the player land, slide and jump events, subscribing in Start
 * and unsubscribing in OnDestroy. The landed and slided flags kept by LandChang and SlideChang
 * decide whether the looping run dust should be on: it runs while the player is on the ground and
 * not sliding. runDustFiring records whether run dust is currently running. The slide dust is
 * parented to the player, while run, land and jump dust are placed on the effect layer at the
 * player's position. PrecreateNeededObject creates one of each effect off-screen at x = -1000
 * ahead of use.
 */
using UnityEngine;

public class DustSystem : MonoBehaviour {

    public Effect runDustPrefab;
    public float runDustGap;
    public Effect landDust;
    public Effect jumpDust;
    public Effect doubleJumpDust;
    public Effect slideDust;


    private MGameMain gameMain;
    private bool runDustFiring;
    private Effect slideDustEffect;
    private Effect runDustEffect;
    private bool landed;
    private bool slided;
    private Vector2 precreatePostion = new Vector2(-1000,0);
    /// <summary>
    /// The first landing starts run dust without a land puff; later landings add one.
    /// </summary>
    private bool firstLand = true;
	
    void Awake()
    {
        gameMain = MGameMain.GetInstance();
    }

    void Start()
    {
        GameEventCanter.GetInstance().Event_Player_Land +=LandChang;
        GameEventCanter.GetInstance().Event_Player_Slide +=SlideChang;
        GameEventCanter.GetInstance().Event_Player_Jump += CreateJumpDust;
        
        runDustFiring = false;
    }

    void OnDestroy()
    {
        GameEventCanter.GetInstance().Event_Player_Land -= LandChang;
        GameEventCanter.GetInstance().Event_Player_Slide -=SlideChang;
        GameEventCanter.GetInstance().Event_Player_Jump -= CreateJumpDust;
    }

    public void PrecreateNeededObject()
    {
        // The looping run and slide dusts are ended at once, while the land and jump dusts are
        // only started, off-screen.
        var effect_runDust = ObjectFactory.CreateObject(runDustPrefab,gameMain.effectLayer) as Effect;
        effect_runDust.transform.localPosition = precreatePostion;
        effect_runDust.StartEffect();
        effect_runDust.OverEffect();
        
        var effect_landDust = ObjectFactory.CreateObject(landDust,gameMain.effectLayer) as Effect;
        effect_landDust.transform.localPosition = precreatePostion;
        effect_landDust.StartEffect();
        
        var effect_jumpDust = ObjectFactory.CreateObject(jumpDust,gameMain.effectLayer) as Effect;
        effect_jumpDust.transform.localPosition = precreatePostion;
        effect_jumpDust.StartEffect();
        
        var effect_doubleJumpDust = ObjectFactory.CreateObject(doubleJumpDust,gameMain.effectLayer) as Effect;
        effect_doubleJumpDust.transform.localPosition = precreatePostion;
        effect_doubleJumpDust.StartEffect();
        
        var effect_slideDust = ObjectFactory.CreateObject(slideDust,gameMain.effectLayer) as Effect;
        effect_slideDust.transform.localPosition = precreatePostion;
        effect_slideDust.StartEffect();
        effect_slideDust.OverEffect();
    }

    void SlideChang(bool slide)
    {
        slided = slide;
        if(slide)
        {
            StartSlideDust();
            // Sliding replaces run dust, so a running loop is ended.
            if(runDustFiring)
            {
                runDustFiring = false;
                OverRunDust();
            }
        }
        else
        {
            StopSlideDust();
            // When the slide ends, run dust resumes only if the player is still on the ground and
            // it is not already running.
            if(landed && !runDustFiring)
            {
                runDustFiring = true;
                StartRunDust();
            }
        }
    }
    void LandChang(bool land)
    {
        landed = land;
        if(land)
        {
            // Landing while sliding leaves run dust off; the later SlideChang(false) starts it.
            if(!slided)
            {
                if(!runDustFiring)
                {
                    StartRunDust();
                }
                if(firstLand)
                {
                    firstLand = false;
                }
                else
                {
                    CreateLandDust();
                }
                runDustFiring = true;
            }
        }
        else
        {
            // Leaving the ground stops run dust whether or not it was running; OverRunDust
            // tolerates a null effect.
            runDustFiring = false;
            OverRunDust();
        }
    }
    void StartRunDust()
    {
        runDustEffect = ObjectFactory.CreateObject(runDustPrefab,gameMain.effectLayer) as Effect;
        runDustEffect.Transform.localPosition = gameMain.Player.GetPosition() + new Vector3(-50,0,0);
        runDustEffect.StartEffect();
    }
    void OverRunDust()
    {
        if(runDustEffect != null)
            runDustEffect.OverEffect();
        // Cleared after ending so a repeated stop does nothing.
        runDustEffect = null;
    }
    void CreateLandDust()
    {
        var landDustEffect = ObjectFactory.CreateObject(landDust,gameMain.effectLayer) as Effect;
        landDustEffect.Transform.localPosition = gameMain.Player.GetPosition();
        landDustEffect.StartEffect();
    }

    void CreateJumpDust(int jumpNumber)
    {
        // A jump number of 1 uses the jump dust and anything above 1 the double-jump dust; zero or
        // negative creates nothing.
        if(jumpNumber ==1)
        {
            var effect = ObjectFactory.CreateObject(jumpDust,gameMain.effectLayer) as Effect;
            effect.Transform.localPosition = gameMain.Player.GetPosition() + Vector3.left * 40;
            effect.StartEffect();
        }
        else if(jumpNumber > 1)
        {
            var effect = ObjectFactory.CreateObject(doubleJumpDust,gameMain.effectLayer) as Effect;
            effect.Transform.localPosition = gameMain.Player.GetPosition() + Vector3.left * 40;
            effect.StartEffect();
        }
    }

    void StartSlideDust()
    {
        slideDustEffect = ObjectFactory.CreateObject(slideDust,gameMain.Player.CacheTransform) as Effect;
        // Placed 80 units behind the player, with its scale reset to one under the player's
        // transform.
        slideDustEffect.Transform.localPosition = new Vector2(-80,0);
        slideDustEffect.Transform.localScale = Vector3.one;
        slideDustEffect.StartEffect();
    }
    void StopSlideDust()
    {
        // Needs a prior StartSlideDust, since the field is not null-checked; the reference is kept
        // after ending.
        slideDustEffect.OverEffect();
    }
}
