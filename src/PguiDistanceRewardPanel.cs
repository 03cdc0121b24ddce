/*
 * Shows the next distance reward: its icon, its count and how much is left until it is reached.
 * Start reads the next reward distance and subscribes to reward changes and the reward pick event.
 * Distance_Change is called from outside with the distance run and redraws the remaining amount.
 * Picking a reward stops updates, slides the panel away and destroys it.
 */
using UnityEngine;
using Holoville.HOTween;

public class PguiDistanceRewardPanel : MonoBehaviour 
{
    public UIWidget rootWidget;
    public XNSprite iconSprite;
    public UILabel countLabel;
    public UILabel surplusLabel;

    private int nextDistance;
    private float oneMetrePixel;
    private Transform cachedTransform;
    private bool run;
    /// <summary>
    /// This sentinel makes the first Distance_Change value differ, so that call always redraws.
    /// </summary>
    private int saveDistance = -545451;
    private int lastDis;
    private ConditionType conditionType;

	public enum ConditionType
	{
		None,
		Distance,
		Kill,
	}

    void Awake()
    {
        cachedTransform = transform;
        oneMetrePixel = MGameMain.GetInstance().oneMetrePixel;
    }

    void Start()
    {
        nextDistance = MGameMain.GetInstance().distanceReward.GetNextRewardDistance();
        SetNextReaward(nextDistance);
        Distance_Change(nextDistance);
        SetNextRewardInfo(nextDistance);
        lastDis = nextDistance;
        GameEventCanter.GetInstance().Event_MGame_ChangeNextDistanceReward += this.SetNextReaward;
        GameEventCanter.GetInstance().Event_MGame_ChoseNextDistanceReward  += this.CloseRewardPanel;
        // run becomes true only after setup, and Distance_Change ignores calls until then.
        run = true;
    }

    void OnDestroy()
    {
        GameEventCanter.GetInstance().Event_MGame_ChangeNextDistanceReward -= this.SetNextReaward;
        GameEventCanter.GetInstance().Event_MGame_ChoseNextDistanceReward  -= this.CloseRewardPanel;
    }

    private void SetNextReaward(int nextDis)
    {
        GameData data = GameData.GetInstance();

        // The three lookups are keyed by the reward distance. If any of them throws, the distance
        // and the exception are logged, and the panel keeps the previous reward and nextDistance.
        try
        {
            string icon_path    = data.disReward_icon_path[nextDis];
            string icon_id      = data.disReward_icon_id[nextDis];
            int rCount          = data.disReward_reward_count[nextDis];
            SetNextRewardIcon(icon_path, icon_id);
            SetNextRewardCount(rCount);
            nextDistance        = nextDis;
        }
        catch (System.Exception e)
        {
            Debug.Log(nextDis);
            Debug.Log(e);
        }
    }

    private void SetNextRewardIcon(string filePath, string iconId)
    {
        iconSprite.SetSpriteDync("res/" + filePath, string.Empty, "Unlit/Transparent Colored");
        iconSprite.Play(iconId);
    }

    private void SetNextRewardCount(int rCount)
    {
        countLabel.text = "X" + rCount;
    }

    private void SetNextRewardInfo(int needDis)
    {
		lastDis = needDis;
		
		// None writes nothing, so no text appears until SetConditionType picks a kind; lastDis
		// keeps the amount so that switching kind redraws it.
		switch (conditionType)
		{
			case ConditionType.Distance:
					surplusLabel.text = "仅需" + needDis + "米";
				break;

			case ConditionType.Kill:
					surplusLabel.text = "破坏" + needDis + "个障碍";
				break;
		}
    }

    public void Distance_Change(int dis)
    {
        if (run && !saveDistance.Equals(dis))
        {
            saveDistance = dis;
            // Remaining is the target minus the current distance; e.g. target 500 and distance 320
            // show 180.
            SetNextRewardInfo(nextDistance - dis);
        }
    }

	public void SetConditionType( ConditionType type )
	{
		conditionType = type;
		SetNextRewardInfo(lastDis);
	}
    
    void CloseRewardPanel()
    {
        // Clearing run first stops distance updates from rewriting the label during the 0.5 s
        // slide 220 units to the right; the object is destroyed when the tween completes.
        run = false;
        Vector2 pos  = cachedTransform.localPosition;

        HOTween.To(cachedTransform, 0.5f,
                                new TweenParms()
                                .Prop("localPosition", new Vector3(pos.x + 220, pos.y, 0))
                                .Ease(EaseType.EaseInBack)
                                .OnComplete( () => 
        { 
            Destroy(gameObject);
        } ));     
    }
}
