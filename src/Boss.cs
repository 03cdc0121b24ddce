/*
 * Abstract base for a boss driven by an XSprite frame animation. At start it plays the normal
 * action, and after any one-shot action finishes it returns to that normal action. It also runs
 * the entrance, damage-flash, death and escape sequences. Collision uses either the sprite's own
 * hit rectangles or one preset center/size box, and GetHitRectOnWorld scales both into the boss's
 * local coordinate space. Death and escape each store a completion callback, which is invoked just
 * before the GameObject is destroyed. Subclasses replace the entrance coroutine and the escape
 * tween, and may add extra gizmos.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public abstract class Boss : MonoBehaviour {
    
    /// <summary>
    /// Callback type used to report that an entrance, death or escape sequence has finished.
    /// </summary>
    public delegate void DeleOnComplete();
    
    public XSprite xSprite;//Boss精灵
    public XSprite[] moduleXsprite;//附加身体组件
    public Vector2 center;//在不使用精灵碰撞框的情况下，预设的碰撞框中心点
    public Vector2 size;//在不使用精灵碰撞框的情况下，预设的碰撞框大小
    public bool useXSpriteHitRect;
    public Effect comeOnEffect;//出现特效
    public Effect bombEffect;//唯一点名boss死亡会爆炸的boss，大圣
    public BossCastEffect castObject;//投掷物

    public XSpriteActionInfo bossNormalAction;//正常攻击动画
    public XSpriteActionInfo bossDeadAction;//死亡动画

    [AudioIDConfig]
    public string deadAudio;
	
    private Transform _transform;//缓存自己的Transform
    private GameObject _gameObject;//缓存自身的GameObject
    private Renderer _renderer;
    
    /// <summary>
    /// Sprite frame speed captured in Start; every action's playSpeed is a multiplier on this
    /// value, so it must be read before the first action change.
    /// </summary>
    protected float xSpriteBaseFPS;
    /// <summary>
    /// When true, a finished non-normal action is left on screen instead of switching back to
    /// bossNormalAction; PlayAnime sets it.
    /// </summary>
    private bool notAutoResetNromalAnimation;
    /// <summary>
    /// Result buffer reused by GetHitRectOnWorld; in preset-box mode it is the single-element array
    /// created in Start and only index 0 is rewritten.
    /// </summary>
    private Rect[] hitRect;
    protected IEnumerator ComeonAnimation;
    private DeleOnComplete saveCallBack;
    protected DeleOnComplete escapeCompleteCallBack;

    public Transform CacheTransform
    {
        get
        {
            if (_transform == null)
            {
                _transform = transform;
            }
            return _transform;
        }
    }

    public GameObject CacheGameObject
    {
        get
        {
            if (_gameObject == null)
            {
                _gameObject = gameObject;
            }
            return _gameObject;
        }
    }

    public Renderer CacheRenderer
    {
        get
        {
            if (_renderer == null)
            {
                _renderer = renderer;
            }
            return _renderer;
        }

    }

    void Start()
    {
        // The one-element buffer must exist before GetHitRectOnWorld runs in preset-box mode,
        // because that branch writes hitRect[0] without allocating.
        if (!useXSpriteHitRect)
        {
            hitRect = new Rect[1];
        }
        // Captured before ChangXSpriteAction so the normal action's speed is scaled from the
        // sprite's original frame speed rather than an already scaled one.
        xSpriteBaseFPS = xSprite.frameSpeed;
        ChangXSpriteAction(bossNormalAction);
        // From here on, every action that finishes playing reaches CallBack_XspriteStop, which
        // drives the return-to-normal and death handling.
        xSprite.CallBack_PlayOver += CallBack_XspriteStop;
    }

    void OnDrawGizmosSelected()
    {
        // Editor gizmo drawing uses world position and lossyScale, while GetHitRectOnWorld works
        // from local position and local scale.
        var tf = transform;
        var pos = (Vector2)tf.position;
        var lossyScale = (Vector2)tf.lossyScale;
        if (useXSpriteHitRect)
        {
            var hitRects = GetHitRectOnWorld();
            for (int i = 0; i < hitRects.Length; i++)
            {
                Gizmos.DrawWireCube(new Vector2(hitRects[i].x + hitRects[i].width * 0.5f, hitRects[i].y + hitRects[i].height * 0.5f), new Vector2(hitRects[i].width, hitRects[i].height));
            }
        }
        else
        {
            var dx = size.x * lossyScale.x;
            var dy = size.y * lossyScale.y;
            Gizmos.DrawWireCube(new Vector2(pos.x + center.x * lossyScale.x, pos.y + center.y * lossyScale.y), new Vector2(dx, dy));
        }
        _OnDrawGizmosSelected();
    }

    protected virtual void _OnDrawGizmosSelected()
    {
        
    }

    /// <summary>
    /// Example in preset-box mode: local position (10, 0), scale (2, 2), center (0, 50) and size
    /// (100, 200) give dx 200 and dy 400. The rectangle then starts at x 10 + 0 - 100 = -90 and y 0
    /// + 100 - 200 = -100, and is 200 wide and 400 high, so it is centered on position plus scaled
    /// center. In sprite mode, each call replaces the buffer with a new array sized to the sprite's
    /// current rectangles.
    /// </summary>
    public Rect[] GetHitRectOnWorld()
    {
        var pos = (Vector2)CacheTransform.localPosition;
        var scal = (Vector2)CacheTransform.localScale;
        if (useXSpriteHitRect)
        {
            var hs = xSprite.GetHitRect();
            hitRect = new Rect[hs.Length];
            for (int i = 0; i < hs.Length; i++)
            {
                hitRect[i] = new Rect(pos.x + hs[i].x * scal.x, pos.y + hs[i].y * scal.y, hs[i].width * scal.x, hs[i].height * scal.y);
            }
        }
        else
        {
            var dx = size.x * scal.x;
            var dy = size.y * scal.y;
            hitRect[0] = new Rect(pos.x + center.x * scal.x - dx * 0.5f, pos.y + center.y * scal.y - dy * 0.5f, dx, dy);
        }
        return hitRect;
    }

    public void UnderAttacked()
    {
        // The color is forced to white first, then tweened to red in 0.025 s and yoyoed over two
        // loops, so the flash always ends back at white.
        xSprite.color = Color.white;
        HOTween.To(xSprite, 0.025f, new TweenParms().Prop("color", Color.red).Ease(EaseType.EaseInOutQuad).Loops(2, LoopType.Yoyo));
    }

    public virtual void StartComeonAnimation(DeleOnComplete callback, float delay)
    {
        // The running enumerator is kept in ComeonAnimation, and the coroutine sets it back to
        // null when the entrance ends.
        ComeonAnimation = Coro_ComeonAnimation(callback, delay);
        //出场特效
        StartCoroutine(ComeonAnimation);
    }

    IEnumerator Coro_ComeonAnimation(DeleOnComplete callback, float delay)
    {
        yield return new WaitForSeconds(delay);

        // The entrance effect appears at fixed local position (-100, 400). After 1.2 s the boss
        // tweens to (1000, 150) over 1 s, and the callback fires once that second has elapsed.
        Effect ef = (Effect)ObjectFactory.CreateObject(comeOnEffect, MGameMain.GetInstance().effectLayer);
        ef.transform.localPosition = new Vector2(-100, 400);
        ef.StartEffect();
        yield return new WaitForSeconds(1.2f);
        HOTween.To(CacheTransform, 1f, new TweenParms().Prop("localPosition", new Vector3(1000f, 150f)).Ease(EaseType.EaseOutBack));
        yield return new WaitForSeconds(1f);
        callback();
        ComeonAnimation = null;
    }

    public virtual void PlayerAnimation(int anima)
    {
        
    }

    private void CallBack_XspriteStop()
    {
        // When the death action finishes, destruction follows. When any other non-normal action
        // finishes, the main sprite and every module sprite go back to the normal action, unless
        // PlayAnime disabled that. A normal action finishing changes nothing.
        if (xSprite.Action == bossDeadAction.actionID)
        {//死亡动作播放完毕
            DeadOver();
        }
        else if (xSprite.Action != bossNormalAction.actionID)
        {//攻击动作播放完成
            if (!notAutoResetNromalAnimation)
            {
                ChangXSpriteAction(bossNormalAction);
                ChangMutliXpriteAction(moduleXsprite, bossNormalAction);
            }
        }
    }

    protected void ChangXSpriteAction(XSprite sp, XSpriteActionInfo info)
    {
        // A disabled sprite is skipped entirely and keeps its old action. Example: playSpeed 0.5
        // with a base speed of 24 gives a frameSpeed of 12. SequenceFrame 0 restarts the new
        // action from its first frame.
        if (sp.enabled)
        {
            sp.frameSpeed = info.playSpeed * xSpriteBaseFPS;
            sp.Action = info.actionID;
            sp.LoopTimes = info.loop;
            sp.SequenceFrame = 0;
            sp.Play(false);
        }
    }

    protected void ChangXSpriteAction(XSpriteActionInfo info)
    {
        ChangXSpriteAction(xSprite, info);
    }

    protected void ChangMutliXpriteAction(XSprite[] xps, XSpriteActionInfo info)
    {
        for (int i = 0; i < xps.Length; i++)
        {
            ChangXSpriteAction(xps[i], info);
        }
    }

    public void BossDead(DeleOnComplete onComplete)
    {
        // The callback is held until the death action finishes, when DeadOver invokes it. Only the
        // main sprite plays the death action.
        saveCallBack = onComplete;
        ChangXSpriteAction(bossDeadAction);
        AudioManager.Instance().Play(deadAudio);
        if (bombEffect)
        {
            Effect ef = ObjectFactory.CreateObject(bombEffect, MGameMain.GetInstance().effectLayer) as Effect;
            // The explosion is placed at the boss's local position offset by the preset collision
            // center.
            ef.CacheTranform.localPosition = (Vector2)CacheTransform.localPosition + center;
            ef.StartEffect();
        }
    }

    private void DeadOver()
    {
        if (saveCallBack != null)
            saveCallBack();
        Destroy(gameObject);//Over
    }

    public virtual void BossEscape(DeleOnComplete onComplete)
    {
        // EscapeOver runs when the 1 s tween toward (1450, 350) completes.
        escapeCompleteCallBack = onComplete;
        AudioManager.Instance().Play(AudioIDManager.Single.bossEscapeAudio);
        HOTween.To(CacheTransform, 1f, new TweenParms().Prop("localPosition", new Vector3(1450f, 350f, 0f)).OnComplete(EscapeOver).Ease(EaseType.EaseInBack));
    }

    protected void EscapeOver()
    {
        // Unlike DeadOver, this calls the stored callback without a null check, so BossEscape
        // needs a non-null onComplete.
        escapeCompleteCallBack();
        Destroy(gameObject);//Over
    }

    public virtual void PlayAnime(int animeID, int loopNum, float playSpeed)
    {
        XSpriteActionInfo info;
        info.actionID = animeID;
        // A loopNum of -1 means play once and then stay on that action: the loop count becomes 1
        // and auto-return is switched off. Any other value plays that many loops and then returns
        // to normal. The main sprite and all module sprites receive the action.
        info.loop = (loopNum == -1) ? 1 : loopNum;
        info.playSpeed = playSpeed;
        notAutoResetNromalAnimation = loopNum == -1;
        ChangXSpriteAction(info);
        ChangMutliXpriteAction(moduleXsprite, info);
    }
    
    public virtual void PlayAnime(int animeID, int loopNum, float playSpeed, bool regain)
    {
        XSpriteActionInfo info;
        info.actionID = animeID;
        info.loop = loopNum;
        info.playSpeed = playSpeed;
        // Here the loop count passes through unchanged, and regain alone decides whether the boss
        // returns to the normal action afterwards.
        notAutoResetNromalAnimation = !regain;
        ChangXSpriteAction(info);
        ChangMutliXpriteAction(moduleXsprite, info);
    }

    public Vector2 GetPosition()
    {
        return (Vector2)CacheTransform.localPosition;
    }

    public enum BossActionType
    {
        ObSmall, ObBig, ObAfloat, ObFly
    }
}
