/*
 * Pooled stage-number banner. StartTips sets the label to the mission index plus one and places it
 * higher for boss missions. It then pops the label from double size to normal, squashes it flat
 * after a delay, and returns the object to ObjectFactory.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class PguiTipsMissionTips :  PoolMonoBehaviour
{
    public UILabel missionIndexLabel;

    public float fadeInTime = 1;
    public float fadeOutTime = 1;
    /// <summary>
    /// Used only to compute the squash delay, which is duration minus both fade times and never
    /// less than 0.
    /// </summary>
    public float duration = 3;

    float leftLebelShift;
    MGameMain.MissionType type;

    GameObject _caheGameObject;
    GameObject CacheGameObject
    {
        get
        {
            if (_caheGameObject == null)
                _caheGameObject = gameObject;
            return _caheGameObject;
        }
    }

    public void StartTips(MGameMain.MissionType type)
    {
        this.type = type;

        if (type == MGameMain.MissionType.boss)
        {
            missionIndexLabel.cachedTransform.localPosition = new Vector2(568, 510);
        }
        else
        {
            missionIndexLabel.cachedTransform.localPosition = new Vector2(568, 320);
        }

        missionIndexLabel.text = "关卡" + (GameData.GetInstance().missionIndex + 1);
        missionIndexLabel.cachedTransform.localScale = new Vector3(2, 2, 1);

        HOTween.To(missionIndexLabel.cachedTransform, fadeInTime, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutElastic));
        // The delay counts from this call: the defaults 3, 1, 1 give max(3 - 1 - 1, 0) = 1 s, so
        // the squash starts as the pop ends and the banner is gone at 2 s.
        HOTween.To(missionIndexLabel.cachedTransform, fadeOutTime, new TweenParms().Prop("localScale", new Vector3(2.5f, 0, 1))
                                                                          .Delay(Mathf.Max(duration - fadeInTime - fadeOutTime, 0)).Ease(EaseType.EaseInBack)
                                                                          .OnComplete(() => ObjectFactory.DeteleObject(this)));
    }

    public override void ResetObject()
    {
        used = true;
        // Restores the scale that the squash left at (2.5, 0, 1), so a reused banner starts out
        // visible.
        missionIndexLabel.cachedTransform.localScale = Vector3.one;
        CacheGameObject.SetActive(true);
    }

    public override void Uninstall(Action onComplete)
    {
        used = false;
        CacheGameObject.SetActive(false);
        if (onComplete != null)
            onComplete();
    }

    public override bool Prestrain()
    {
        return false;
    }
}
