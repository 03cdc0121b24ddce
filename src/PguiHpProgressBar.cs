/*
 * Draws a health bar sized against the game's maximum health, with a red part for normal health
 * and a blue part for boost health above MaxHP. Init, run from the init event, must come first: it
 * sizes the parts and starts ArrowUpdate repeating. ArrowUpdate scrolls a tiled pattern and
 * applies the target widths that health changes set. On game start, the heart icon's position is
 * stored once on MGameMain.
 */
using UnityEngine;

public class PguiHpProgressBar : MonoBehaviour 
{
    public UISprite background;
    public UISprite foreground;
    public UISprite progressBar;                            // 红条
    public UISprite progressBarBlue;                        // 蓝条
    public Transform heartSprite;
    public float maxWidth                   = 350;
    private float hpProgressLimit           = 350;          // 血条极限显示
    public float hpMax;                                     // 最大血量
    public float hp;                                        // 当前血量

    public float arrowSpeed                 = 24;           // 箭头移动速度
    public int   arrowMoveFps               = 30;           // 箭头移动刷新率

    private Transform redHpTrans;
    private Transform blueHpTrans;
    private GameData  gameData;
    private int probarTileWidth;
    private float pbMoveNow;            // 用于计算
    private float arrowFrameTime;       // 箭头每帧将时间

    private float redHpTargetWidth;
    private float blueHPWidth;
    private bool haveBoostHP;           // 是否已经有奖励升血是否失效

    void Awake()
    {
        gameData = GameData.GetInstance();
        GameData.GetInstance().Event_Hp_Change += this.On_HpChange;
        GameEventCanter.GetInstance().Event_MGame_GameStart+=On_GameStart;
        GameEventCanter.GetInstance().Event_MGame_Init+=Init;
        
        // The blue bar stays hidden until Init finds boost health.
        progressBarBlue.gameObject.SetActive(false);
    }

    void Init()
    {
        redHpTrans              = progressBar.transform;
        blueHpTrans             = progressBarBlue.transform;
        probarTileWidth         = progressBar.GetAtlasSprite().width;

        hpProgressLimit         = gameData.MaxGameHP;
        haveBoostHP             = gameData.BoostHP>0;

        // Widths are fractions of MaxGameHP: with MaxGameHP 10, MaxHP 6, BoostHP 2 and maxWidth
        // 350, red is 210 and blue is 70, the background 284 and the foreground 280.
        float maxP              = Mathf.Clamp01(gameData.MaxHP/hpProgressLimit);
        float boostP            = Mathf.Clamp01(gameData.BoostHP/hpProgressLimit);

        redHpTargetWidth        = maxP*maxWidth;
        blueHPWidth             = boostP*maxWidth;

        background.width        = Mathf.RoundToInt(redHpTargetWidth+blueHPWidth+4);   
        foreground.width        = Mathf.RoundToInt(redHpTargetWidth+blueHPWidth);   

        progressBar.width       = Mathf.RoundToInt(redHpTargetWidth+probarTileWidth);    
        // The red bar is one tile wider and starts one tile to the left, giving ArrowUpdate room
        // to scroll.
        redHpTrans.localPosition= new Vector3(-probarTileWidth, 0, 0);

        if (gameData.BoostHP > 0)
        {
            progressBarBlue.gameObject.SetActive(true);
            progressBarBlue.width           = Mathf.RoundToInt(redHpTargetWidth+blueHPWidth+probarTileWidth);
            blueHpTrans.localPosition       = new Vector3(-probarTileWidth, 0, 0);
        }
        arrowFrameTime          = 1.0f/arrowMoveFps;

        InvokeRepeating("ArrowUpdate", arrowFrameTime, arrowFrameTime);
    }

    void OnDestroy()
    {
        GameData.GetInstance().Event_Hp_Change -= this.On_HpChange;
        GameEventCanter.GetInstance().Event_MGame_GameStart-=On_GameStart;
        GameEventCanter.GetInstance().Event_MGame_Init-=Init;
    }

    void ArrowUpdate()
    {
        // With the default values the offset advances 24 × (1/30) = 0.8 per tick and wraps at the
        // tile width.
        pbMoveNow                           = (pbMoveNow + arrowSpeed*arrowFrameTime)%probarTileWidth;

        redHpTrans.localPosition            = new Vector3(-probarTileWidth + pbMoveNow, 0, 0);
        // x and width shift by opposite amounts, so x plus width stays at redHpTargetWidth and the
        // end holds still while the pattern moves. New targets from On_HpChange appear here on the
        // next tick.
        progressBar.width                   = Mathf.RoundToInt(redHpTargetWidth+probarTileWidth-pbMoveNow);

        if (haveBoostHP)
        {
            blueHpTrans.localPosition       = new Vector3(-probarTileWidth + pbMoveNow, 0, 0);
            progressBarBlue.width           = Mathf.RoundToInt(redHpTargetWidth+blueHPWidth+probarTileWidth-pbMoveNow);
        }
    }

    void On_HpChange(float hp)
    {
        if (haveBoostHP)
        {
            // Health above MaxHP counts as boost: hp 7 with MaxHP 6 and MaxGameHP 10 gives red
            // 6/10 × 350 = 210 and blue 35.
            float boostHp            = hp > gameData.MaxHP ? hp - gameData.MaxHP : 0;
            float p0                 = hp - boostHp;

            float progress1          = Mathf.Clamp01(p0/hpProgressLimit);
            float progress2          = Mathf.Clamp01(boostHp/hpProgressLimit);

            redHpTargetWidth         = progress1*maxWidth;
            blueHPWidth              = progress2*maxWidth;

            background.width        = Mathf.RoundToInt(redHpTargetWidth+blueHPWidth+4);   
            foreground.width        = Mathf.RoundToInt(redHpTargetWidth+blueHPWidth);   

            if (boostHp == 0)
            {
                // Once boost health reaches zero, the blue bar is hidden and this branch is not
                // used again unless Init runs.
                haveBoostHP          = false;
                progressBarBlue.gameObject.SetActive(false);
            }
        }
        else
        {
            float progress          = Mathf.Clamp01(hp/hpProgressLimit);
            // Only the red target changes here; the background and foreground keep their widths.
            redHpTargetWidth        = Mathf.RoundToInt(progress*maxWidth);
        }
    }

    void On_GameStart()
    {
        // The handler unsubscribes itself, so the position is stored only on the first game start.
        GameEventCanter.GetInstance().Event_MGame_GameStart -= On_GameStart;
        // !直接对MGameMain内的属性进行操作，尽可能避免此类问题！
        Transform myTrans = transform;
        // heartSprite's local position is taken relative to this transform, converted to world
        // space, then converted into the parent's local space.
        MGameMain.GetInstance().pguiHpHeartWorldPosition = myTrans.parent.InverseTransformPoint(myTrans.TransformPoint(heartSprite.localPosition));
    }
}
