/*
 * Drives a pooled combo-reward tip. StartTips pops the panel in with a coin amount and a
 * percentage multiplier, and ChangeTips updates both and bounces the multiplier. CloseTips
 * collapses the label panel, flies a number label toward a target and hands the tip back to
 * ObjectFactory. ResetObject and Uninstall are the pool hooks: they show or hide the object and
 * restore the label-panel scale that CloseTips leaves at zero width.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class PguiTipsTextComboReward : PoolMonoBehaviour
{
    public UILabel coinLabel;
    public UILabel multiLabel;
    public Transform labelPanelTransform;
    public UILabel flyNumberPrefab;
    public Vector2 flyTargetPosition;
    
    public float overLabelScaleStep1Time = 0.2f;
    public float overLabelScaleStep2Time = 0.3f;
    public float overLabelFlyTime = 0.5f;
    public float overPanelScaleTimer = 0.5f;
    public float overPanelScaleDealy = 0.5f;
    [HideInInspector]
    public Transform cacheTransform;
    private GameObject cacheGameObject;
    /// <summary>
    /// Holds the tweens started by ChangeTips, so the next change can stop any that are still
    /// running.
    /// </summary>
    private List<Tweener> changeTweeners;
    void Awake ()
    {
        cacheTransform = transform;
        cacheGameObject = gameObject;
        changeTweeners = new List<Tweener>();
    }
    public void StartTips(float getter, float rewardMulti)
    {
        coinLabel.text = getter.ToString();
        // The "#%" format multiplies by 100, so a rewardMulti of 1.5 shows as "150%".
        multiLabel.text = rewardMulti.ToString("#%");

        // The width starts at zero and the elastic tween widens it to one. Meanwhile the From
        // tween slides the panel in from 50 units left of where it already sits.
        cacheTransform.localScale = new Vector3(0, 1, 1);
        HOTween.To(cacheTransform, 0.5f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutElastic));
        HOTween.From(cacheTransform, 0.25f, new TweenParms().Prop("localPosition", cacheTransform.localPosition - new Vector3(50, 0, 0)).Ease(EaseType.EaseOutQuad));
    }
    public void ChangeTips(float getter, float rewardMulti)
    {
        for (int index = changeTweeners.Count - 1; index >= 0; index--)
        {
            if (!changeTweeners[index].isComplete)
                changeTweeners[index].Kill();
        }
        changeTweeners.Clear();
        coinLabel.text = getter.ToString();
        // The scale is reset first because a From tween ends at the current value. If an earlier
        // bounce were cut off at 1.3, the new one would settle at 1.3 instead of 1.
        multiLabel.cachedTransform.localScale = Vector3.one;
        multiLabel.text = rewardMulti.ToString("#%");
        Tweener tweener = HOTween.From(multiLabel.cachedTransform, 0.25f,
                        new TweenParms().Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f)).Ease(EaseType.EaseOutBounce));
        changeTweeners.Add(tweener);
    }
    public void CloseTips(int count)
    {
        HOTween.To(labelPanelTransform, overLabelScaleStep1Time,
                       new TweenParms().Prop("localScale", new Vector3(0, 1, 1)).Ease(EaseType.EaseInBack)
                .OnComplete(()=>{
                    // The fly label is parented to the panel's parent, not to the panel. This
                    // keeps it alive while the panel shrinks and returns to the pool.
                    UILabel flyLabel = Instantiate( flyNumberPrefab ) as UILabel;
                    flyLabel.cachedTransform.parent = cacheTransform.parent;
                    flyLabel.cachedTransform.localPosition = cacheTransform.localPosition + labelPanelTransform.localPosition;
                    flyLabel.cachedTransform.localScale = new Vector3(0,1.5f,1);
                    flyLabel.effectStyle = coinLabel.effectStyle;
                    flyLabel.effectColor = coinLabel.effectColor;
                    flyLabel.text = count.ToString();
                    flyLabel.fontSize = 48;
                    HOTween.To(flyLabel.cachedTransform, overLabelScaleStep2Time, 
                    new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutElastic)
                     .OnComplete( () => {
                        float scale = MGameMain.GetInstance().gameScale;
                        float height = MGameMain.GetInstance().gameHeight;
                        // flyTargetPosition is given for a 640-high layout and keeps its gap to
                        // the top. With y at 600 the gap is 40, so a game height of 720 at scale 1
                        // gives a target y of 680.
                        Vector3 flyTarget = new Vector3( flyTargetPosition.x, height * scale - (640 - flyTargetPosition.y ), 0);
                        HOTween.To(flyLabel.cachedTransform, overLabelFlyTime,
                                                    new TweenParms().Prop("localScale", Vector3.zero) );
                        HOTween.To(flyLabel.cachedTransform, overLabelFlyTime, 
                                                    new TweenParms().Prop("localPosition", flyTarget )
                                                    .OnComplete( () => {
                                                        Destroy(flyLabel.cachedGameObject);
                            }));
                     })
                        );
                })
            );
        // With the defaults, this starts after 0.5 seconds and lasts 0.5, ending at 1 second. That
        // is the same moment the label chain of 0.2, 0.3 and 0.5 seconds ends, and the tip goes
        // back to the pool when it finishes.
        HOTween.To( cacheTransform, overPanelScaleTimer,
            new TweenParms().Prop("localScale", new Vector3( 1.2f, 0 , 1)).Ease( EaseType.EaseInBounce )
                .Delay( overPanelScaleDealy )
                .OnComplete( () => {
                        ObjectFactory.DeteleObject( this );
                    })
            );
    }
    #region 对象池实现
    public override void ResetObject()
    {
        used = true;
        // CloseTips left this at zero width, so without this reset a reused tip would show no
        // labels.
        labelPanelTransform.localScale = Vector3.one;
        cacheGameObject.SetActive(true);
    }
    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        cacheGameObject.SetActive(false);
        if (onComplete != null)
            onComplete();
    }
    public override bool Prestrain() 
    {
        return false;
    }
    #endregion
}
