using UnityEngine;

public class UpdateLogo : MonoBehaviour {
	
	public UILabel progressLabel;
	public UISlider progressSlider;
	public UILabel showTextLabel;
	private float progress;
	private static UpdateLogo _instance;

	private Vector2 size = new Vector2(600,20);
	private Vector2 pos = new Vector2(268,600);
	private string showLabel = "正在初始化数据...";
	
	public static UpdateLogo GetInstance()
    {
        return _instance;
    }
	
	void Awake ()
	{
		_instance = this;
		Progress = 0;
		ShowText = string.Empty;
		setProcessVisible(false);
	}

    void OnDestroy()
    {
        _instance = null;
    }

	public float Progress
	{
		get
		{
			return progress;
		}
		set
		{
#if UNITY_EDITOR
				return;
#endif
			progress = Mathf.Clamp01(value);
			progressSlider.value = progress;
			progressLabel.text = progress.ToString("P");
		}
	}
	
	public void setProcessVisible(bool visible)
	{
#if UNITY_EDITOR
				visible = false;
#endif
		progressSlider.active = visible;
		progressLabel.active = visible;
		showTextLabel.active = visible;		
	}
	
	public string ShowText
	{
		get
		{
			return showLabel;
		}
		set
		{
#if UNITY_EDITOR
				return;
#endif
			showLabel = value;
			showTextLabel.text = showLabel;
		}
	}
	
	public void GameStart()
	{
		FightCache.LoadCache();
		Application.LoadLevel("game");
	}
}
