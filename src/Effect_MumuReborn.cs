/*
 * Plays one XSprite action and removes itself when XSprite reports that playback is over. Awake
 * assigns the action, hides the object and subscribes OnXSpritePlayOver, and OnDestroy
 * unsubscribes it. StartEffect activates the object and reassigns the action, and the play-over
 * callback calls OverEffect, which returns the object to ObjectFactory.
 */
using UnityEngine;

/// <summary>
/// 木木复活动画
/// </summary>
[RequireComponent(typeof(XSprite))]
public class Effect_MumuReborn : Effect
{
    public int actionID;

    Transform myTransform;
    GameObject myGameObject;
    XSprite xsprite;

    void Awake()
    {
        // The object stays unmarked until the pool calls ResetObject.
        used = false;

        myTransform = transform;
        myGameObject = gameObject;
        xsprite = GetComponent<XSprite>();

        xsprite.Action = actionID;
        myGameObject.SetActive(false);

        //播完一帧后自动关闭
        xsprite.CallBack_PlayOver += OnXSpritePlayOver;
    }

    void OnDestroy()
    {
        xsprite.CallBack_PlayOver -= OnXSpritePlayOver;
    }

    void OnXSpritePlayOver()
    {
        OverEffect();
    }

    public override void StartEffect()
    {
        myGameObject.SetActive(true);
        xsprite.Action = actionID;//会触发回调
    }

    public override void OverEffect()
    {
        base.OverEffect();
        ObjectFactory.DeteleObject(this);
    }

    public override void ResetObject()
    {
        used = true;
    }

    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        myGameObject.SetActive(false);
        myTransform.localPosition = Vector3.one;
      
        if (onComplete != null) onComplete();
    }
}
