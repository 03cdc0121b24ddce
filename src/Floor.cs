/*
 * Floor pieces that scroll with the stage and give the player a surface to land on. Each Set*
 * method picks a sprite and a horizontal point polyline for one kind of floor: themed, cloud, boss
 * or bonus. Move adds the world scroll to an unrounded position, writes a pixel-rounded copy to
 * the transform, and deletes the floor once it is far enough left. CheckHorizontalPointHit tests a
 * player movement segment against the polyline, offset by the floor's position. ResetObject adds
 * the floor to the game flow's floor list, and Uninstall removes it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 地板。
/// </summary>
public class Floor : StageNodeBase
{
#region 成员变量

    /* 地板资源的固有属性 */

    // 调整X坐标
    public int xFix = 0;
    // 宽度
    public int width;
    // 主题编号
    [HideInInspector]
    public int themeID = 0;

    // 已经开启碰撞
    private bool collOpening = false;
    // 精灵渲染器
    protected SpriteRenderer spriteRenderer;

    /* 地板实体 */

    // 地板类型
    [HideInInspector]
    public ThemeElement FloorType = ThemeElement.Floor;
    // 水平点集合
    private Vector2[] horizontalPoints = null;
    // 本帧位移
    [HideInInspector]
    public Vector2 thisFrameDistance;
    // 真实位置
    protected Vector3 realPosition;
    // 关联草地
    protected List<Land> lands = new List<Land>();
    // 刚体
    private Rigidbody2D myRigidbody = null;

#endregion

#region 生命周期

    // 设置位置
    public override void SetPosition(Vector3 pos)
    {
        base.SetPosition(pos);
        // realPosition keeps the unrounded position that Move builds on, because the transform's x
        // is rounded every frame and would lose fractional movement.
        realPosition = CacheTranform.localPosition;
    }
    // 设置地板
    public void SetFloor(int type, int theme)
    {
        // The sprite size comes from the loader, and SetSize is applied at the end so the floor's
        // dimensions follow the chosen type and theme.
        FloorType = ThemeElement.Floor;
        themeID = theme;
        MGameMain gameMain = MGameMain.GetInstance();
        
        // 切换精灵
        Sprite sprite = gameMain.resourcesLoader.GetFloorSprite(type, theme);
        var spriteSize = gameMain.resourcesLoader.GetFloorSize(type, theme);
        
        // The polyline is reloaded on first use, when horizontalPoints is still null, or whenever
        // the sprite changes. Calling again with the same sprite keeps the current points.
        bool needInitLand = horizontalPoints == null;
        if (!sprite.Equals(spriteRenderer.sprite))
        {
            spriteRenderer.sprite = sprite;
            needInitLand = true;
            // Sort order is looked up by the floor type, so the type must be a valid index into
            // floorSortOrders and floorHorizontalPoints.
            spriteRender.sortingOrder = ResourcesData.floorSortOrders[type];
        }
        // 切换草地精灵
        if (needInitLand)
        {
            horizontalPoints = ResourcesData.floorHorizontalPoints[type];
        }
        
        // 设置尺寸
        SetSize(spriteSize);
    }
    // 设置云朵地板
    public void SetCloudFloor()
    {
        FloorType = ThemeElement.Floor;
        // The cloud floor uses the fixed themeID 100 and sort order -1, and it takes its size from
        // SetSize() with no argument instead of from the loader.
        themeID = 100;
        MGameMain gameMain = MGameMain.GetInstance();
        
        // 切换精灵
        Sprite sprite = gameMain.resourcesLoader.GetCloudSprite();
        
        bool needInitLand = horizontalPoints == null;
        if (!sprite.Equals(spriteRenderer.sprite))
        {
            spriteRenderer.sprite = sprite;
            needInitLand = true;
            spriteRender.sortingOrder = -1;
        }
        // 切换草地精灵
        if (needInitLand)
        {
            horizontalPoints = ResourcesData.cloundHorizontalPoints;
        }
        
        // 设置尺寸
        SetSize();
    }
    // 设置Boss关地板
    public void SetBossFloor(int index)
    {
        FloorType = ThemeElement.Floor;
        // The boss floor is tagged themeID 101, and its index selects both the sort order and the
        // polyline from the same tables used by SetFloor.
        themeID = 101;
        MGameMain gameMain = MGameMain.GetInstance();
        
        // 切换精灵
        Sprite sprite = gameMain.resourcesLoader.GetBossFloorSprite(index);
        var spriteSize = gameMain.resourcesLoader.GetBossFloorSize(index);

        bool needInitLand = horizontalPoints == null;
        if (!sprite.Equals(spriteRenderer.sprite))
        {
            spriteRenderer.sprite = sprite;
            needInitLand = true;
            spriteRender.sortingOrder = ResourcesData.floorSortOrders[index];
        }
        // 切换草地精灵
        if (needInitLand)
        {
            horizontalPoints = ResourcesData.floorHorizontalPoints[index];
        }
        
        // 设置尺寸
        SetSize(spriteSize);
    }
    // 设置奖励关地板
    public void SetBonusFloor()
    {
        FloorType = ThemeElement.Floor;
        // The bonus floor is tagged themeID 102 and borrows the sort order and polyline of the
        // first entry in middleBottomFloorIDs.
        themeID = 102;
        MGameMain gameMain = MGameMain.GetInstance();
        
        // 切换精灵
        Sprite sprite = gameMain.resourcesLoader.GetBonusFloorSprite();
        var spriteSize = gameMain.resourcesLoader.GetBonusFloorSize();
        
        bool needInitLand = horizontalPoints == null;
        if (!sprite.Equals(spriteRenderer.sprite))
        {
            spriteRenderer.sprite = sprite;
            needInitLand = true;
            spriteRender.sortingOrder = ResourcesData.floorSortOrders[ResourcesData.middleBottomFloorIDs[0]];
        }
        // 切换草地精灵
        if (needInitLand)
        {
            horizontalPoints = ResourcesData.floorHorizontalPoints[ResourcesData.middleBottomFloorIDs[0]];
        }
        
        // 设置尺寸
        SetSize(spriteSize);
    }
    // 获取尽头的Y值
    public float GetLeftHorizontalPointY()
    {
        // This needs a Set* method to have run so that horizontalPoints is assigned. An empty
        // polyline reports height 0.
        if (horizontalPoints.Length == 0)
        {
            return 0;
        }
        else
        {
            return horizontalPoints[0].y;
        }
    }
    // 获取末端的Y值
    public float GetRightHorizontalPointY()
    {
        if (horizontalPoints.Length == 0)
        {
            return 0;
        }
        else
        {
            return horizontalPoints[horizontalPoints.Length - 1].y;
        }
    }
    // 获取位置
    public Vector2 GetPosition()
    {
        // This returns the world position, while collision and Move work in local coordinates.
        return myTransform.position;
    }
    // 生命周期：初始化
    protected override void Node_Init()
    {
        base.Node_Init();
        // 初始化
        collOpening = true;
        // The rigidbody and sprite renderer are cached once here, so the Set* methods rely on
        // Node_Init having run first.
        myRigidbody = rigidbody2D;
        spriteRenderer = renderer as SpriteRenderer;
    }
    // 生命周期：重用
    public override void ResetObject()
    {
        base.ResetObject();
        // 初始化
        collOpening = true;
        // 切换场景中某一功能模块
        MGameMain gameMain = MGameMain.GetInstance();
        // Each reuse registers the floor again; Uninstall unregisters it before the base teardown.
        gameMain.gameFlow.AddFloorAtSceneFloorList(this);
    }
    // 生命周期：卸载
    public override void Uninstall(System.Action onComplete)
    {
        MGameMain gameMain = MGameMain.GetInstance();
        gameMain.gameFlow.RemoveFloorAtSceneFloorList(this);
        base.Uninstall(onComplete);
    }
    // 移动
    public override void Move(float worldMovedDis)
    {
        MGameMain gameMain = MGameMain.GetInstance();
        Vector2 playerPos = gameMain.Player.GetPosition(); // 以玩家为参考的坐标系，固定的
        // frameVelocity may already hold movement added earlier in the frame; the world scroll is
        // added on top. Example: realPosition (100.4, -2) with worldMovedDis -3.3 gives (97.1,
        // -2), and the transform gets x 97 and z -2.
        Vector2 floorPos = realPosition;                   // 以本地为参考的坐标系，移动的
        
        // 帧速度
        frameVelocity += new Vector2(worldMovedDis, 0);
        
        // 记录真实位置
        realPosition = floorPos + frameVelocity;
        // 记录本帧位移
        thisFrameDistance = frameVelocity;
        
        // 移动=固定坐标系
        CacheTranform.localPosition = new Vector3(Mathf.Round(realPosition.x), realPosition.y, realPosition.y);
        // Clearing frameVelocity stops this frame's movement from being applied again on the next
        // call.
        frameVelocity = Vector2.zero;
        
        // 检查越界
        CheckOutScreen();
    }
    // 检查越界
    protected override void CheckOutScreen()
    {
        // The floor is deleted only after it has gone more than four of its widths past the
        // origin. Example: spriteWidth 50 deletes it once x < -200.
        if (myTransform.localPosition.x < -(spriteWidth * 4))
        {
            // 销毁对象，并自动从场景移除
            ObjectFactory.DeteleObject(this);
        }
    }
    
#endregion
    
#region 碰撞检查
    
    // 检查水平骨骼碰撞逻辑
    public bool CheckHorizontalPointHit(Vector2 lastPosition, Vector2 nowPosition, out Vector2 intersection)
    {
        // 如果没有水平点集合，就直接返回false
        float nowPlayerPosX = nowPosition.x;
        Vector2 nowFloorPos = myTransform.localPosition;
        // A test needs at least two points, and the player's current x must lie between the first
        // and last point's x, shifted by the floor's local position.
        if (horizontalPoints.Length > 1 &&
           (nowPlayerPosX <= nowFloorPos.x + horizontalPoints[horizontalPoints.Length - 1].x &&
            nowPlayerPosX >= nowFloorPos.x + horizontalPoints[0].x))
        {
            // Consecutive points form segments, and the first segment the movement crosses
            // supplies the intersection.
            for (int i = 1; i < horizontalPoints.Length; i++)
            {
                if (VTools.Intersection(lastPosition, nowPosition, nowFloorPos + horizontalPoints[i - 1], nowFloorPos + horizontalPoints[i], out intersection))
                {
                    return true;
                }
            }
        }
        // On a miss, the out parameter is still set to zero so callers always receive a value.
        intersection = Vector2.zero;
        return false;
    }
    // 检查是否在范围内
    private bool CheckOnRange(float needCheck, float range1, float range2)
    {
        // The bounds may come in either order, and both ends are inclusive. Example: (5, 10, 2) is
        // true and (11, 10, 2) is false.
        if (range1 < range2)
        {
            if (needCheck >= range1 && needCheck <= range2)
            {
                return true;
            }
        }
        else
        {
            if (needCheck >= range2 && needCheck <= range1)
            {
                return true;
            }
        }
        return false;
    }
    
#endregion
}
