/*
 * Tutorial result panel whose menu and play-again actions both do nothing while the window manager
 * is loading.
 */
using UnityEngine;
using System.Collections;

public class ResultTutorials : MonoBehaviour, IState
{
	public XNSprite bg_anima;

	private WindowSettings winSet;

	private WindowManager wMgr;

	private bool lock_press;

	private void Awake()
	{
		wMgr = WindowManager.GetInstance();
		winSet = WindowSettings.GetInstance();
	}

	private void Start()
	{
		winSet.setPlanPosition(base.transform, Config.ViewAlign.LEFT);
	}

	public void BackToMenu()
	{
		if (!wMgr.IsLoading())
		{
			StateManager.GetInstance().ChangeState(Config.State.MAIN_MENU);
		}
	}

	/// <summary>
	/// lock_press is never cleared here, so play-again works only once. The panel is moved 100000
	/// units away on each axis so it is hidden while loading shows.
	/// </summary>
	public void PlayAgain()
	{
		if (!wMgr.IsLoading() && !lock_press)
		{
			lock_press = true;
			wMgr.ShowLoading();
			base.transform.localPosition = Vector3.one * 100000f;
		}
	}

	public void initWithData(ArrayList parma)
	{
		bg_anima.frameSpeed = 50f;
	}
}
