/*
 * Base obstacle that the player can hit, stomp or break. Its animation runs a named state machine:
 * SetState loads a per-theme animation, and a state can switch on animation end, on hitting the
 * player, or when the player comes within a distance. HitRole works out which side of the contact
 * it is from the two rectangles, and HitRoleHandle turns that into game flow actions. Damage
 * updates stats and combo score, spawns an effect, plays a sound and deletes the object. Bubbling
 * changes hits into coin drops, and reuse or uninstall registers or removes the obstacle in the
 * game flow list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 障碍物基类
public class ObstacleBase : StageNodeBase
{
#region 成员变量
    
    /* 编辑区域成员 */

    // 伤害值
    [NonSerialized]
    public int attack = 1;
    // 状态约束键
    [HideInInspector]
    public List<string> obstacleStateKeys = new List<string>();
    // 状态约束值
    [HideInInspector]
    public List<OnceStateConfig> obstacleStateVaules = new List<OnceStateConfig>();
    // 障碍物ID
    [NonSerialized]
    [HideInInspector]
    public string obstacleID;

    /* Feature */

    // 自定义关卡ID
    public int customID = -1;
    // 移动使用的路径
    private Vector3[] flyPath = null;
    // 大小
    public Vector2 size;
    // 击打点大小
    public Vector2 hitSize;
    // 击打点中心位置
    public Vector2 hitCenter;
    // 用精灵帧切帧点击打检测
    public bool useXSpriteHitRect;
    // 不能正常受到伤害
    public bool dontCanDamage;
    // 锁死属性
    [HideInInspector]
    public bool locked = false;
    // 击打检查已激活
    [HideInInspector]
    public bool hitActivated = false;
    /// <summary>
    /// This makes the hit counter rise at most once per reuse of the obstacle; ResetObject clears
    /// it.
    /// </summary>
    private bool saveChectHit = false;

    /* Instance */

    // 翻滚中的精灵
    private Transform tempTrans = null;
    // 角色Layer
    private LayerMask playerLayerMask;
    // 精灵渲染器
    private XSprite _xSprite = null;
    /// <summary>
    /// The component is fetched lazily so callers such as the gizmo drawing work before Node_Init
    /// has cached it.
    /// </summary>
    protected XSprite xSprite {
        get {
            if (_xSprite == null)
            {
                _xSprite = GetComponent<XSprite>();
            }
            return _xSprite;
        }
    }
    // 透明的属性
    private bool transparented = false;
    // 泡泡属性
    private bool isBubbled = false;
    /// <summary>
    /// This holds the working color whose alpha OnBlyFlyUpdate fades.
    /// </summary>
    private Color color;

    /* 在编辑区域不显示的 */
    protected Effect effect_Bubble;
    protected Effect effect_ChangeBubble;
    // 检查障碍物与角色碰撞方式
    public HitTestHandle roleUpHitHandle = HitTestHandle.AttackRole;
    public HitTestHandle roleDownHitHandle = HitTestHandle.Trample;
    public HitTestHandle roleLeftHitHandle = HitTestHandle.StemRole;
    /// <summary>
    /// AttackRole hurts the player, Trample lets the player stomp it, StemRole stabs from the side,
    /// and BounceRole knocks the player back.
    /// </summary>
    public enum HitTestHandle { AttackRole, Trample, StemRole, BounceRole }
    // 当前状态对象
    protected OnceStateConfig currentStateConfig;
    /// <summary>
    /// This is the contact side HitRole computes and passes on, used only by BounceRole.
    /// </summary>
    public enum Direction { Up, Down, Middle }
    
    // 状态动画的循环类型
    public enum StateAnimaLoopType { Node, Once, Loop }
    // 状态跳转类型
    public enum StateSkipType { None, AnimaOver, HitRole, DistanceRole }
    // 配置
    [Serializable]
    [HideInInspector]
    public struct OnceStateConfig
    {
        /* 基础动画设置 */
        public StateAnimaLoopType loopType;
        /// <summary>
        /// Per-theme overrides are stored as pairs of parallel lists: a key at index i matches the
        /// value at the same index in the paired list.
        /// </summary>
        public string defaultThemeFile;
        public string defaultThemeAction;
        public int defaultThemeFps;
        // 不同主题不一样的动画配置
        public List<int> otherThemeFileKeys;
        public List<string> otherThemeFileVaules;
        public List<int> otherThemeActionKeys;
        public List<string> otherThemeActionVaules;
        public List<int> otherThemeFpsKeys;
        public List<int> otherThemeFpsVaules;
        // 状态跳转类型
        public StateSkipType skipType;
        // 跳转到哪一个状态
        public string skipTarget;
        // 参数组
        public float[] skipParams;

        // 初始化
        public void InitTheme()
        {
            // The Add methods need these lists to exist. InitTheme creates them, and calling it
            // again throws away any existing overrides.
            otherThemeFileKeys = new List<int>();
            otherThemeFileVaules = new List<string>();
            otherThemeActionKeys = new List<int>();
            otherThemeActionVaules = new List<string>();
            otherThemeFpsKeys = new List<int>();
            otherThemeFpsVaules = new List<int>();
        }
        // 文件：判断
        public bool HasThemeFile(int key)
        {
            return otherThemeFileKeys.Contains(key);
        }
        // 文件：获取
        public string GetThemeFile(int key)
        {
            // IndexOf gives -1 for a missing key, and indexing with -1 throws, so callers check
            // the matching Has method first.
            int index = otherThemeFileKeys.IndexOf(key);
            return otherThemeFileVaules[index];
        }
        // 文件：添加
        public void AddThemeFile(int key, string vaule)
        {
            // Duplicates are not rejected; IndexOf finds the first match, so the earliest entry
            // for a key wins.
            otherThemeFileKeys.Add(key);
            otherThemeFileVaules.Add(vaule);
        }

        // 动作：判断
        public bool HasThemeAction(int key)
        {
            return otherThemeActionKeys.Contains(key);
        }
        // 动作：获取
        public string GetThemeAction(int key)
        {
            int index = otherThemeActionKeys.IndexOf(key);
            return otherThemeActionVaules[index];
        }
        // 动作：添加
        public void AddThemeAction(int key, string vaule)
        {
            otherThemeActionKeys.Add(key);
            otherThemeActionVaules.Add(vaule);
        }

        // 设置帧率：判断
        public bool HasThemeFps(int key)
        {
            return otherThemeFpsKeys.Contains(key);
        }
        // 设置帧率：获取
        public int GetThemeFps(int key)
        {
            int index = otherThemeFpsKeys.IndexOf(key);
            return otherThemeFpsVaules[index];
        }
        // 设置帧率：添加
        public void AddThemeFps(int key, int vaule)
        {
            otherThemeFpsKeys.Add(key);
            otherThemeFpsVaules.Add(vaule);
        }
    }

#endregion

#region Unity生命周期

    // Draw
    void OnDrawGizmosSelected()
    {
        // 障碍物框框
        Gizmos.DrawWireCube(transform.position + Vector3.up * size.y * 0.5f, size);
        // 碰撞框
        Gizmos.color = Color.cyan;
        // The gizmo shows either every hit rectangle from the sprite frames or the single
        // configured hit box.
        if (useXSpriteHitRect)
        {
            Rect[] rects = GetHitRectsOnWorld();
            for (int i = 0 ; i < rects.Length;++i)
            {
                Gizmos.DrawWireCube(new Vector2(rects[i].x + rects[i].width * 0.5f, rects[i].y + rects[i].height * 0.5f), new Vector2(rects[i].width, rects[i].height));
            }
        }else
        {
            Gizmos.DrawWireCube((Vector3)transform.position + 
                                ((Vector3)(new Vector2(this.hitCenter.x * Mathf.Abs(transform.localScale.x)
                        , this.hitCenter.y + Mathf.Abs(transform.localScale.y)))) +
                                Vector3.up * this.hitSize.y * 0.5f
                        , this.hitSize);
        }
        
    }
    
    // 设置尺寸
    protected override void SetSize()
    {
        // Obstacles take their dimensions from the configured size, not from the sprite.
        spriteWidth = size.x;
        spriteHeight = size.y;
    }
    // 生命周期：初始化
    protected override void Node_Init()
    {
        base.Node_Init();
        // 初始化
        playerLayerMask = 1 << LayerMask.NameToLayer("GameRole");
        _xSprite = GetComponent<XSprite>();
        // The play-over callback drives the state switches of type AnimaOver.
        _xSprite.CallBack_PlayOver += OnAnimaPlayOver;
        
        // _xSprite is appended to the pause-exempt components by copying into an array one longer.
        // Example: two existing entries give three, with _xSprite last. A null array counts as
        // empty.
        int length = unusedPauseComponents == null ? 0 : unusedPauseComponents.Length;
        Behaviour[] tempSave = new Behaviour[length + 1];
        for (int i = 0 ; i < length ; ++i)
        {
            tempSave[i] = unusedPauseComponents[i];
        }
        tempSave[length] = _xSprite;
        unusedPauseComponents = tempSave;
    }
    // 开启状态
    public void SetState(string stateName)
    {
        MGameMain gameMain = MGameMain.GetInstance();
        // 获取主题ID
        int theme = customID >= 0 ? customID : gameMain.currentStage.themeID;
        // 切换状态
        if (!obstacleStateKeys.Contains(stateName))
        {
            Debug.LogError("障碍物(ID:" + obstacleID + ")不存在状态：" + stateName);
            // An unknown state falls back to "default". If "default" is also missing, IndexOf
            // returns -1 and the lookup throws.
            stateName = "default";
        }
        int i = obstacleStateKeys.IndexOf(stateName);
        OnceStateConfig config = obstacleStateVaules[i];
        
        // 设置动画
        currentStateConfig = config;
        // Only the file override is checked, so any theme that has a file entry must also have
        // action and fps entries.
        if (config.HasThemeFile(theme))
        {
            xSprite.LoadDataByPath(config.GetThemeFile(theme));
            xSprite.ActionName = config.GetThemeAction(theme);
            xSprite.frameSpeed = config.GetThemeFps(theme);
            // Themed animations sort above the default one. Example: theme 3 gives order 104, the
            // default gives 100.
            xSprite.SortingOrder = 101 + theme;
        }else
        {
            xSprite.LoadDataByPath(config.defaultThemeFile);
            xSprite.ActionName = config.defaultThemeAction;
            xSprite.frameSpeed = config.defaultThemeFps;
            xSprite.SortingOrder = 100;
        }
        // Node freezes on the current frame, Once plays a single pass (which lets AnimaOver fire),
        // and Loop repeats without end.
        switch(config.loopType)
        {
            case StateAnimaLoopType.Node:
            {
                // 固定
                xSprite.Pause();
            }break;
            case StateAnimaLoopType.Once:
            {
                // 一次
                xSprite.LoopTimes = 1;
                xSprite.Play(false);
            }break;
            case StateAnimaLoopType.Loop:
            {
                // 循环
                xSprite.LoopTimes = 0;
                xSprite.Play(false);
            }break;
        }
    }
    // 移动
    public override void Move(float worldMovedDis)
    {
        base.Move(worldMovedDis);
        // 检查跳转类型
        switch(currentStateConfig.skipType)
        {
            case StateSkipType.DistanceRole:
            {
                MGameMain gameMain = MGameMain.GetInstance();
                // The distance is the obstacle's x minus the player's x. Example: obstacle at 300,
                // player at 100 and skipParams[0] 250 gives 200 < 250, so the state switches. The
                // new state's skip type governs the following frames.
                float distanceWithRole = CacheTranform.localPosition.x - gameMain.Player.GetPosition().x;
                if (distanceWithRole < currentStateConfig.skipParams[0])
                {
                    SetState(currentStateConfig.skipTarget);
                }
            }break;
        }
    }
    // 检查碰撞
    public virtual void HitRole(GameCharacter role)
    {
        // 进行碰撞条件判断
        Vector2 lastHeroPos = role.LastFramePosition;
        // The role rect spanning the obstacle's whole height counts as a side hit. The role's
        // bottom at or below the obstacle's bottom otherwise counts as Down, and anything else
        // counts as Up. Example: an obstacle rect from y 0 to 40 with the role from -5 to 55 is a
        // side hit, the role from -5 to 25 is Down, and the role from 20 upward is Up.
        Rect rectOnWorld = role.GetRectOnWorld(RoleHitTestType.Normal);
        Rect myRectOnWorld = GetRectOnWorld();

        // 区域判断
        if (rectOnWorld.y <= myRectOnWorld.y && 
            rectOnWorld.y + rectOnWorld.height >= myRectOnWorld.y + myRectOnWorld.height)
        {
            // 左侧
            if (role.IsQuickFall() && roleLeftHitHandle == HitTestHandle.AttackRole)
            {
                // A quick-falling role hitting a side that would attack is handled with the up
                // handler instead.
                HitRoleHandle(roleUpHitHandle, role, Direction.Middle);
            }else
            {
                HitRoleHandle(roleLeftHitHandle, role, Direction.Middle);
            }
        }else if (rectOnWorld.y <= myRectOnWorld.y)
        {
            // 下侧
            HitRoleHandle(roleDownHitHandle, role, Direction.Down);
        }else
        {
            // 上侧
            HitRoleHandle(roleUpHitHandle, role, Direction.Up);
        }
        // 检查跳转类型
        switch(currentStateConfig.skipType)
        {
            // The HitRole state switch runs after the hit has been handled.
            case StateSkipType.HitRole:
            {
                SetState(currentStateConfig.skipTarget);
            }break;
        }
    }
    // 具体的碰撞处理
    protected virtual void HitRoleHandle(HitTestHandle handle, GameCharacter role, Direction direction)
    {
        if (!saveChectHit)
        {
            gameData.saveInfo_HIT_COUNT++;
            saveChectHit = true;
        }
        // 复活无敌时间碰到障碍物会反弹
        if (role.powerStateArray[5] != 0 && (!role.GravityOpening() || (handle != HitTestHandle.BounceRole && handle != HitTestHandle.Trample)))
        {
            BlowFly();
            return;
        }
        
        MGameMain gameMain = MGameMain.GetInstance();
        MGameFlow gameFlow = gameMain.gameFlow;
        
        switch(handle)
        {
            case HitTestHandle.AttackRole:
            {
                // 攻击玩家
                if (isBubbled)
                {
                    // 掉落金币
                    gameFlow.FallCoinForObstacle(myTransform.position + new Vector3(0, size.y * 0.5f), obstacleID);
                    // 损坏
                    Damage(false);
                }else
                {
                    gameFlow.ObstacleAttackRole(role, this);
                }
            }break;
            case HitTestHandle.Trample:
            {
                // A trample always ends in Damage. A quick fall passes the drop point to the game
                // flow, while a normal stomp bounces the role up at RoleKillUpSpeed.
                if (role.IsQuickFall())
                {
                    // 快速下降
                    gameFlow.ObstacleSprungoffRoleForQuickFall(role, myTransform.position + new Vector3(0, size.y * 0.5f), obstacleID);
                }else
                {
                    // 正常下降
                    if (isBubbled)
                    {
                        // 掉落金币
                        gameFlow.FallCoinForObstacle(myTransform.position + new Vector3(0, size.y * 0.5f), obstacleID);
                    }
                    gameFlow.ObstacleSprungoffRole(role, gameMain.RoleKillUpSpeed, false);
                }
                // 损坏
                Damage(false);
            }break;
            case HitTestHandle.StemRole:
            {
                // 刺伤玩家
                if (isBubbled)
                {
                    // 掉落金币
                    gameFlow.FallCoinForObstacle(myTransform.position + new Vector3(0, size.y * 0.5f), obstacleID);
                    // 损坏
                    Damage(false);
                }else
                {
                    // A stab is skipped while the role IsStealthing or IsSouling.
                    if (!role.IsStealthing && !role.IsSouling)
                    {
                        gameFlow.ObstacleStemRole(role, this);
                    }
                }
            }break;
            case HitTestHandle.BounceRole:
            {
                // 角色弹出玩家
                if (direction == Direction.Up)
                {
                    // 顶死，角色弹出
                    gameFlow.ObstacleSprungoffRole(role, gameMain.RoleKillUpSpeed, false);
                }else if (direction == Direction.Down)
                {
                    gameFlow.ObstacleBounceRole(role, this);
                }
                // 掉落金币
                if (isBubbled)
                {
                    gameFlow.FallCoinForObstacle(myTransform.position + new Vector3(0, size.y * 0.5f), obstacleID);
                }
                // 损坏
                Damage(false);
            }break;
        }
    }
    // 动画播放完毕回调
    private void OnAnimaPlayOver()
    {
        switch(currentStateConfig.skipType)
        {
            // 动画结束跳转
            case StateSkipType.AnimaOver:
            {
                SetState(currentStateConfig.skipTarget);
            }break;
        }
    }
    // 被吹飞
    public void BlowFly()
    {
        // Being blown away uses the normal damage path, with its score, effect and deletion.
        Damage(false);
    }
    // 被吹飞更新帧
    private void OnBlyFlyUpdate(float v)
    {
        // v runs from 0 to 1 along flyPath. Example: v 0.5 is halfway along the path, rotated 180
        // degrees about z, with alpha 0.5.
        tempTrans.localPosition = iTween.PointOnPath(flyPath, v);
        tempTrans.localRotation = Quaternion.Euler(new Vector3(1, 1, v * 360));
        color.a = 1 - v;
        _xSprite.color = color;
    }
    // 被吹飞了结束
    private void OnBlyFlyOver()
    {
        // 清理工作
        flyPath = null;
        // The obstacle is moved back to the temporary transform's parent before that helper object
        // is destroyed, so the obstacle survives and is then deleted through the factory.
        myTransform.parent = tempTrans.parent;
        GameObject.Destroy(tempTrans.gameObject);
        tempTrans = null;
        
        // 把自己销毁
        ObjectFactory.DeteleObject(this);
    }
    // 播放动作动画
    protected override void PlayAnime()
    {
        if (_xSprite != null)
        {
            _xSprite.Reset();
            _xSprite.Play(false);
        }
    }
    // 受到攻击
    public virtual void UnderAttack(float attack)
    {
        // Any attack that is not blocked breaks the obstacle outright, whatever its amount.
        if (!dontCanDamage)
        {
            Damage(false);
        }
    }
    // 损坏
    public void Damage(bool quickFallKick = false)
    {
        // 障碍物破坏处理
        DamageHandle(quickFallKick);
        // 检查泡泡
        if (gameData.effectOn)
        {
            MGameMain gameMain = MGameMain.GetInstance();
            if (isBubbled && gameMain.bubbleBombEffect)
            {
                Effect bubbleBombEffect = ObjectFactory.CreateObject(gameMain.bubbleBombEffect, gameMain.effectLayer) as Effect;
                bubbleBombEffect.CacheTranform.position = myTransform.position + new Vector3(0, size.y * 0.5f);
                bubbleBombEffect.StartEffect();
            }else if (quickFallKick)
            {
                Effect fallEffect = ObjectFactory.CreateObject(gameMain.fallCoinBombEffect, gameMain.effectLayer) as Effect;
                fallEffect.CacheTranform.position = myTransform.position + new Vector3(0, size.y * 0.5f);
                fallEffect.StartEffect();
            }else
            {
                Effect destroyEffect = ObjectFactory.CreateObject(gameMain.obstacleBombEffect, gameMain.effectLayer) as Effect;
                destroyEffect.CacheTranform.position = myTransform.position + new Vector3(0, size.y * 0.5f);
                destroyEffect.StartEffect();
            }
        }
        
        // 清理工作
        AudioManager.Instance().Play(AudioIDManager.Single.obstacleDamageAudio);
        // Deletion through the factory comes last; it returns the object to the pool and runs
        // Uninstall.
        ObjectFactory.DeteleObject(this);
    }
    // 障碍物破坏处理
    protected void DamageHandle(bool quickFallKick)
    {
        // The per-ID destroy counter uses the dictionary indexer, so a non-empty obstacleID must
        // already be a key in it.
        gameData.saveInfo_ObstacleDetroyCount++;
        if (!string.IsNullOrEmpty(obstacleID))
        {
            gameData.saveInfo_ObstacleDetroyTimers[obstacleID] += 1;
        }
        // 处理分数累计
        int lianji = MGameMain.GetInstance().gameFlow.ComboAddOne();
        if (!string.IsNullOrEmpty(obstacleID))
        {
            // 基础分
            int newScore = 0;
            if (quickFallKick)
            {
                newScore = gameData.obstacleData_quickFallScore[obstacleID];
                // The higher tier is checked first so it wins. Example: base 100, combo at least
                // comboLevel3, bonus 0.5 gives RoundToInt(150) = 150.
                if (lianji >= gameData.comboLevel3)
                {
                    newScore = Mathf.RoundToInt(newScore * (1 + gameData.obstacleQuickFallDamageAddedLv3));
                }else if (lianji >= gameData.comboLevel2)
                {
                    newScore = Mathf.RoundToInt(newScore * (1 + gameData.obstacleQuickFallDamageAddedLv2));
                }
            }else
            {
                newScore = gameData.obstacleData_normalScore[obstacleID];
                if (lianji >= gameData.comboLevel3)
                {
                    newScore = Mathf.RoundToInt(newScore * (1 + gameData.obstacleDamageAddedLv3));
                }else if (lianji >= gameData.comboLevel2)
                {
                    newScore = Mathf.RoundToInt(newScore * (1 + gameData.obstacleDamageAddedLv2));
                }
            }
            // 连击加分
            gameData.Once_score += newScore;
            // 发给界面
            Vector2 iPos = CacheTranform.localPosition;
            // The score tip appears one obstacle height above its position.
            GameEventCanter.GetInstance().TriggerEvent_MGame_GUI_AddScoreTipsText(newScore, new Vector2(iPos.x, iPos.y + this.size.y));
        }
    }
#endregion

#region 透明度管理

    // 透明化
    public void Transparent()
    {
        transparented = true;
        Color newColor = _xSprite.color;
        // Transparency is kept as a flag plus an alpha of 0.25, which ResetObject restores to
        // white.
        newColor.a = 0.25f;
        _xSprite.color = newColor;
    }
    public bool IsTransparent()
    {
        return transparented;
    }

#endregion

#region 泡泡管理

    // 泡泡化
    public virtual void Bubble()
    {
        // Bubbling plays a transform effect, then a lasting bubble effect. Repeated calls while
        // already bubbled do nothing.
        if (!isBubbled)
        {
            // 触发泡泡变身特效
            isBubbled = true;
            MGameMain gameMain = MGameMain.GetInstance();
            effect_ChangeBubble = ObjectFactory.CreateObject(gameMain.changeBubbleEffect, CacheTranform) as Effect;
            effect_ChangeBubble.CacheTranform.localPosition = new Vector2(0, size.y * 0.5f);
            effect_ChangeBubble.StartEffect(delegate {
                effect_ChangeBubble = null;
                // 触发持续泡泡特效
                if (used && isBubbled)
                {
                    effect_Bubble = ObjectFactory.CreateObject(gameMain.bubbleEffect, CacheTranform) as Effect;
                    effect_Bubble.CacheTranform.localPosition = new Vector2(0, size.y * 0.5f);
                    effect_Bubble.StartEffect();
                }
            });
        }
    }
    // 泡泡判定
    public bool IsBubble()
    {
        return isBubbled;
    }
    
#endregion

#region 碰撞检查相关

    // 获取世界下的区域
    public Rect GetRectOnWorld()
    {
        // The box is built from the local position, scaled by the magnitude of lossyScale. It is
        // centred on x and has its bottom at the offset y. Example: position (10, 0), hitSize (4,
        // 6), hitCenter (1, 2), scale (-2, 1) gives Rect(8, 2, 8, 6).
        Vector2 myPos = (Vector2)Transform.localPosition;
        Vector2 myScale = (Vector2)Transform.lossyScale;
        float width = hitSize.x * Mathf.Abs(myScale.x);
        float height = hitSize.y * Mathf.Abs(myScale.y);
        float offsetX = hitCenter.x * Mathf.Abs(myScale.x);
        float offsetY = hitCenter.y * Mathf.Abs(myScale.y);
        return new Rect(myPos.x + offsetX - width * 0.5f, myPos.y + offsetY, width, height);
    }
    /// <summary>
    /// 得到所有的精灵帧碰撞矩形在世界坐标系下的集合
    /// </summary>
    /// <returns></returns>
    public Rect[] GetHitRectsOnWorld()
    {
        Vector2 myPos = (Vector2)Transform.localPosition;
        Vector2 myScale = (Vector2)Transform.localScale;
        Rect[] localRects = xSprite.GetHitRect();

        Rect[] retRects = new Rect[localRects.Length];
        for (int i = 0 ; i < localRects.Length;++i)
        {
            // Each frame rectangle is scaled by the signed localScale and offset by the local
            // position.
            retRects[i] = new Rect(myPos.x + (localRects[i].x * myScale.x), myPos.y + (localRects[i].y * myScale.y), localRects[i].width * myScale.x, localRects[i].height * myScale.y);
        }
        return retRects;
    }
#endregion
    
#region 生命周期

    // 生命周期：重用
    public override void ResetObject()
    {
        base.ResetObject();
        // 初始化
        saveChectHit = false;
        locked = false;
        transparented = false;
        isBubbled = false;
        hitActivated = true;
        _xSprite.color = Color.white;
        if (_xSprite != null)
        {
            _xSprite.Reset();
        }
        // 切换场景中某一功能模块
        MGameMain gameMain = MGameMain.GetInstance();
        gameMain.gameFlow.AddObstacleAtSceneObstacleList(this);
    }
    // 生命周期：卸载
    public override void Uninstall(System.Action onComplete)
    {
        // 初始化
        hitActivated = false;
        isBubbled = false;
        // Running tweens stop and both bubble effects end before unregistering, so no effect stays
        // attached to a pooled object.
        iTween.Stop(myGameObject);
        if (effect_ChangeBubble != null)
        {
            effect_ChangeBubble.OverEffect();
            effect_ChangeBubble = null;
        }
        if (effect_Bubble != null)
        {
            effect_Bubble.OverEffect();
            effect_Bubble = null;
        }
        // 切换场景中某一功能模块
        MGameMain gameMain = MGameMain.GetInstance();
        gameMain.gameFlow.RemoveObstacleAtSceneObstacleList(this);
        base.Uninstall(onComplete);
    }
    
#endregion
}
