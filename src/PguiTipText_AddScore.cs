/*
 * Pooled score popup driven by Update rather than a tween. StartTips records the start y and a
 * target 30 units higher, capped 25 below the scaled top. Each frame then moves the popup toward
 * the target over 0.5 s while hoUpdate fades the label, and at the end the object goes back to
 * ObjectFactory. When FollowStageMove is set, ResetObject and Uninstall add it to and remove it
 * from the game flow's move list, and Move shifts it with the stage and deletes it once it passes
 * the left limit.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class PguiTipText_AddScore : PoolMonoBehaviour, IMoveObject
{
    public UILabel uiLabel;

    public bool FollowStageMove = true;
    public float OffScreenOverEffectDistance = 200;

    bool stared;
    float duration;
    float targetY;
    float rawY;
    float timer;
    public Transform CacheTranform
    {
        get { return Transform; }
    }

    void Update()
    {
        if (stared)
        {
            timer += Time.deltaTime;
            float p = Mathf.Clamp01(timer / duration);
            CacheTranform.localPosition = new Vector3(CacheTranform.localPosition.x, rawY + (targetY - rawY) * p);
            hoUpdate(timer, duration);
            
            if (p >= 1)
            {
                stared = false;
                hoComplete();
            }
        }
    }

    public void StartTips()
    {
        Transform.localScale = Vector3.one;

        Vector3 postion = Transform.localPosition;
        rawY = postion.y;
        // Example: y 100 with gameHeight 640 and gameScale 1 targets min(130, 615) = 130, while y
        // 600 targets 615 instead of 630.
        targetY = Mathf.Min(postion.y + 30, MGameMain.GetInstance().gameHeight * MGameMain.GetInstance().gameScale - 25);
        stared = true;
        duration = 0.5f;
        timer = 0f;
    }

    void hoUpdate(float p, float d)
    {
        float changeP = 0.3f;

        if (p >= changeP * d)
        {
            // Alpha stays 1 for the first 30% of the duration and then falls linearly to 0. With d
            // 0.5 and p 0.325, alpha is 1 - 0.175 / 0.7 / 0.5 = 0.5.
            uiLabel.alpha = 1.0f - (p - changeP * d) / (1 - changeP) / d;
        }
        else
        {
            uiLabel.alpha = 1.0f;
        }
    }

    void hoComplete()
    {
        ObjectFactory.DeteleObject(this);
    }

    public void SetText(string str)
    {
        uiLabel.text = str;
    }

    public override void ResetObject()
    {
        used = true;
        uiLabel.enabled = true;
        uiLabel.alpha = 1;

        if(FollowStageMove)
            MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
    }

    public override void Uninstall(Action onComplete)
    {
        if (FollowStageMove)
            MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);

        used = false;
        stared = false;
        Transform.localPosition = new Vector3(-1000, 0, 0);
        uiLabel.enabled = false;

        if (onComplete != null)
            onComplete();
    }

    public override bool Prestrain()
    {
        return false;
    }


    public void Move(float worldMovedDis)
    {
        Vector3 p = CacheTranform.localPosition;
        CacheTranform.localPosition = new Vector3(p.x + worldMovedDis, p.y, p.z);

        // The limit scales with the tip's x scale: at scale 1 with the default 200, the tip is
        // deleted once x < -200.
        if (CacheTranform.localPosition.x < -(OffScreenOverEffectDistance * CacheTranform.localScale.x))
        {
            ObjectFactory.DeteleObject(this);
        }
    }
}
