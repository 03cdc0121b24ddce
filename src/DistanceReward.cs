/// <summary>
/// Tracks progress toward an ordered list of reward thresholds and raises game events as each one
/// is reached. Depending on GameData's disReward_type it listens either to total run distance,
/// converted from pixels to metres, or to the obstacle kill count; both handlers update the reward
/// panel and advance nextRewardIndex once the current threshold is met. ChangedNextReward announces
/// the next threshold, or signals that the list is used up when none remain.
/// </summary>
public class DistanceReward
{
	private float oneMetrePixel;
	private int[]  rewardDistances;
	/// <summary>
	/// Starts at zero, the first threshold, and equals rewardDistances.Length once every reward has
	/// been passed.
	/// </summary>
	private int nextRewardIndex;
	private float nowDistance;
	private PguiDistanceRewardPanel pguiRewardPanel;
	public DistanceReward(int[] rDis,PguiDistanceRewardPanel rewardPanel)
	{
        if (GameData.GetInstance().disReward_type == 1)
        {
            GameData.GetInstance().Event_AllRunedDistance_Change += new GameData.FloatValueChange(OnDistanceChanged);
        }
        else if (GameData.GetInstance().disReward_type == 2)
        {
            GameData.GetInstance().Event_KillObstacle_Change += new System.Action<int>(OnKillObstacleChanged);
        }
		oneMetrePixel = MGameMain.GetInstance ().oneMetrePixel;
		rewardDistances = rDis;
		pguiRewardPanel = rewardPanel;
	}

    ~DistanceReward()
    {
        if (GameData.GetInstance().disReward_type == 1)
        {
            GameData.GetInstance().Event_AllRunedDistance_Change -= new GameData.FloatValueChange(OnDistanceChanged);
        }
        else if (GameData.GetInstance().disReward_type == 2)
        {
            GameData.GetInstance().Event_KillObstacle_Change -= new System.Action<int>(OnKillObstacleChanged);
        }
    }

	private void OnDistanceChanged(float dis)
	{
		if (nextRewardIndex < rewardDistances.Length)
		{
			// Example: with oneMetrePixel 100, a dis of 2550 gives 25.5 metres; the panel shows 25
			// and a threshold of 25 is met.
			float distance = dis / oneMetrePixel;
			pguiRewardPanel.Distance_Change((int)distance);
			// Only one threshold advances per event, so a jump past two thresholds reaches the
			// second on a later change.
			if (distance >= rewardDistances[nextRewardIndex])
			{
				ChangedNextReward ();
			}
		}
	}

    private void OnKillObstacleChanged(int kill)
    {
        if (nextRewardIndex < rewardDistances.Length)
        {
            // Kill counts are compared to the thresholds directly, with no unit conversion, and
            // the panel is updated after any advance.
            if (kill >= rewardDistances[nextRewardIndex])
            {
                ChangedNextReward();
            }
            pguiRewardPanel.Distance_Change(kill);
        }
    }

	private void ChangedNextReward()
	{
		nextRewardIndex++;
		if (nextRewardIndex < rewardDistances.Length)
		{
			GameEventCanter.GetInstance ().TriggerEvent_MGame_ChangeNextDistanceReward (GetNextRewardDistance());
		}
		else
		{
			GameEventCanter.GetInstance ().TriggerEvent_MGame_ChoseNextDistanceReward ();
		}
	}
    
	public int GetNextRewardDistance()
	{
		// Once every reward has been passed, the index equals the array length and this call
		// throws IndexOutOfRangeException.
		return rewardDistances [nextRewardIndex];
	}

	public int GetNextRewardIndex()
	{
		return nextRewardIndex;
	}
}
