/*
 * Pooled stage element that scrolls with the world and can follow one scripted movement pattern,
 * chosen by movementType with its settings in movementParams. SetPosition places the node and
 * precomputes the pattern's start state. MovementUpdate adds that frame's pattern offset to
 * frameVelocity. Move then adds the world scroll, applies the total with one Translate, clears the
 * total and recycles the node once it has left the screen on the left. One-shot patterns set
 * movementType to None and remove themselves from the game flow's movement list when they finish.
 * Uninstall clears the lists and parameters before the node returns to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
public class StageNodeBase : PoolMonoBehaviour, IMoveObject
{

    //关闭游戏时会关闭的时间，对于装饰类物品使其保留
    public Behaviour[] unusedPauseComponents;
    public bool dontFollowSceneStop;
    //缓存对象
    protected GameObject myGameObject;
    protected Transform myTransform;
    protected Collider2D myCollider;
    protected GameData gameData;

    [HideInInspector]
    public float spriteWidth;
    [HideInInspector]
    public float spriteHeight;

    #region 特殊运动相关

    protected SpriteRenderer spriteRender;
    [HideInInspector]
    public StageNodeMovementType movementType;
    [HideInInspector]
    public List<float> movementParams;


    private float targetY;
    //原始y坐标
    private float rawY;
    //目标移动x坐标
    private float targetMoveX;
    //移动进度
    private float movementProgress;
    //简谐波各项参数
    private float w;
    private float amplitude;
    private float phi;
    //随相对运动记录的世界速度
    private float horizontalRoleSaveSpeed;
    private float horizontalRoleDis;
    private float horizontalNodeDis;


    //本Node已经运动的时间
    private float movementedTimer;


    //因为场景或者游戏暂停造成的运动暂停
    private bool movePause;

    #endregion


    /// <summary>
    /// Per-frame displacement accumulator; offsets added by MovementUpdate are applied and cleared
    /// by the next Move.
    /// </summary>
    protected Vector2 frameVelocity = Vector2.zero;


    void Awake()
    {
        spriteRender = renderer as SpriteRenderer;
        myGameObject = gameObject;
        myTransform = transform;
        myCollider = collider2D;
        gameData = GameData.GetInstance();
        // SetSize runs before Node_Init so subclasses already see sprite sizes; the default
        // SetSize needs a SpriteRenderer that has a sprite.
        SetSize();
        Node_Init();
    }

    /// <summary>
    /// 所有方法完成之后执行
    /// </summary>
    protected virtual void Node_Init()
    {

    }

    /// <summary>
    /// 设置
    /// </summary>
    protected virtual void SetSize()
    {
        // Sizes are the sprite rect in texture pixels; CheckOutScreen compares them directly with
        // the local x.
        spriteWidth = spriteRender.sprite.rect.width;
        spriteHeight = spriteRender.sprite.rect.height;
    }

    protected virtual void SetSize(Vector2 size)
    {
        spriteWidth = size.x;
        spriteHeight = size.y;
    }

    public virtual void SetPosition(Vector3 pos)
    {
        MGameMain gm = MGameMain.GetInstance();
        if (movementType == StageNodeMovementType.VerticalMove)
        {
            // Params: [0] direction flag, [1] trigger distance, [2] y offset, [3] duration.
            // Example: pos.y 100, [2] 50 and flag 1 start the node at 150 and move it to 100; any
            // other flag moves it from 100 to 150.
            if ((int)movementParams[0] == 1)
            {
                rawY = pos.y + movementParams[2];
                targetY = pos.y;
            }
            else
            {
                rawY = pos.y;
                targetY = pos.y + movementParams[2];
            }
            myTransform.localPosition = new Vector3(pos.x, rawY, pos.z);
        }
        else if (movementType == StageNodeMovementType.Sinusoid)//简谐波
        {
            //参数1：幅度， 2：周期 3：时间延迟
            amplitude = movementParams[0];
            // Params: [0] amplitude, [1] period along x, [2] delay. Example: period 200 and delay
            // 50 give progress 0.25, phi π/2 and rawY = pos.y - amplitude, so the node sits
            // exactly at pos.y when pos.x equals roleBebinPosition.x.
            float realDelayProgress = (movementParams[2] % movementParams[1]) / movementParams[1];
            float deviation = amplitude * Mathf.Sin(2 * Mathf.PI * realDelayProgress);
            rawY = pos.y - deviation;
            w = 2 * Mathf.PI / movementParams[1];
            phi = (movementParams[2] % movementParams[1]) * w;
            float newY = amplitude * Mathf.Sin(w * (pos.x - gm.roleBebinPosition.x) + phi);
            myTransform.localPosition = new Vector2(pos.x, rawY + newY);
        }
        else if (movementType == StageNodeMovementType.HorizontalMove)
        {
            horizontalRoleSaveSpeed = gm.GetNowBaseSpeed();
            // The time the role needs to reach this x at the saved base speed: pos.x 1000, start 0
            // and speed 500 give 2 s, so with [0] 30 the node is placed 60 units further right,
            // ahead of its leftward drift.
            float movedDistance = (pos.x - gm.roleBebinPosition.x) / horizontalRoleSaveSpeed;
            myTransform.localPosition = new Vector2(pos.x + movementParams[0] * movedDistance, pos.y);
        }
        else if (movementType == StageNodeMovementType.DistanceMove)
        {
            // Params: [0] start distance, [1] end distance, [2] x travel, [3] y travel; the node
            // starts offset back by the travel and ends up at pos.
            rawY = pos.y - movementParams[3];
            targetY = pos.y;
            float rawX = pos.x - movementParams[2];
            myTransform.localPosition = new Vector3(rawX, rawY, pos.z);
            movementProgress = 0;
            
        }
        else
        {
            myTransform.localPosition = pos;
        }

    }

    /// <summary>
    /// 因游戏暂停而使元素暂停
    /// </summary>
    public void PauseMove()
    {
        movePause = true;
    }

    /// <summary>
    /// 游戏从暂停恢复
    /// </summary>
    public void RegainMove()
    {
        movePause = false;
    }

    /// <summary>
    /// 监测是否已经超出所在场景的背景大小了，是的话则回收
    /// </summary>
    protected virtual void CheckOutScreen()
    {
        // Recycled once it is more than twice its width left of the origin; width 64 means
        // recycling at x < -128.
        if (myTransform.localPosition.x < -spriteWidth * 2)
        {
            ObjectFactory.DeteleObject(this);
        }
    }

    /// <summary>
    /// 所有使该障碍产生特殊运动的计算都在这里
    /// </summary>
    public virtual void MovementUpdate(float roleX)
    {
        MGameMain gm = MGameMain.GetInstance();

		MGameFlow gameFlow = gm.gameFlow;

        switch (movementType)
        {
            case StageNodeMovementType.DistancePlayAnime:
                // Fires once the role comes within [0] of the node; the pattern then ends.
                if (roleX > myTransform.localPosition.x - movementParams[0])
                {
                    PlayAnime();
                    movementType = StageNodeMovementType.None;
                    gameFlow.RemoveElementOnMovementStageList(this);
                }
                break;

            case StageNodeMovementType.VerticalMove:

                if (roleX > myTransform.localPosition.x - movementParams[1])
                {
                    movementedTimer += Time.deltaTime;
                    // Progress is time since the trigger divided by [3]; Mathf.Lerp clamps it, so
                    // the last step lands exactly on targetY and only the y difference is queued.
                    float newProgress = movementedTimer / movementParams[3];
                    float newY = Mathf.Lerp(rawY, targetY, newProgress);
                    Vector2 vertialMove = new Vector2(0, newY - myTransform.localPosition.y);
                    frameVelocity += vertialMove;
                    if (newProgress >= 1)
                    {
                        movementType = StageNodeMovementType.None;
					    gameFlow.RemoveElementOnMovementStageList(this);

                    }
                }


                break;

            case StageNodeMovementType.Sinusoid:

                // Each frame y is reset to rawY plus the wave value at the node's distance ahead
                // of the role, so the wave advances as that distance shrinks.
                float newdeviation = amplitude * Mathf.Sin(w * (myTransform.localPosition.x - roleX) + phi);
                Vector2 sinusoidMove = new Vector2(0, rawY + newdeviation - myTransform.localPosition.y);
                frameVelocity += sinusoidMove;
                break;

            case StageNodeMovementType.HorizontalMove:
                // The drift follows the change in base speed since SetPosition: [0] 30 with the
                // speed now doubled gives 60 units per second leftward.
                float saveSpeed = movementParams[0] * (gm.GetNowBaseSpeed() / horizontalRoleSaveSpeed) * Time.deltaTime;

                Vector2 horizontalMove = new Vector2(-saveSpeed, 0);
                frameVelocity += horizontalMove;

                break;
            case StageNodeMovementType.CustomSpeed:
                // A constant velocity of ([0], [1]) units per second that never ends on its own.
                Vector2 selfMove = new Vector2(movementParams[0] * Time.deltaTime, movementParams[1] * Time.deltaTime);
                frameVelocity += selfMove;
                break;
            case StageNodeMovementType.DistanceMove:
                float localPosX = myTransform.localPosition.x;
                float nowDis = localPosX - roleX;
                if (nowDis <= movementParams[0])
                {
					// Example: [0] 300, [1] 100 and distance 200 give progress 0.5; only the
					// change since last frame is applied, so the total travel equals exactly ([2],
					// [3]) at progress 1.
					float nowProgress = 1 - Mathf.Clamp01((nowDis - movementParams[1]) / (movementParams[0] - movementParams[1]));
                    float deltaProg = nowProgress - movementProgress;
                    //运动距离
                    float xDis = movementParams[2] * deltaProg;
                    float yDis = movementParams[3] * deltaProg;
                    frameVelocity += new Vector2(xDis, yDis);
                    movementProgress = nowProgress;
                    

                    if (movementProgress >= 1)
                    {
                        movementType = StageNodeMovementType.None;
					    gameFlow.RemoveElementOnMovementStageList(this);
                    }
                }
                break;
        }
    }


	/// <summary>
	/// 运动到一定程度后播放动画
	/// </summary>
	protected virtual void PlayAnime()
    {

    }

    #region 虚拟方法实现

    public override void ResetObject()
    {
        used = true;
        movementedTimer = 0;
        frameVelocity = Vector2.zero;
        for (int i = 0; i < unusedPauseComponents.Length; i++)
        {
            unusedPauseComponents[i].enabled = true;
        }
    }

    public override void Uninstall(System.Action onComplete)
    {
        // Stops any pending Invoke calls so none fire while the node sits in the pool.
        CancelInvoke();
        //回归其他工厂之前重置状态
        myTransform.localPosition = new Vector3(-1000, 0, 0);
        if (myTransform.localRotation != Quaternion.Euler(Vector3.zero))
        {
            myTransform.localRotation = Quaternion.Euler(Vector3.zero);
        }
        if (myTransform.localScale != Vector3.one)
        {
            myTransform.localScale = Vector3.one;
        }

        used = false;
        MGameFlow gameFlow = MGameMain.GetInstance().gameFlow;
        //我们可能会把一个Node打断，所以还需要去掉记录
        gameFlow.RemoveElementOnMoveList(this);
        // Removing the node from both lists lets an interrupted pattern stop receiving updates.
        gameFlow.RemoveElementOnMovementStageList(this);
        movementType = StageNodeMovementType.None;
        if (movementParams != null)
        {
            movementParams.Clear();
        }
        else {
            // Guarantees a list exists for the next SetPosition to read.
            movementParams = new List<float>();
        }
        // Components in unusedPauseComponents stay disabled while pooled; ResetObject turns them
        // back on.
        for (int i = 0; i < unusedPauseComponents.Length; i++)
        {
            unusedPauseComponents[i].enabled = false;
        }
        if (onComplete != null)
        {
            onComplete();
        }
    }

    public override bool Prestrain()
    {
        //不需要预加载；
        return false;
    }

    #endregion

    public Transform CacheTranform
    {
        get
        {
            if (myTransform == null)
            {
                myTransform = transform;
            }
            return myTransform;
        }
    }

    public virtual void Move(float worldMovedDis)
    {
        if (movePause)
        {
            return;
        }

        MGameMain gm = MGameMain.GetInstance();
        Vector3 targetPos = CacheTranform.localPosition;

        //是否随场景移动而停止，如果不是的话将会脱节脱节
        if (dontFollowSceneStop)
        {
            float targetMove = gm.GetNowBaseSpeed() * Time.deltaTime;
            // Both values are leftward, so Min takes the larger move: with the world stopped (0),
            // base speed 300 and dt 0.02, the node still moves -6.
            frameVelocity += new Vector2(Mathf.Min(worldMovedDis, -targetMove), 0);
        }
        else
        {
            frameVelocity += new Vector2(worldMovedDis, 0);
        }
        // Translate uses the node's local axes by default, so a rotated node moves along its
        // rotated axes; Uninstall restores zero rotation.
        CacheTranform.Translate(frameVelocity);
        frameVelocity = Vector2.zero;
        // The check runs after the move, so the node may be returned to the factory during this
        // same call.
        CheckOutScreen();
    }
}
