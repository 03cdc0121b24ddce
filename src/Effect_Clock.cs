/*
 * Shows a clock above the player: a world-space face and hand, plus a ring sprite created in the
 * GUI panel that is kept at the same position and scale. StartEffect pops the clock in and fades
 * its parts up. SetVaule drives the hand, ring fill and halo marker from a 0..1 value. OverEffect
 * pops the clock out before the base ending runs. While the object is in use, Update keeps it at
 * the player's position plus an offset.
 */
using UnityEngine;

public class Effect_Clock : Effect {
	public UnityEngine.Transform handTransform;
	public ParticleSystem pointParticleSystem;
    public UISprite ringSpritePrefab;
    public SpriteRenderer heloSprite,handSprite;
    public bool reverse=false;
    private UISprite ringSprite;
    private UnityEngine.Transform ringHelo;
    private float heloRange=0;
    private Vector2 posForRole;

    void Awake()
    {
        // The ring is a separate UI object owned by this clock; it is shown and hidden with the
        // pool state rather than destroyed.
        ringSprite = Instantiate(ringSpritePrefab) as UISprite;
        ringSprite.cachedTransform.parent = MGameMain.GetInstance().guiPanel.cachedTransform;
        ringSprite.cachedTransform.localPosition = CacheTranform.position;
        ringSprite.cachedTransform.localScale = CacheTranform.lossyScale;
        ringHelo = ringSprite.cachedTransform.FindChild("Helo");
        // The marker's starting height is the radius it is later rotated around.
        heloRange = ringHelo.localPosition.y;
    }
    void Update()
    {
        if (used)
        {
            GameCharacter role=MGameMain.GetInstance().Player;
            Vector2 roleScale = role.CacheTransform.localScale;
            // The x and y offsets are multiplied by the player's x and y scale.
            CacheTranform.localPosition = role.GetPosition() + new Vector3(roleScale.x * posForRole.x, roleScale.y * posForRole.y);
            ringSprite.cachedTransform.localPosition = CacheTranform.position;
            ringSprite.cachedTransform.localScale = CacheTranform.lossyScale;
        }
    }
	public override void StartEffect ()
	{
		CacheTranform.localScale=new Vector3(3,3,3);
		// The particles start only once the bounce-in from triple size finishes.
		Holoville.HOTween.HOTween.To(CacheTranform,0.5f,new Holoville.HOTween.TweenParms().Prop("localScale",Vector3.one).Ease(Holoville.HOTween.EaseType.EaseOutBounce).OnComplete(()=>{
			pointParticleSystem.enableEmission=true;
			pointParticleSystem.Play();
		}));
		
		heloSprite.color=new Color(1,1,1,0f);
		Holoville.HOTween.HOTween.To(heloSprite,0.5f,new Holoville.HOTween.TweenParms().Prop("color",new Color(1,1,1,0.25f)));
		handSprite.color=new Color(1,1,1,0f);	
		Holoville.HOTween.HOTween.To(handSprite,0.5f,new Holoville.HOTween.TweenParms().Prop("color",new Color(1,1,1,1f)));
        ringSprite.alpha=0;
        Holoville.HOTween.HOTween.To(ringSprite,0.5f,new Holoville.HOTween.TweenParms().Prop("alpha",0.75f));
        ringSprite.fillAmount=0;
        ringSprite.invert = !reverse;
	}

	public override void OverEffect ()
	{	           
		pointParticleSystem.enableEmission=false;
		Transform ppsTrans=pointParticleSystem.transform;
		// Detaching the particles lets them finish under the parent while this object shrinks;
		// they are reattached after the system's duration.
		ppsTrans.parent=CacheTranform.parent;
		StartCoroutine(VTools.WaitInvoke(pointParticleSystem.duration,()=>{
			pointParticleSystem.Stop();
			ppsTrans.parent=CacheTranform;
		}));		
		Holoville.HOTween.HOTween.To(CacheTranform,0.5f,new Holoville.HOTween.TweenParms().Prop("localScale",new Vector3(3,3,3)).Ease(Holoville.HOTween.EaseType.EaseInBack).OnComplete(()=>{
			// Only the end of the shrink runs the base ending, so completion callbacks wait for
			// the animation. This override does not itself return the object to the pool.
			base.OverEffect();
		}));		
		Holoville.HOTween.HOTween.To(heloSprite,0.5f,new Holoville.HOTween.TweenParms().Prop("color",new Color(1,1,1,0f)));
		Holoville.HOTween.HOTween.To(handSprite,0.5f,new Holoville.HOTween.TweenParms().Prop("color",new Color(1,1,1,0f)));
        Holoville.HOTween.HOTween.To(ringSprite,0.5f,new Holoville.HOTween.TweenParms().Prop("alpha",0f));
	}

	#region pool Object
	public override void ResetObject ()
	{
		used=true;
		CacheGameObject.SetActive(true);
        ringSprite.enabled=true;
	}
	public override void Uninstall (System.Action onComplete)
	{
		used=false;
		CacheGameObject.SetActive(false);
        ringSprite.enabled=false;
        if (onComplete != null) onComplete();
	}
	#endregion

    public void SetVaule(float v)
    {
        // With v = 0.25 and reverse false, the hand turns 270°, the ring is a quarter full, and
        // the halo marker rotates 90° from (0, heloRange) to (-heloRange, 0).
        float rotate = reverse ? v : 1 - v;
        handTransform.localRotation = Quaternion.Euler(0, 0, rotate * 360);
        ringSprite.fillAmount = v;

        ringHelo.localPosition = Quaternion.Euler(0, 0, v * 360) * new Vector3(0, heloRange, 0);
    }
    public void SetPositionForRole(Vector2 pos){
        posForRole = pos;
    }
}
