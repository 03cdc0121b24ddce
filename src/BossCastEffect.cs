/*
 * Pooled projectile thrown from a boss toward a target. After StartCast registers it on the game
 * flow's move list, each Move call advances it along a straight line toward a point offset from
 * the target. Its progress is proportional to how far the world has scrolled, and on arrival it
 * plays the bomb action. It goes back to ObjectFactory either when the bomb action finishes or
 * when it drifts past the left edge. Uninstall then hides it and takes it off the move list.
 */
using UnityEngine;

public class BossCastEffect : PoolMonoBehaviour, IMoveObject
{
    public XSprite xSprite;
    public XSpriteActionInfo normal;
    public XSpriteActionInfo bombAction;
    private float xSpriteBaseFPS;
    private MeshRenderer meshRenderer;
    private Transform targetTF;
    private Vector2 startPos;
    private float needDis, passDis;

    private void Awake()
    {
        meshRenderer = renderer as MeshRenderer;
        xSpriteBaseFPS = xSprite.frameSpeed;
    }

    private void Start()
    {
        xSprite.CallBack_PlayOver += CallBack_ActionPlayOver;
    }

    public virtual void StartCast(Transform target, float needDistance)
    {
        // Progress is reset so that a reused pooled instance starts a fresh flight from wherever
        // it is currently placed.
        passDis = 0;
        needDis = needDistance;
        ChangXSpriteAction(normal);
        targetTF = target;
        startPos = (Vector2)Transform.localPosition;
        MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
    }
    
    public override void ResetObject()
    {
        used = true;
        meshRenderer.enabled = true;
        xSprite.enabled = true;
    }

    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        meshRenderer.enabled = false;
        xSprite.enabled = false;
        MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        if (onComplete != null)
            onComplete();
    }

    public override bool Prestrain()
    {
        return false;
    }

    public Transform CacheTranform { get { return Transform; } }

    public void Move(float worldMovedDis)
    {
        // Example: with needDis 400 and moves of 100, the projectile is 0.25, 0.5, 0.75 and 1.0 of
        // the way there; at 1 it sits at the target plus (-20, 50) and the bomb action starts. The
        // absolute value keeps progress growing whatever the scroll sign. The target's position is
        // read on each call, so the aim follows a moving target.
        if (passDis < needDis)
        {//如果没有到达目标点
            passDis += Mathf.Abs(worldMovedDis);
            var percentage = Mathf.Clamp01(passDis / needDis);
            var dir = (((Vector2)targetTF.localPosition + new Vector2(-20f, 50f)) - startPos) * percentage;
            Transform.localPosition = startPos + dir;
            if (percentage.Equals(1f))
                Bomd();
        }
        else
        {
            // After arrival, the projectile scrolls with the world and is removed once x falls
            // below -200 times its own x scale.
            var og = Transform.localPosition;
            CacheTranform.localPosition = new Vector3(og.x + worldMovedDis, og.y, og.z);
            if (CacheTranform.localPosition.x < -200 * CacheTranform.localScale.x)
                ObjectFactory.DeteleObject(this);
        }
    }

    void Bomd()
    {
        ChangXSpriteAction(bombAction);
    }

    void CallBack_ActionPlayOver()
    {
        if (xSprite.Action == bombAction.actionID)
            ObjectFactory.DeteleObject(this);
    }

    protected void ChangXSpriteAction(XSpriteActionInfo info)
    {
        // Changes are ignored while the sprite is disabled, which is the state Uninstall leaves it
        // in until ResetObject re-enables it. Speed is scaled from the base value captured in
        // Awake.
        if (xSprite.enabled)
        {
            xSprite.frameSpeed = info.playSpeed * xSpriteBaseFPS;
            xSprite.LoopTimes = info.loop;
            xSprite.SequenceFrame = 0;
            xSprite.Action = info.actionID;
        }
    }
}
