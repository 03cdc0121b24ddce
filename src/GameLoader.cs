/// <summary>
/// Loads a game stage and then starts it. BeginLoad stores the stage creator, mode and stage
/// number, then has the creator load with this object as its listener. The creator reports progress
/// through MGameLoeading and completion through MGameLoadOver. On completion the current window
/// closes, OnTrigger switches to game music and starts the stage, and then the loading screen
/// closes.
/// </summary>
public class GameLoader : IMGameLoader, IFrameEvent
{
	private UnityEngine.GameObject anima;
	private MGameStageCreater creater;
	private UnityEngine.MonoBehaviour behaviour;
	private WindowManager winMgr;
	private MGameType mode;
	private int stage;
	public GameLoader()
	{
		this.winMgr = WindowManager.GetInstance();
	}
	public void MGameLoeading(float progress)
	{
		// Progress arrives as a 0–1 fraction and is cast down to a whole percent, so 0.456 shows
		// 45.
		this.winMgr.SetLoadingProgress((int)(progress * 100f));
	}
	public void MGameLoadOver()
	{
		this.onLoaded();
	}
	public void BeginLoad(MGameStageCreater creater, MGameType mode, int stage = 0)
	{
		this.creater = creater;
		this.mode = mode;
		this.stage = stage;
		this.LastLoad();
	}
	private void LastLoad()
	{
		// For any other mode no load is started, so no completion arrives.
		switch (this.mode)
		{
		case MGameType.Normal:
		case MGameType.Tutorials:
			ActionTrace.instance.upLoadData(string.Format("开始{0}", this.mode.ToString()), string.Empty);
			this.creater.MGameLoad(this, this.mode);
			break;
		case MGameType.MissionMode:
			ActionTrace.instance.upLoadData(string.Format("开始{0}", this.mode.ToString(), this.stage), string.Empty);
			this.creater.MGameLoadOnMissionMode(this, this.stage);
			break;
		}
	}
	public void onLoaded()
	{
		this.winMgr.CloseWindow(true, null, null, 0f);
		this.OnTrigger(null);
		this.winMgr.CloseLoading();
	}
	public void OnTrigger(object o)
	{
		if (this.anima != null)
		{
			UnityEngine.Object.Destroy(this.anima);
		}
		SoundManager.Instance.StopMusic();
		SoundManager.Instance.InitMusicSound(SoundManager.Instance.game_music);
		SoundManager.Instance.PlayMusic(SoundManager.Instance.game_music[1], 1f, true);
		if (Config.Instance.off_line)
		{
			// Off-line, the creator comes from the current state's content, which Main.GameStart
			// switches to GAME_CORE before loading.
			MGameStageCreater component = StateManager.GetInstance().GetCurrentStateContent().GetComponent<MGameStageCreater>();
			component.MGameStart();
		}
		else
		{
			this.winMgr.CloseLoading();
			SourcesManager instance = SourcesManager.Instance;
			// On-line, the creator is taken from the cache and its entry is removed after
			// starting. One energy unit is spent, and only then is the state switched to GAME_CORE
			// with the creator's object.
			MGameStageCreater component = (MGameStageCreater)instance.GetCache("MGameStageCreater");
			component.MGameStart();
			instance.RemoveCache("MGameStageCreater");
			instance.UseEnergy(1f);
			StateManager instance2 = StateManager.GetInstance();
			instance2.ChangeState(Config.State.GAME_CORE, component.gameObject);
			WindowSettings.GetInstance().setPlanPosition(component.transform, Config.ViewAlign.BOTTOM_LEFT);
			if (Config.Instance.run_on_oge_tv)
			{
				GameEventCanter.GetInstance().TriggerEvent_Mgame_GUI_ControlButtonVisble(false);
			}
		}
	}
}
