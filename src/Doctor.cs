/*
 * Moves this object relative to the player and makes it hop along the scene's floors on its own.
 * Each Update picks a horizontal speed from the current state and shifts local x by that speed
 * minus the player's. It then uses the distance run as the time step of a parabolic hop whose
 * gravity and launch speed Start derives from the period and amplitude fields. BeginFly and
 * CallBoss switch state and store a callback that OnXspritePlayOver runs once the matching
 * animation finishes. Start needs MGameMain's instance, and relies on Awake having cached the
 * sprite and transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class Doctor : MonoBehaviour
{
    /// <summary>
    /// Hop length and height are measured in run distance, not seconds; Start turns them into
    /// drGravityForPixel and drJumpSpeedForPixel.
    /// </summary>
    public float drJumpPeriodForPixel;
    public float drJumpAmplitudeForPixel;
    public XSpriteActionInfo runInfo;
    public XSpriteActionInfo lookBackInfo;
    public XSpriteActionInfo speedUpInfo;
    public XSpriteActionInfo jumpInfo;
    public XSpriteActionInfo dropInfo;
    public XSpriteActionInfo enterFlyInfo;
    public XSpriteActionInfo callBossInfo;

    [HideInInspector]
    public bool gameBegin;

    public float speedMutli = 0.999f;
    public float speedUpMutli = 1.1f;
    public float lookBackDistance = 600;
    public float speedUpDistance = 300f;
    public float cliffJumpDistance = 30;

    private XSprite xSprite;
    private float baseFps;
    private MGameMain gameMain;
    private MGameFlow gameFlow;

    [HideInInspector]
    public Transform cacheTransform;
    private GameObject cacheGameObject;

    /// <summary>
    /// Vertical speed per unit of run distance; positive is upward, and it is capped at -2000 when
    /// falling.
    /// </summary>
    private float nowUpSpeedForPixel;
    private float drGravityForPixel;
    private float drJumpSpeedForPixel;

    private bool enterFlyOk = false;
    private System.Action enterFlyOver;

    private bool callBossOk = false;
    private System.Action callBossOver;

    private XSpriteActionInfo nowRunInfo;

    private DoctorState nowState = DoctorState.normal;

    private void Awake()
    {
        xSprite = GetComponent<XSprite>();
        baseFps = xSprite.frameSpeed;
        cacheTransform = transform;
        cacheGameObject = gameObject;
    }

    private void Start()
    {
        gameMain = MGameMain.GetInstance();
        gameFlow = gameMain.gameFlow;
        Reset();
        gameBegin = true;
        float jumpHalfTime = drJumpPeriodForPixel * 0.5f;
        // Example: period 200 and amplitude 50 give a half time of 100, gravity -2 × 50 / 100² =
        // -0.01 and launch speed 1, whose peak 1² / (2 × 0.01) is exactly 50.
        drGravityForPixel = -2 * drJumpAmplitudeForPixel / (jumpHalfTime * jumpHalfTime);
        drJumpSpeedForPixel = Mathf.Abs(drGravityForPixel) * jumpHalfTime;

        // Subscribed here so OnXspritePlayOver can react when the enterFly and callBoss animations
        // finish.
        xSprite.CallBack_PlayOver += OnXspritePlayOver;
    }

    public void Reset()
    {
        nowRunInfo = runInfo;
        ChangXSpriteAction(nowRunInfo);
        nowUpSpeedForPixel = 0;
    }

    public void Hide()
    {
        cacheGameObject.SetActive(false);
    }

    public void Show()
    {
        cacheGameObject.SetActive(true);
    }

    private void Update()
    {
        GameCharacter role = gameMain.Player;
        Vector2 nowPosition = cacheTransform.localPosition;
        // Positive when this object is ahead of the player; the state thresholds below compare
        // against it.
        float dis = cacheTransform.localPosition.x - role.GetPosition().x;
        float roleSpeed = role.GetNowSpeed();
        float runDistance = 0;

        switch (nowState)
        {
            case DoctorState.normal:
                float maxSpeed = Mathf.Max(roleSpeed, gameMain.GetNowBaseSpeed()) * speedMutli;
                runDistance = maxSpeed * Time.deltaTime;
                // Position is in the player's frame, so only the difference from the player's
                // speed moves it; while gameBegin is true, the player's speed is added instead of
                // subtracted.
                cacheTransform.localPosition += Vector3.right * (maxSpeed - (gameBegin ? -roleSpeed : roleSpeed)) * Time.deltaTime;
                if (!gameBegin)
                {
                    // With the defaults 300 and 600, at dis 450 it switches to the lookBack
                    // animation, and at dis 250 it enters speedup.
                    if (dis < speedUpDistance)
                    {
                        nowState = DoctorState.speedup;
                        if (xSprite.Action == nowRunInfo.actionID)
                        {
                            ChangXSpriteAction(speedUpInfo);
                        }
                        nowRunInfo = speedUpInfo;
                    }
                    else if (dis < lookBackDistance && !nowRunInfo.Equals(lookBackInfo))
                    {
                        if (xSprite.Action == nowRunInfo.actionID)
                        {
                            ChangXSpriteAction(lookBackInfo);
                        }
                        nowRunInfo = lookBackInfo;
                    }
                }
                break;
            case DoctorState.speedup:
                float minSpeed = roleSpeed * speedUpMutli;
                runDistance = minSpeed * Time.deltaTime;
                cacheTransform.localPosition += Vector3.right * (minSpeed - roleSpeed) * Time.deltaTime;
                break;
            case DoctorState.beginFly:
                if (!enterFlyOk)
                {
                    // Drops back at 0.4 of the player's speed until within 500, then plays
                    // enterFly once; OnXspritePlayOver fires the callback and hides it.
                    float moveSpeed = roleSpeed * 0.6f;
                    runDistance = moveSpeed * Time.deltaTime;
                    cacheTransform.localPosition += Vector3.right * (moveSpeed - roleSpeed) * Time.deltaTime;
                    if (dis < 500)
                    {
                        ChangXSpriteAction(enterFlyInfo);
                        enterFlyOk = true;
                    }
                }
                break;
            case DoctorState.callBoss:
                // Before the call, speedMutli squared lets it fall back toward the player; after
                // it, speedUpMutli pulls it ahead until it is over 1200 ahead and hides.
                float callSpeed = roleSpeed * (callBossOk ? speedUpMutli : speedMutli * speedMutli);
                runDistance = callSpeed * Time.deltaTime;
                cacheTransform.localPosition += Vector3.right * (callSpeed - roleSpeed) * Time.deltaTime;
                if (!callBossOk)
                {
                    // Nearer than lookBackDistance - 50 it plays callBoss; between that and
                    // lookBackDistance + 100 it looks back.
                    if (dis < lookBackDistance - 50 && xSprite.Action != callBossInfo.actionID)
                    {
                        ChangXSpriteAction(callBossInfo);
                    }
                    else if (dis < lookBackDistance + 100 && !nowRunInfo.Equals(lookBackInfo))
                    {
                        if (xSprite.Action == nowRunInfo.actionID)
                        {
                            ChangXSpriteAction(lookBackInfo);
                        }
                        nowRunInfo = lookBackInfo;
                    }
                }
                else if (dis > 1200)
                {
                    Hide();
                }
                break;
        }


        //开始检查平台
        List<Floor> floorList = gameFlow.GetOnSceneFloorList();
        int floorCount = floorList.Count;

        float _gravity = drGravityForPixel;
        // Run distance this frame acts as the time step, so hops scale with horizontal movement
        // and stall when runDistance is zero.
        float _time = runDistance;
        //随Y轴移动
        float moveDistance = nowUpSpeedForPixel * _time + 0.5f * _gravity * _time * _time;
        int board = -1;
        float hitY = 0;
        bool onFloor = false;

        //竖直方向检查是否落到平台上
        if (nowUpSpeedForPixel <= 0)
        {
            // Landing is tested only while not rising, along a segment from 20 above the current
            // position to the projected one; if several floors are hit, the last one in the list
            // wins.
            Vector2 playerPosition = nowPosition + new Vector2(0, moveDistance);
            for (int i = 0; i < floorCount; i++)
            {
                Vector2 rstPosition;
                if (floorList[i].CheckHorizontalPointHit(nowPosition + Vector2.up * 20, playerPosition, out rstPosition))
                {
                    board = i;
                    hitY = rstPosition.y;
                }
            }
        }

        if (board == -1)
        {
            // With no floor hit it moves freely, unless the step would take it to or below y 0,
            // which acts as ground.
            if (nowUpSpeedForPixel > 0 || cacheTransform.localPosition.y + moveDistance > 0)
            {
                //如果是往上或者没有落到地面上
                cacheTransform.localPosition = new Vector2(cacheTransform.localPosition.x, cacheTransform.localPosition.y + moveDistance);
                nowUpSpeedForPixel = Mathf.Max(nowUpSpeedForPixel + _gravity * _time, -2000f);
                onFloor = false;
            }
            else
            {
                cacheTransform.localPosition = new Vector2(cacheTransform.localPosition.x, 0);
                nowUpSpeedForPixel = 0;
                onFloor = true;
            }
        }
        else
        {
            cacheTransform.localPosition = new Vector2(cacheTransform.localPosition.x, hitY);
            nowUpSpeedForPixel = 0;
            onFloor = true;
        }
        //落地修正代码
        if (onFloor)
        {
            int checkEdgeBoard = -1;
            Vector2 newPosition = cacheTransform.localPosition;

            // Finds the first floor it stands on: x inside the floor's span and y within 10 of the
            // floor's right height point.
            for (int i = 0; i < floorCount; i++)
            {
                Vector2 floorPosition = floorList[i].CacheTranform.localPosition;
                if (newPosition.x < floorPosition.x + floorList[i].width && newPosition.x > floorPosition.x && Mathf.Abs(newPosition.y - (floorPosition.y + floorList[i].GetRightHorizontalPointY())) < 10)
                {
                    checkEdgeBoard = i;
                    break;
                }
            }



            //清空 确定不允许修正
            int forJumpCheckEdgeBoard = -1;

            if (checkEdgeBoard != -1)
            {
                //确定当前站立的板子的右侧
                float rightX = floorList[checkEdgeBoard].CacheTranform.localPosition.x + floorList[checkEdgeBoard].width;

                float minX = 100000000;
                //如果没有超出板子的一半则不处理
                if (rightX - newPosition.x < floorList[checkEdgeBoard].width / 2)
                {
                    for (int j = 0; j < floorList.Count; j++)
                    {
                        Vector2 floorPosition = floorList[j].CacheTranform.localPosition;
                        //如果板子在右侧0.5
                        if (floorPosition.x > rightX - floorList[checkEdgeBoard].width / 2)
                        {
                            //如果可以在右侧站立
                            if (floorPosition.x < rightX + floorList[checkEdgeBoard].width * 0.5f && newPosition.y + 10 > floorPosition.y + floorList[j].GetLeftHorizontalPointY())
                            {
                                // A floor starting before rightX + width/2 whose left height is
                                // below y + 10 can be reached by walking, so no hop is needed.
                                forJumpCheckEdgeBoard = -1;
                                break;
                            }
                            else if (floorPosition.x < minX)
                            {
                                // Otherwise it remembers the leftmost floor ahead as a reason to
                                // hop.
                                forJumpCheckEdgeBoard = j;
                                minX = floorPosition.x;
                            }
                        }
                    }
                }
            }

            //若不是悬崖或修正失败，继续起跳
            if (checkEdgeBoard == -1 || forJumpCheckEdgeBoard != -1)
            {
                // Hops when not on a recognised floor (including the y 0 ground) or when only
                // distant or higher floors lie ahead. It stays grounded on the first half of a
                // floor, before a reachable floor, or with nothing ahead.
                nowUpSpeedForPixel = drJumpSpeedForPixel;
            }
        }
    }

    protected void ChangXSpriteAction(XSpriteActionInfo info)
    {
        // Does nothing while the sprite is disabled; frame speed scales the baseFps captured in
        // Awake.
        if (xSprite.enabled)
        {
            xSprite.frameSpeed = info.playSpeed * baseFps;
            xSprite.Action = info.actionID;
            xSprite.LoopTimes = info.loop;
            xSprite.SequenceFrame = 0;
            xSprite.Play(false);
        }
    }

    private void OnXspritePlayOver()
    {
        if (nowState == DoctorState.beginFly && xSprite.Action == enterFlyInfo.actionID)
        {
            enterFlyOver();
            enterFlyOver = null;
            Hide();
        }
        else if (nowState == DoctorState.callBoss && xSprite.Action == callBossInfo.actionID)
        {
            callBossOk = true;
            callBossOver();
            callBossOver = null;
            nowRunInfo = speedUpInfo;
            ChangXSpriteAction(nowRunInfo);
        }
    }

    /// <summary>
    /// The callback runs once when the enterFly animation ends; it is then cleared and this object
    /// hidden.
    /// </summary>
    public void BeginFly(System.Action comple)
    {
        enterFlyOver = comple;
        nowState = DoctorState.beginFly;
        enterFlyOk = false;
    }

    /// <summary>
    /// The callback runs once when the callBoss animation ends, after which the speed-up animation
    /// plays.
    /// </summary>
    public void CallBoss(System.Action callComple)
    {
        callBossOver = callComple;
        nowState = DoctorState.callBoss;
        callBossOk = false;
    }
    enum DoctorState { normal, speedup, beginFly, callBoss }
}
