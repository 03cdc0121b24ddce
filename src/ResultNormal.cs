/*
 * Shows a normal run's score, distance and a total that counts up. initWithData reads the score at
 * parma[1] and the distance at parma[9] as boxed floats. It then tweens the Currnum property over
 * three seconds, and each step rewrites lab_total. Start positions the panel and loops the first
 * result track.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections;

public class ResultNormal : MonoBehaviour, IState
{
	public enum VALUE
	{
		MODE,
		SCORE,
		COIN,
		DIAMOND,
		ITEM_RESURRECT,
		DIAMOND_RESURRECT,
		RECHARGE_RESURRECT,
		USE_ONCE_ITEM,
		SRCEEN_CLIP_IMAGE,
		DISTANCE,
		WITCH_STAGE,
		IN_TO_DEEP,
		HIT_COUNT,
		BORKEN_COUNT,
		JUMP_COUNT,
		GOLD_COUNT,
		COLOR_COIN_COUNT,
		PET_SKILL_COUNT,
		BOUNS_COUNT,
		TOTAL
	}

	public UILabel lab_score;

	public UILabel lab_distance;

	public UILabel lab_coin;

	public UILabel lab_total;

	private WindowManager wMgr;

	private int total;

	private int currnum;

	/// <summary>
	/// HOTween drives this property by its name, "Currnum", so renaming it breaks the count-up.
	/// </summary>
	public int Currnum
	{
		get
		{
			return currnum;
		}
		set
		{
			currnum = value;
			lab_total.text = currnum.ToString();
		}
	}

	private void Start()
	{
		WindowSettings.GetInstance().setPlanPosition(base.transform, Config.ViewAlign.LEFT);
		SoundManager.Instance.StopMusic();
		SoundManager.Instance.InitMusicSound(SoundManager.Instance.result_music);
		SoundManager.Instance.PlayMusic(SoundManager.Instance.result_music[0], 1f, true);
	}

	public void BackToMenu()
	{
		// Offline, the button always leaves; online, it waits while loading and needs wMgr from
		// initWithData.
		if (Config.Instance.off_line)
		{
			StateManager.GetInstance().ChangeState(Config.State.MAIN_MENU);
		}
		else if (!wMgr.IsLoading())
		{
			StateManager.GetInstance().ChangeState(Config.State.MAIN_MENU);
		}
	}

	public void initWithData(ArrayList parma)
	{
		wMgr = WindowManager.GetInstance();
		float score = (float)parma[1];
		float distance = (float)parma[9];
		// The total is (int)(score + distance): 1000.6 + 1435.5 gives 2436.
		total = (int)(score + distance);
		lab_score.text = ((int)score).ToString();
		// The shown distance uses integer division by 70: 1435.5 becomes 1435, then 20.
		lab_distance.text = ((int)distance / 70).ToString();
		TweenParms to = new TweenParms().Prop("Currnum", total);
		HOTween.To(this, 3f, to);
	}
}
