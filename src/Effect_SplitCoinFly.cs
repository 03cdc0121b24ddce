/*
 * Spawns light-coin effect objects under the main effect layer and keeps each one in the items
 * list. The parameterless StartEffect spawns three coins, while the overload spawns count of them;
 * zero or a negative count spawns none. Reset and uninstall only toggle the used flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Effect_SplitCoinFly : Effect
{
    public EffectObject_LightCoin itemObject;

    private List<EffectObject_LightCoin> items = new List<EffectObject_LightCoin>();

    public override void StartEffect()
    {
        StartEffect(3);
    }

    public void StartEffect(int count)
    {
        for (int i = 0; i < count; i++)
        {
            var effectItem = ObjectFactory.CreateObject(itemObject, MGameMain.GetInstance().effectLayer) as EffectObject_LightCoin;
            items.Add(effectItem);
        }
    }

    /// <summary>
    /// 重置特效内容（初始化特效的一些属性）
    /// </summary>
    public override void ResetObject()
    {
        used = true;
    }

    /// <summary>
    /// 卸载数据（注销注册的方法、清除变量、从工厂卸载、销毁）
    /// </summary>
    public override void Uninstall(System.Action onComplete)
    {
        used = false;
    }
}
