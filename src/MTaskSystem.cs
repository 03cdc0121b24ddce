/*
 * Tracks progress for a fixed set of run tasks and shows it in a tips panel that it creates under
 * the GUI panel. Each slot pairs a task id (0 for coins, 1 for distance in metres) with a target.
 * MTaskUpdate copies the current game value into the slot. MTaskLateUpdate rebuilds a slot's label
 * only when that value differs from the one last shown, so labels are not re-formatted every
 * frame. The constructor builds every label once, and each one starts at 0 against its target.
 */
using UnityEngine;
using System.Text;

public class MTaskSystem
{
    private PguiTaskTips tipsObject = null;
    private GameData gameData = null;

    private int[] currectTaskIds = null;
    private int[] currectTaskTargets = null;
    private int[] currectTaskGetters = null;

    /// <summary>
    /// Holds each slot's value as it was last shown. A mismatch with currectTaskGetters in
    /// MTaskLateUpdate means that slot's label is stale.
    /// </summary>
    private int[] currectTaskGettersLate = null;

    public MTaskSystem(PguiTaskTips prefab, int[] ids, int[] targets)
    {
        MGameMain mGameMain = MGameMain.GetInstance();
        gameData = GameData.GetInstance();

        tipsObject = GameObject.Instantiate(prefab) as PguiTaskTips;
        tipsObject.cachedTransform.parent = mGameMain.guiPanel.cachedTransform;
        // Places the panel at x 1136 and 107 units below the top of the scaled game height.
        tipsObject.cachedTransform.localPosition = (Vector2)new Vector2(1136, mGameMain.gameHeight * mGameMain.gameScale - 107);
        tipsObject.cachedTransform.localScale = Vector3.one;

        currectTaskIds = ids;
        currectTaskTargets = targets;
        currectTaskGetters = new int[ids.Length];

        currectTaskGettersLate = new int[ids.Length];

        for (int i = 0; i < ids.Length; i++)
        {
            RefreshLabel(i);
        }
    }

    public void MTaskUpdate()
    {
        for (int i = 0; i < currectTaskIds.Length; i++)
        {
            switch (currectTaskIds[i])
            {
                case 0: // 硬币
                    // Stored values only rise, and copying stops once the stored value has reached
                    // the target. The last copy can overshoot: with target 50 and gold jumping
                    // from 48 to 53, the slot stores 53.
                    if (gameData.saveInfo_GOLD_COUNT > currectTaskGetters[i] && currectTaskGetters[i] < currectTaskTargets[i])
                    {
                        currectTaskGetters[i] = gameData.saveInfo_GOLD_COUNT;
                    }
                    break;
                case 1: // 距离
                    // Converts run pixels to metres and rounds. For example, 5230 pixels at 100
                    // pixels per metre gives 52.
                    int tmp = Mathf.RoundToInt(gameData.RunedDistanceAll / MGameMain.GetInstance().oneMetrePixel);
                    if (tmp > currectTaskGetters[i] && currectTaskGetters[i] < currectTaskTargets[i])
                    {
                        currectTaskGetters[i] = tmp;
                    }
                    break;
            }
        }
    }

    public void MTaskLateUpdate()
    {
        for (int i = 0; i < currectTaskIds.Length; i++)
        {
            if (currectTaskGetters[i] != currectTaskGettersLate[i])
            {
                currectTaskGettersLate[i] = currectTaskGetters[i];
                RefreshLabel(i);
            }
        }
    }

    private void RefreshLabel(int index)
    {
        StringBuilder stringBuilder = new StringBuilder();
        switch (currectTaskIds[index])
        {
            case 0: // 硬币
                // The current value sits between the [ffff00] and [-] tags, followed by /target.
                // Task ids other than 0 and 1 never get a label.
                stringBuilder.Append("收集硬币 [ffff00]").Append(currectTaskGetters[index]).Append("[-]/").Append(currectTaskTargets[index]);
                tipsObject.SetTaskLabel(index, stringBuilder.ToString());
                break;
            case 1: // 距离
                stringBuilder.Append("跑到 [ffff00]").Append(currectTaskGetters[index]).Append("[-]/").Append(currectTaskTargets[index]).Append(" 米");
                tipsObject.SetTaskLabel(index, stringBuilder.ToString());
                break;
        }
    }
}
