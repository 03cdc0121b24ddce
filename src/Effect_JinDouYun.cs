/*
 * Adds an optional alpha pulse to the inherited XSprite playback. StartFlash sets an angular
 * frequency from flashT, and Update then varies the sprite alpha as a sine wave until StopFlash
 * restores full opacity. Uninstall clears the flash state and the player reference before the base
 * cleanup runs.
 */
using UnityEngine;

/// <summary>
/// 金斗云特效
/// </summary>
public class Effect_JinDouYun : Effect_XSpritePlay
{
    bool started = false;//已经开始了的
    bool isVisble = false;

    bool isFlash = false;   //正在闪光
    float flashTimer = 0;   //闪光计时器
    public float flashA = 0.25f, flashT = 0.5f;//透明度和半周期
    float flashW = 0;       //频率
    GameCharacter role;

    void Update()
    {
        if (isFlash)
        {
            flashTimer += Time.deltaTime;
            // Alpha swings between 1 − 2·flashA and 1, so a flashA of 0.25 gives a range of 0.5 to
            // 1.
            float a = 1 - flashA + flashA * Mathf.Sin(flashW * flashTimer);
            xSprite.color = new Color(1, 1, 1, a);
        }
    }
    public override void StartEffect()
    {
        started = true;
        role = MGameMain.GetInstance().Player;

        base.StartEffect();
        meshRenderer.enabled = true;
    }

    /// <summary>
    /// 闪光
    /// </summary>
    public void StartFlash()
    {
        flashTimer = 0f;
        isFlash = true;
        // With this frequency, one full sine cycle takes flashT seconds.
        flashW = (2 * Mathf.PI) / flashT;
    }

    /// <summary>
    /// 结束闪光
    /// </summary>
    public void StopFlash()
    {
        isFlash = false;
        xSprite.color = new Color(1,1,1,1);
    }


    public override void Uninstall(System.Action onComplete)
    {
        started = false;
        role = null;
        isFlash = false;
        base.Uninstall(onComplete);
    }
}
