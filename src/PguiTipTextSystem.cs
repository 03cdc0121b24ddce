/*
 * Central dispatcher for in-game tip popups. Start subscribes one handler per GameEventCanter
 * event and loads most prefabs from the Resources paths held in the string fields; OnDestroy
 * removes the same handlers. Each handler creates a tip, mostly through ObjectFactory and in a few
 * cases by plain Instantiate, puts it under this transform, positions it and starts its animation.
 * The warning, use-item and combo tips keep a reference so that a new show can end or replace the
 * current one; the other tips are fire-and-forget.
 */
using UnityEngine;
using System.Collections;

public class PguiTipTextSystem : MonoBehaviour
{
    /// <summary>
    /// Resources paths rather than object references; the ready and story-clear paths are loaded
    /// again on every show instead of being cached in Start.
    /// </summary>
    public string missionStageNameTips;
    public string storyStageClearTips;
    public string readyTips;
    //动态生成的预制路径
    public string addScoreTips;
    public string comboTips;
    public string mapIconTips;
    public string speedupTips;
    public string warningTips;
    public string useItemTips;       //使用道具显示
    public string bossBonusTips;
    public string groupBonusTips;
    public string openWeaponTips;    //解锁新武器显示
    public string shopItemNameTips;  //商城道具名字提示
    public string skyTouchTips;
    public string superBonusTips;    //点杀奖励显示
    public string skillNameTips;     //技能发动显示技能名称
    public PguiCoinText coinLabel;

    /// <summary>
    /// Set in Awake; every tip is created under this transform.
    /// </summary>
    Transform myTransform;

    PguiTipText_AddScore addScorePrefab;
    PguiTipsTextCombo comboPrefab;
    PguiTipsMapName mapNamePrefab;
    PguiTipsSpeedup speedupPrefab;
    PguiTipsWarning warningPrefab;
    /// <summary>
    /// Live warning instance; non-null means a warning is on screen, and ShowWarning(false) ends it
    /// and clears this field.
    /// </summary>
    PguiTipsWarning warningObject;
    PguiTipsShowUseItem useItemPrefab;      //使用道具显示
    /// <summary>
    /// Live use-item tip; CallBack_UseItemTipsOver clears it when the tip reports it is over, so
    /// ShowUseItem can tell whether one is still showing.
    /// </summary>
    PguiTipsShowUseItem useItemObject;
    PguiTipsBossBonus bossBonusPrefab;
    PguiTipTextGroupBonus groupBonusPrefab;
    PguiTipsAnimaOpenWeapon openWeaponPrefab;    //解锁新武器显示
    PguiTipsMissionTips stageNamePrefab;
    PguiTipsShopItemName shopItemNamePrefab;  //商城道具名字提示
    PguiSkyTouchTips skyTouchTipsPrefab;
    PguiTipsSuperBonus superBonusTipsPrefab;    //点杀奖励显示
    PguiTipsSkillName skillNameTipsPrefab;     //技能发动显示技能名称

    /// <summary>
    /// Most recent combo tip; ShowComboText ends it early if it is unfinished, and CloseComboReward
    /// forwards the reward to it.
    /// </summary>
    PguiTipsTextCombo comboTip;

    /// <summary>
    /// Runs before Start subscribes the handlers, so myTransform is ready before any event can
    /// arrive.
    /// </summary>
    void Awake()
    {
        myTransform = transform;
    }

    void Start()
    {
        GameEventCanter gameEnventCenter = GameEventCanter.GetInstance();
        gameEnventCenter.Event_MGame_Init += LoadAndInit;
        gameEnventCenter.Event_MGame_Ready += ShowReady;
        gameEnventCenter.Event_MGame_GameStart += ShowStageNameByMission;
        gameEnventCenter.Event_MGame_StoryStageClear += ShowStageClearByStory;
        gameEnventCenter.Event_MGame_GUI_AddScoreTipsText += ShowAddScoreText;
        gameEnventCenter.Event_MGame_GUI_ComboTipsText += ShowComboText;
        gameEnventCenter.Event_MGame_GUI_ShowSpeedup += ShowSpeedupText;
        gameEnventCenter.Event_MGame_GUI_ShowWarning += ShowWarning;
        gameEnventCenter.Event_MGame_GUI_UseItemTips += ShowUseItem;
        gameEnventCenter.Event_MGame_GUI_ShowBossBonusTips += ShowBossBonusTips;
        gameEnventCenter.Event_MGame_GUI_ShowSuperBonusTips += ShowSuperBonusTips;
        gameEnventCenter.Event_MGame_GUI_ShowGroupBonusTips += ShowGroupBonusTips;
        gameEnventCenter.Event_MGame_GUI_ShowOpenWeaponTips += ShowOpenWeaponTips;
        gameEnventCenter.Event_MGame_GUI_ShowUseShopItemName += ShowShopItemName;
        gameEnventCenter.Event_MGame_GUI_CloseComboReward += CloseComboReward;
        gameEnventCenter.Event_MGame_GUI_ShowSkyTouchTips += ShowSkyTouchTips;
        gameEnventCenter.Event_MGame_GUI_ShowSkillName += ShowSkillNameTips;

        // A Resources.Load with a path that matches nothing returns null, so each path field must
        // name a prefab carrying the requested component.
        addScorePrefab = Resources.Load<PguiTipText_AddScore>(addScoreTips);
        comboPrefab = Resources.Load<PguiTipsTextCombo>(comboTips);
        mapNamePrefab = Resources.Load<PguiTipsMapName>(mapIconTips);
        speedupPrefab = Resources.Load<PguiTipsSpeedup>(speedupTips);
        warningPrefab = Resources.Load<PguiTipsWarning>(warningTips);
        useItemPrefab = Resources.Load<PguiTipsShowUseItem>(useItemTips);
        bossBonusPrefab = Resources.Load<PguiTipsBossBonus>(bossBonusTips);
        groupBonusPrefab = Resources.Load<PguiTipTextGroupBonus>(groupBonusTips);
        openWeaponPrefab = Resources.Load<PguiTipsAnimaOpenWeapon>(openWeaponTips);
        stageNamePrefab = Resources.Load<PguiTipsMissionTips>(missionStageNameTips);
        shopItemNamePrefab = Resources.Load<PguiTipsShopItemName>(shopItemNameTips);
        skyTouchTipsPrefab = Resources.Load<PguiSkyTouchTips>(skyTouchTips);
        superBonusTipsPrefab = Resources.Load<PguiTipsSuperBonus>(superBonusTips);
        skillNameTipsPrefab = Resources.Load<PguiTipsSkillName>(skillNameTips);
    }

    /// <summary>
    /// After a 3 s wait, shows a use-item tip with id 0 at a fixed spot and hooks the same
    /// over-callback that ShowUseItem uses.
    /// </summary>
    IEnumerator Coro_Temp()
    {
        yield return new WaitForSeconds(3);

        useItemObject = ObjectFactory.CreateObject(useItemPrefab, myTransform) as PguiTipsShowUseItem;
        useItemObject.Transform.localPosition = new Vector2(-80, 0);
        useItemObject.Transform.localScale = Vector3.one;
        useItemObject.StartTips(0);
        useItemObject.Event_IipsOver += CallBack_UseItemTipsOver;
    }

    /// <summary>
    /// This must mirror the list in Start; a handler left subscribed would still be invoked after
    /// this component is destroyed.
    /// </summary>
    void OnDestroy()
    {
        GameEventCanter gameEnventCenter = GameEventCanter.GetInstance();
        gameEnventCenter.Event_MGame_Init -= LoadAndInit;
        gameEnventCenter.Event_MGame_Ready -= ShowReady;
        gameEnventCenter.Event_MGame_GameStart -= ShowStageNameByMission;
        gameEnventCenter.Event_MGame_StoryStageClear -= ShowStageClearByStory;
        gameEnventCenter.Event_MGame_GUI_AddScoreTipsText -= ShowAddScoreText;
        gameEnventCenter.Event_MGame_GUI_ComboTipsText -= ShowComboText;
        gameEnventCenter.Event_MGame_GUI_ShowSpeedup -= ShowSpeedupText;
        gameEnventCenter.Event_MGame_GUI_ShowWarning -= ShowWarning;
        gameEnventCenter.Event_MGame_GUI_UseItemTips -= ShowUseItem;
        gameEnventCenter.Event_MGame_GUI_ShowBossBonusTips -= ShowBossBonusTips;
        gameEnventCenter.Event_MGame_GUI_ShowSuperBonusTips -= ShowSuperBonusTips;
        gameEnventCenter.Event_MGame_GUI_ShowGroupBonusTips -= ShowGroupBonusTips;
        gameEnventCenter.Event_MGame_GUI_ShowOpenWeaponTips -= ShowOpenWeaponTips;
        gameEnventCenter.Event_MGame_GUI_ShowUseShopItemName -= ShowShopItemName;
        gameEnventCenter.Event_MGame_GUI_CloseComboReward -= CloseComboReward;
        gameEnventCenter.Event_MGame_GUI_ShowSkyTouchTips -= ShowSkyTouchTips;
        gameEnventCenter.Event_MGame_GUI_ShowSkillName -= ShowSkillNameTips;
    }

    /// <summary>
    /// Creates a warning and hands it straight back to ObjectFactory, then clears the field so that
    /// the next ShowWarning(true) requests a new instance instead of touching the deleted one.
    /// </summary>
    void LoadAndInit()
    {
        //初始化警告界面
        warningObject = ObjectFactory.CreateObject(warningPrefab, myTransform) as PguiTipsWarning;
        ObjectFactory.DeteleObject(warningObject);
        warningObject = null;
    }

    void ShowReady()
    {
        // Not pooled and not tracked here after StartTips.
        PguiTipsReady prefab = Resources.Load<PguiTipsReady>(readyTips);
        PguiTipsReady tip = Instantiate(prefab) as PguiTipsReady;
        tip.transform.parent = myTransform;
        tip.StartTips();
    }

    void ShowStageNameByMission()
    {
        // Only mission mode shows the stage name; other modes ignore the GameStart event.
        if (GameData.GetInstance().gameMode != GameData.GAME_MODE_MISSION)
            return;

        PguiTipsMissionTips tip = ObjectFactory.CreateObject(stageNamePrefab, myTransform) as PguiTipsMissionTips;
        tip.transform.parent = myTransform;
        tip.transform.localScale = Vector3.one;
        // The mission type decides the label height inside PguiTipsMissionTips.StartTips, which
        // places boss missions higher.
        tip.StartTips(MGameMain.GetInstance().missionType);
    }

    void ShowStageNameByNormal(MGameMain.MissionType type, string left, string right)
    {
        PguiTipsMissionTips tip = ObjectFactory.CreateObject(stageNamePrefab, myTransform) as PguiTipsMissionTips;
        tip.transform.parent = myTransform;
        tip.transform.localScale = Vector3.one;
    }

    void ShowStageClearByStory()
    {
        // Like ShowReady, this tip is loaded and instantiated on each call rather than pooled.
        PguiTipsStageClear prefab = Resources.Load<PguiTipsStageClear>(storyStageClearTips);
        PguiTipsStageClear tip = Instantiate(prefab) as PguiTipsStageClear;
        tip.transform.parent = myTransform;
        tip.StartTips();
    }

    void ShowAddScoreText(int socre, Vector2 pos)
    {
        PguiTipText_AddScore tip = ObjectFactory.CreateObject(addScorePrefab, myTransform) as PguiTipText_AddScore;
        // The "+" is added here because PguiTipText_AddScore.SetText shows its string unchanged;
        // 25 becomes "+25".
        tip.SetText("+" + socre);
        
        float gameScale = MGameMain.GetInstance().gameScale;
        float gameDeviate = MGameMain.GetInstance().gameDeviate;

        // Scales the game-space point into this UI's space, with the vertical offset added before
        // scaling. Example: pos (100, 50), gameDeviate 10 and gameScale 2 give (200, 120).
        tip.transform.localPosition = new Vector2(pos.x * gameScale, (pos.y + gameDeviate) * gameScale);
        // Placement must come before StartTips, which reads the current y as the start of its
        // rise.
        tip.StartTips();
    }

    void ShowComboText(int combo)
    {
        // A destroyed Unity object compares as false here, so a stale reference is skipped.
        if (comboTip && comboTip.Unfinished) //还未播放过奖励动画的时候，就直接销毁
        {
            comboTip.OverTips();
        }

        int mingdu = 0;

        // Level 3 is checked first so that a large combo does not stop at level 1. Example: with
        // comboLevel2 = 10 and comboLevel3 = 20, combo 9 gives 0, combo 15 gives 1, and 20 or more
        // gives 2.
        if (combo >= GameData.GetInstance().comboLevel3)
            mingdu = 2;
        else if (combo >= GameData.GetInstance().comboLevel2)
            mingdu = 1;

        comboTip = ObjectFactory.CreateObject(comboPrefab, myTransform) as PguiTipsTextCombo;
        comboTip.SetText(combo.ToString(), mingdu);

        float gameScale = MGameMain.GetInstance().gameScale;
        float skewingH = MGameMain.GetInstance().gameHeight;
        Vector2 pos = MGameMain.GetInstance().Player.GetCenterForLocal();

        // Placed 100 units to the right of the player's local centre.
        comboTip.Transform.localPosition = new Vector3(pos.x + 100, pos.y, 0);
        comboTip.Transform.localScale = Vector3.one;

        comboTip.StartTips();
    }

    void CloseComboReward(int c)
    {
        // Forwards the reward to whichever combo tip was shown last.
        comboTip.ComboReward(c);
    }

    /// <summary>
    /// stageID is used as an index into PguiTipsMapName.mapnameSprites, so it must be within that
    /// array.
    /// </summary>
    void ShowMapIcon(int stageID)
    {
        PguiTipsMapName tip = ObjectFactory.CreateObject(mapNamePrefab, myTransform) as PguiTipsMapName;
        tip.SetMapIcon(stageID);

        float gameScale = MGameMain.GetInstance().gameScale;
        float skewingH = MGameMain.GetInstance().gameHeight;
        Vector2 pos = new Vector2(1116, 400);

        // Y is measured down from the scaled top. With gameHeight 640 and gameScale 1, y = 640 -
        // (640 - 400) = 400; with gameHeight 700 the tip moves up to 460.
        tip.transform.localPosition = new Vector3(pos.x, skewingH * gameScale - (640 - pos.y), 0);
        tip.StartTips();
    }

    void ShowSpeedupText()
    {
        PguiTipsSpeedup tip = ObjectFactory.CreateObject(speedupPrefab, myTransform) as PguiTipsSpeedup;
        float gameScale = MGameMain.GetInstance().gameScale;
        float skewingH = MGameMain.GetInstance().gameHeight;
        Vector2 pos = new Vector2(568, 450);

        // Same top-anchored formula as ShowMapIcon: the tip stays 190 below the scaled top.
        tip.transform.localPosition = new Vector3(pos.x, skewingH * gameScale - (640 - pos.y), 0);
        tip.StartTips();
    }

    void ShowWarning(bool showOrHide)
    {
        if (showOrHide)	//显示
        {
            // Reuses the live warning if one exists, so repeated show calls restart it instead of
            // stacking copies.
            if (warningObject == null)
                warningObject = ObjectFactory.CreateObject(warningPrefab, myTransform) as PguiTipsWarning;

            float skewingH = MGameMain.GetInstance().gameHeight;

            warningObject.Transform.localPosition = Vector2.zero;
            warningObject.Transform.localScale = Vector3.one;

            warningObject.StartTips();
        }
        else //隐藏
        {
            if (warningObject != null)
            {
                warningObject.OverTips();
                // Cleared at once so that a later show creates a new warning rather than touching
                // the one that is ending.
                warningObject = null;
            }
        }
    }

    void ShowUseItem(int id)
    {
        if (useItemObject != null)      //如果正在显示，则结束
            useItemObject.OverTips();

        useItemObject = ObjectFactory.CreateObject(useItemPrefab, myTransform) as PguiTipsShowUseItem;

        float gameScale = MGameMain.GetInstance().gameScale;
        float skewingH = MGameMain.GetInstance().gameHeight;
        Vector2 pos = new Vector2(103, 384);

        useItemObject.Transform.localPosition = new Vector2(pos.x, skewingH * gameScale - (640 - pos.y));
        useItemObject.Transform.localScale = Vector3.one;

        useItemObject.StartTips(id);
        // Subscribed after StartTips; the callback unsubscribes itself and clears useItemObject.
        useItemObject.Event_IipsOver += CallBack_UseItemTipsOver;
    }

    /// <summary>
    /// Runs when the current use-item tip ends; dropping the reference lets the next ShowUseItem
    /// skip the OverTips call.
    /// </summary>
    void CallBack_UseItemTipsOver()
    {
        useItemObject.Event_IipsOver -= CallBack_UseItemTipsOver;
        useItemObject = null;
    }

    void ShowBossBonusTips()
    {
        // Not pooled: plain Instantiate is used here, and PguiTipsBossBonus destroys its own
        // GameObject when its shrink tween ends.
        PguiTipsBossBonus boss = Instantiate(bossBonusPrefab);
        boss.CacheTransform.parent = myTransform;

        float gameScale = MGameMain.GetInstance().gameScale;
        float skewingH = MGameMain.GetInstance().gameHeight;
        Vector2 pos = new Vector2(568, 450);

        boss.CacheTransform.localPosition = new Vector2(pos.x, skewingH * gameScale - (640 - pos.y));
        boss.CacheTransform.localScale = Vector3.one;

        boss.StartAnima();
    }

    void ShowSuperBonusTips()
    {
        PguiTipsSuperBonus boss = ObjectFactory.CreateObject(superBonusTipsPrefab, myTransform) as PguiTipsSuperBonus;
        boss.cachedTransform.parent = myTransform;

        float gameScale = MGameMain.GetInstance().gameScale;
        float skewingH = MGameMain.GetInstance().gameHeight;
        Vector2 pos = new Vector2(568, 450);

        // Same top-anchored placement as the speedup tip, at x 568.
        boss.cachedTransform.localPosition = new Vector2(pos.x, skewingH * gameScale - (640 - pos.y));
        boss.cachedTransform.localScale = Vector3.one;

        boss.StartTips();
    }

    void ShowGroupBonusTips(string text)
    {
        // A direct cast rather than "as", so a prefab of the wrong type throws here instead of
        // surfacing later as a null.
        PguiTipTextGroupBonus boss = (PguiTipTextGroupBonus)ObjectFactory.CreateObject(groupBonusPrefab, myTransform);

        float gameScale = MGameMain.GetInstance().gameScale;
        float skewingH = MGameMain.GetInstance().gameHeight;
        Vector2 pos = new Vector2(670, 560);

        boss.Transform.localPosition = new Vector2(pos.x, skewingH * gameScale - (640 - pos.y));
        boss.Transform.localScale = Vector3.one;

        // SetText adds the "+" prefix, so callers pass the bare amount.
        boss.SetText(text);
        boss.StartTips();
    }

    void ShowOpenWeaponTips()
    {
        PguiTipsAnimaOpenWeapon tip = (PguiTipsAnimaOpenWeapon)ObjectFactory.CreateObject(openWeaponPrefab, myTransform);

        // Fixed position with no gameHeight adjustment, unlike the top-anchored tips.
        tip.CacheTransform.localPosition = new Vector2(920, 320);
        tip.CacheTransform.localScale = Vector3.one;

        tip.StartTips();
    }

    void ShowShopItemName(float y)
    {
        float skewingH = MGameMain.GetInstance().gameHeight;
        Vector2 pos = new Vector2(1136, y);
        PguiTipsShopItemName tips = Instantiate(shopItemNamePrefab) as PguiTipsShopItemName;
        // The item ids are read from GameData at the moment the tip is shown.
        tips.Init(GameData.GetInstance().needShowTipShopItemIds);
        tips.CacheTransform.parent = myTransform;
        // Unlike the other tips, gameHeight is not multiplied by gameScale here. With gameHeight
        // 700 and y 500, the tip sits at 700 - 140 = 560.
        tips.CacheTransform.localPosition = new Vector2(pos.x, skewingH - (640 - pos.y));
        tips.CacheTransform.localScale = Vector3.one;
        tips.StartStartAnima();
    }

    void ShowSkyTouchTips()
    {
        PguiSkyTouchTips tip = ObjectFactory.CreateObject(skyTouchTipsPrefab, myTransform) as PguiSkyTouchTips;

        tip.Transform.localPosition = new Vector2(800, 320);
        tip.Transform.localScale = Vector3.one;

        tip.StartTips();
    }

    void ShowSkillNameTips(int roleID)
    {
        PguiTipsSkillName tip = ObjectFactory.CreateObject(skillNameTipsPrefab, myTransform) as PguiTipsSkillName;

        float gameScale = MGameMain.GetInstance().gameScale;
        float skewingH = MGameMain.GetInstance().gameHeight;
        Vector2 pos = new Vector2(568, 440);

        // Same top-anchored formula with y 440, which puts the tip 200 below the scaled top.
        tip.cachedTransform.localPosition = new Vector2(pos.x, skewingH * gameScale - (640 - pos.y));
        tip.cachedTransform.localScale = Vector3.one;

        tip.StartTip(roleID);
    }
}
