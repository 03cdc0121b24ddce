/*
 * Hosts one copy of the MGameMain prefab from Resources and drives a run's life cycle. Awake wires
 * that copy to this object and parks the GUI panel off-screen. The load methods set mode, role and
 * pet, then start its init coroutine. MGameStart brings the panel back, and MGameOver packs the
 * run's statistics into a 25-slot list for the result state.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class MGameStageCreater : MonoBehaviour
{
    public UIPanel guiPanel;

    UITexture loading;

    MGameMain main;

    int saveCaptureFramerate = 0;
    float saveMaximumDeltaTime = 0;

    void Awake()
    {
        MGameMain ori = Resources.Load<MGameMain>("GameMainData");

        main = Instantiate(ori) as MGameMain;

        main.StageCreater = this;

        main.guiPanel = this.guiPanel;

        main.nguiRoot = NGUITools.GetRoot(this.gameObject).transform;

        ori = null;

        // Keeps the panel far off-screen until MGameStart moves it to the origin.
        guiPanel.transform.localPosition = new Vector2(-10000, 0);
    }

    /// <summary>
    /// 加载当前mgame.
    /// </summary>
    public void MGameLoad(IMGameLoader loader, MGameType type = MGameType.Null)
    {
        main.gameType = type;
        // StartCoroutine returns at the coroutine's first yield, so MGameLoadOver runs before
        // initialisation has necessarily finished.
        StartCoroutine(main.Coro_MGameLoadAndInit());
        loader.MGameLoadOver();
    }

    /// <summary>
    /// 强制使用自定义的场景.
    /// </summary>
    /// <param name="loader"></param>
    /// <param name="role">使用的玩家,如果小于0,使用出战</param>
    /// <param name="type"></param>
    /// <param name="pet">使用的宠物,如果小于0,使用出战</param>
    public void MGameLoad(IMGameLoader loader, int role, MGameType type = MGameType.Null, int pet = -1)
    {
        main.enforceUsedRole = role;
        main.enforceUsedPet = pet;
        main.gameType = type;
        StartCoroutine(main.Coro_MGameLoadAndInit());
        loader.MGameLoadOver();
    }

    /// <summary>
    /// 只能在任务模式使用
    /// </summary>
    public void MGameLoadOnMissionMode(IMGameLoader loader, int index)
    {
        main.gameType = MGameType.MissionMode;
        GameData.GetInstance().missionIndex = index;
        StartCoroutine(main.Coro_MGameLoadAndInit());
        loader.MGameLoadOver();
    }

    public void MGameStart()
    {
        // Caps any single frame's time step at one third of a second.
        Time.maximumDeltaTime = 1f / 3f;
        this.main.MGameStart();
        guiPanel.transform.localPosition = Vector2.zero;
    }

    public void MGameOver()
    {
        // NOTE 教程模式
        if (main.isTutorialsBegin)
        {
            // A tutorial run returns to the tutorial state and sends no result data.
            StateManager.GetInstance().ChangeState(Config.State.TUTORIALS);
            return;
        }
        else if (main.gameType == MGameType.MissionMode
            && main.gameFlow.IsOpenNewbieGuide()
            && !GameData.GetInstance().overMission)
        {
            // A mission run under the newbie guide that was not finished goes back to the main
            // menu with MissionMode as data.
            StateManager.GetInstance().ChangeStateWithData(Config.State.MAIN_MENU,new System.Collections.ArrayList(){MGameType.MissionMode});
            return;
        }

        GameData dator = GameData.GetInstance();

        StringBuilder sb = new StringBuilder();

        if (GameData.GetInstance().haveShield)
        {
            sb.Append("0,");
        }
        if (MGameMain.GetInstance().usedStartDash)
        {
            sb.Append("1,");
        }
        if (GameData.GetInstance().acceptBoostAddItemTime > 0)
        {
            sb.Append("2,");
        }
        if (GameData.GetInstance().haveCoinAdd)
        {
            sb.Append("3,");
        }

        // Each flag appends two characters, so shield plus coin-add gives "0,3," and becomes
        // "0,3"; with no flags the string stays empty.
        if (sb.Length > 1)
            sb.Remove(sb.Length - 1, 1);

        string usedItemInfo = sb.ToString();

        sb = new StringBuilder();

        // Usage counts come in the dictionary's enumeration order and are joined by commas; for
        // example, {2, 0, 1} gives "2,0,1".
        int[] itemUsedTimers = new System.Collections.Generic.List<int>(dator.saveInfo_ItemUsedTimers.Values).ToArray();
        for (int i = 0; i < itemUsedTimers.Length; i++)
        {
            sb.Append(itemUsedTimers[i]);
            if (i < itemUsedTimers.Length - 1)
                sb.Append(",");
        }
        string usedPetInfo = sb.ToString();

        ArrayList result = new ArrayList();

        // Every slot is filled with 0 first, so slots never assigned below (10, 11, 21, 23, 24)
        // reach the result state as 0.
        int totalDataValue = 25;

        for (int i = 0; i < totalDataValue; i++)
        {
            result.Add((int)0);
        }

        result[0] = main.gameType;
        result[1] = dator.overMission;//over
        result[2] = (int)dator.Once_score;//score
        result[3] = (int)dator.Once_coin;//coin
        result[4] = dator.Once_Diamond;//diamond

        result[5] = dator.saveInfo_ITEM_RESURRECT;
        result[6] = dator.saveInfo_DIAMOND_RESURRECT;
        result[7] = dator.saveInfo_RECHARGE_RESURRECT;

        result[8] = usedItemInfo;
        result[9] = usedPetInfo;

        // Stores the distance in whole metres as a float; for example, 1234 pixels at 100 pixels
        // per metre gives 12.
        result[12] = Mathf.Round(dator.RunedDistanceAll / MGameMain.GetInstance().oneMetrePixel);

        result[13] = dator.missionIndex;

        result[14] = dator.saveInfo_IN_TO_DEEP;

        result[15] = dator.saveInfo_HIT_COUNT;
        result[16] = dator.saveInfo_ObstacleDetroyCount;
        result[17] = dator.saveInfo_JumpCount;
        result[18] = dator.saveInfo_GOLD_COUNT;
        result[19] = dator.saveInfo_COLOR_COIN_COUNT;

        result[20] = dator.saveInfo_PET_SKILL_COUNT;

        result[22] = dator.saveInfo_CARNIVAL_COUNT;

        StateManager.GetInstance().ChangeStateWithData(Config.State.RESULT, result);
    }
}
