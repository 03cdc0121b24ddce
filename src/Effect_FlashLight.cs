/*
 * Scales a sprite from startSize to endSize along a curve over duration while keeping it at an
 * offset from the player, then returns it to the pool. StartEffect starts Coro_Update by name so
 * OverEffect can stop it by name, and the coroutine ends by calling OverEffect. Prestrain starts a
 * run off-screen with precreate set, which skips the repositioning until OverEffect clears the
 * flag.
 */
using UnityEngine;
using System.Collections;

public class Effect_FlashLight : Effect
{
    public float startSize = 1f;
    public float endSize;

    public float duration = 0.5f;
    public AnimationCurve curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

    public Vector2 positionFromRole;

    float usedTime;

    GameObject myGameObject;
    Transform myTransform;

    MGameMain gameMain;

    SpriteRenderer spriteRenderer;

    bool precreate = false;

    void Awake()
    {
        myGameObject = gameObject;
        myTransform = transform;

        gameMain = MGameMain.GetInstance();
        spriteRenderer = renderer as SpriteRenderer;
    }


    public override void StartEffect()
    {
        StartCoroutine("Coro_Update");
    }

    public override void OverEffect()
    {
        base.OverEffect();
        precreate = false;
        StopCoroutine("Coro_Update");
        ObjectFactory.DeteleObject(this);
    }

    /// <summary>
    /// 协同进度条
    /// </summary>
    public IEnumerator Coro_Update()
    {
        usedTime = 0f;
        myTransform.localScale = new Vector3(startSize, startSize, startSize);

        // The check comes before the increment, so the pass that pushes usedTime past duration
        // still runs once with T clamped to 1.
        while (usedTime <= duration)
        {
            usedTime += Time.deltaTime;
            float T = Mathf.Clamp01(usedTime / duration);

            var value = curve.Evaluate(T);

            // This interpolates by the curve value: startSize 1, endSize 3 and a curve value of
            // 0.5 give a scale of 2.
            var nSize = startSize + (endSize - startSize) * value;

            myTransform.localScale = new Vector3(nSize, nSize, nSize);

            var roleScale = gameMain.Player.GetScale();

            if (!precreate)
                myTransform.localPosition = gameMain.Player.GetPosition() + new Vector3(positionFromRole.x * roleScale.x, positionFromRole.y * roleScale.y, 0);

            yield return 0;
        }

        OverEffect();
    }

    public override void ResetObject()
    {
        used = true;
        spriteRenderer.enabled = true;

        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.AddElementOnMoveList(this);
        }
    }

    public override void Uninstall(System.Action onComplete)
    {
        used = false;
        myTransform.localPosition = Vector3.one;
        if (FollowStageMove)
        {
            MGameMain.GetInstance().gameFlow.RemoveElementOnMoveList(this);
        }
        spriteRenderer.enabled = false;
        if (onComplete != null) onComplete();
    }

    public override bool Prestrain()
    {
        precreate = true;
        Transform.localPosition = new Vector2(-1000, 0);
        StartEffect();
        return true;
    }
}
