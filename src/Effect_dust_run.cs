/*
 * Animates a dust puff on a fixed timestep. Each step of 1/fps seconds moves it horizontalOffset
 * units sideways over duration and lifts it along verticalCurve by up to verticalHight units. It
 * also grows from zero to double size and fades out over the second half. When the normalized time
 * reaches 1, the coroutine returns the object to ObjectFactory. OverEffect stops the coroutine
 * first, so an early end does not also let it delete the object.
 */
using UnityEngine;
using System.Collections;

public class Effect_dust_run : Effect
{
    public int fps = 30;
    public float duration = 1f;
    public int horizontalOffset = -100;
    public AnimationCurve verticalCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
    public int verticalHight = 30;
    float frameTime;
    float timer;
    Vector2 startPos;
    Color color;
    GameObject myGameObject;
    SpriteRenderer spriteRenderer;
    Transform myTransform;
    private void Awake()
    {
        spriteRenderer = renderer as SpriteRenderer;
        myTransform = transform;
        myGameObject = gameObject;
        color = spriteRenderer.color;
    }

    IEnumerator Coro_EffectUpdate()
    {
        float t = 0;
        while (t < 1)
        {
            // Time advances by a fixed frameTime per step. For example, fps 30 with duration 1
            // gives 30 steps.
            timer += frameTime;
            t = Mathf.Clamp01(timer / duration);
            float newX = startPos.x + horizontalOffset * t;
            float newY = startPos.y + verticalCurve.Evaluate(t) * verticalHight;
            myTransform.localPosition = new Vector2(newX, newY);
            myTransform.localScale = new Vector3(2 * t, 2 * t, 1);
            if (t > 0.5)
            {
                // Alpha falls from 1 at t = 0.5 to 0 at t = 1; at t = 0.75 it is 0.5.
                color.a = 1 - (t - 0.5f) / 0.5f;
                spriteRenderer.color = color;
            }
            yield return new WaitForSeconds(frameTime);
        }
        ObjectFactory.DeteleObject(this);
    }

    //开始效果
    public override void StartEffect()
    {
        frameTime = 1f / fps;
        timer = 0;
        startPos = myTransform.localPosition;
        myTransform.localScale = Vector3.zero;
        // The color is read again so the fade starts from the renderer's current color, whose
        // alpha ResetObject sets back to 1.
        color = spriteRenderer.color;
        StartCoroutine("Coro_EffectUpdate");
    }

    //时间到（统一由效果管理器安排结束）
    public override void OverEffect()
    {
        base.OverEffect();
        StopAllCoroutines();
        ObjectFactory.DeteleObject(this);
    }

    //重置特效内容（初始化特效的一些属性）
    public override void ResetObject()
    {
        used = true;
        myGameObject.SetActive(true);
        color.a = 1;
        spriteRenderer.color = color;
        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        }
    }

    //卸载数据（注销注册的方法、清除变量、从工厂卸载、销毁）
    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        myTransform.localPosition = Vector3.one;
        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        }
        myGameObject.SetActive(false);
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
