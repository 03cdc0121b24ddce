/*
 * Shows a mission's details before play. Open(parmas) takes a map index and a mission index and
 * fills in the name, energy cost and numbered completion targets. It then picks which reward keys
 * to use from the mission's saved state and creates one reward item per configured reward, laid
 * out in a row. StartGame launches mission mode on the level MissionList reports as selected, not
 * on the indices passed to Open.
 */
using UnityEngine;
using System.Collections;


public class MissionWindow : Window
{

    public UILabel label_missionName;
    public UILabel label_useEnergyValue;
    public UILabel label_missionReword;
    public UILabel label_fullstarTargetValue;

    [SerializeField]
    private Transform transRewardItemRoot;
    [SerializeField]
    private ResultRewardItem Prefab_RewardItem;
    protected override void OnStart()
    {
        base.OnStart();
    }
    public override void Open()
    {
        base.Open();
    }
    public override void CloseSelf()
    {
        base.CloseSelf();
    }
    public override bool BeginClose()
    {
        return base.BeginClose();
    }
    public override void Close()
    {
        base.Close();
    }

    public override void Open(ArrayList parmas)
    {
        base.Open(parmas);

        MissionData[] mdArr = MissionConfig.Single.mission_maps;
        // parmas[0] indexes MissionConfig's maps and parmas[1] the mission within that map; both
        // must be boxed ints within range.
        MissionItemInfo mii = mdArr[(int)parmas[0]].item_info[(int)parmas[1]];
        int completeCount = mii.finishTargetList.Count;

        label_missionName.text = mii.name;
        label_useEnergyValue.text = "x" + mii.useEnergy;

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < completeCount; i++)
        {
            // Targets are numbered from 1, one per line: two targets give
            // "1.<first>\n2.<second>\n".
            sb.Append(i + 1).Append(".").Append(mii.finishTargetList[i]).Append("\n");
        }
        label_fullstarTargetValue.text = sb.ToString();

        // Config keys use the one-based level number, so level 0 reads the keys under
        // "mission_关卡1".
        string mission_name = "mission_关卡" + (mii.level + 1);

        int rewardIndex = 0;
        // Every reward item shares this y of -7.5; only x varies.
        float posy = -75F / 10;
        byte mst = SourcesManager.Instance.GetMissionState(mii.level);
        // A state above 1 uses the 2-star and 3-star reward keys, and any other state uses the
        // first-clear reward keys. Each type key that is present adds an item, and a missing one
        // is skipped without taking a slot.
        if (mst > 1)
        {
            label_missionReword.text = "随机掉落";
            object fromIcon = Configer.GetConfig(mission_name + "_2星奖励类型.b");
            if (fromIcon != null)
            {
                CreateRewardItem(
                    (int)fromIcon,
                    "x" + (int)Configer.GetConfig(mission_name + "_2星奖励数量.i"),
                    rewardIndex++,
                    posy
                    );
            }
            object thirdIcon = Configer.GetConfig(mission_name + "_3星奖励类型.b");
            if (thirdIcon != null)
            {
                CreateRewardItem(
                    (int)thirdIcon,
                    "x" + (int)Configer.GetConfig(mission_name + "_3星奖励数量.i"),
                    rewardIndex++,
                    posy
                    );
            }
        }
        else
        {
            label_missionReword.text = "首通奖励";
            object icon = Configer.GetConfig(mission_name + "_首通奖励类型.b");
            if (icon != null)
            {
                CreateRewardItem(
                    (int)icon,
                    "x" + (int)Configer.GetConfig(mission_name + "_首通奖励数量.i"),
                    rewardIndex++,
                    posy
                    );
                // The second first-clear reward is checked only when the first one exists, and a
                // negative id is skipped.
                object secondIcon = Configer.GetConfig(mission_name + "_首通奖励2类型.b");
                if (secondIcon != null)
                {
                    int itemID = (int)secondIcon;
                    if (itemID >= 0)
                    {
                        CreateRewardItem(
                           itemID,
                           "x" + (int)Configer.GetConfig(mission_name + "_首通奖励2数量.i"),
                           rewardIndex++,
                           posy
                           );
                    }
                }
            }
        }
    }
    /// <summary>
    /// Items sit 110 units apart starting at x = -172: index 0 at -172, index 1 at -62, index 2 at
    /// 48. Each one is parented under transRewardItemRoot and scaled to 0.8.
    /// </summary>
    void CreateRewardItem(int itemID, string description, int index, float posy)
    {
        ResultRewardItem resultrewarditem = Instantiate(Prefab_RewardItem) as ResultRewardItem;
        resultrewarditem.Init(itemID, description);
        Transform itemTransform = resultrewarditem.transform;
        itemTransform.parent = transRewardItemRoot;
        itemTransform.localPosition = new Vector3(-172f + index * 110f, posy, 0f);
        itemTransform.localScale = Vector3.one * .8f;
    }

    public void StartGame()
    {
        StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>().GameStart(MGameType.MissionMode, MissionList.currentSelectLevel());
    }
}
