/*
 * Base for boss obstacles. It caches the renderer at init so Hide and Show can switch the renderer
 * and XSprite together. AnalyzeParameter and InitParameter are empty hooks, returning null and
 * doing nothing, that subclasses override for parsed configuration.
 */
using UnityEngine;
using System.Collections.Generic;

// Boss障碍物
public class ObstacleBoss : ObstacleBase
{
#region 成员变量

    // 渲染器
    protected Renderer cacheRenderer;
    
#endregion
    
#region Unity生命周期

    // 生命周期：初始化
    protected override void Node_Init()
    {
        base.Node_Init();
        cacheRenderer = renderer;
    }

#endregion

#region 方法
    
    // 隐藏
    protected void Hide()
    {
        xSprite.enabled = false;
        cacheRenderer.enabled = false;
    }
    // 显示
    public void Show()
    {
        cacheRenderer.enabled = true;
        xSprite.enabled = true;
    }
    
#endregion

#region 生命周期

    // 生命周期：重用
    public override void ResetObject()
    {
        base.ResetObject();
    }

#endregion
#region 参数配置

    // 分析参数
    public virtual Dictionary<string, object> AnalyzeParameter(LitJson.JSONNode paramNode)
    {
        // The base version parses nothing and returns null.
        return null;
    }
    // 参数配置
    public virtual void InitParameter(Dictionary<string, object> param)
    {
    }

#endregion
}
