/*
 * Debug harness for a game scene. Start hooks a HotUpdate's events to a small modal window drawn
 * from OnGUI. When the update-over event reaches LoadSinData for the second time (counted by a
 * static flag that outlives scene reloads), the mission count is read and local fly speeds are
 * seeded from MGameMain, which sets initOver. From then on Update copies those speeds into
 * MGameMain every frame and maps keys to gameplay shortcuts. OnGUI draws sliders, a test-tool
 * window and buttons that edit the same fields.
 */
using System;
using UnityEngine;

public class MainTest : MonoBehaviour, IMGameLoader
{
	public bool neetAdjustData;

	public static bool IsTest;

	public static int FirstStage;

	[NonSerialized]
	public string creater;

	public Transform parent;

	public GameObject[] startDeteleObjects;

	public int petLevel = 7;

	public int hp = 300;

	public int role;

	public int roleLevel;

	public int pet;

	public int missionIndex;

	public bool showJumpTools;

	public bool showJumpInfo;

	public bool costomBossID;

	public bool showMapSpeed;

	public bool bonusEnabled = true;

	public bool effectOn = true;

	public static string debugLog = string.Empty;

	private event Abc<int> testEvent;

	private string[] gameModeNames = new string[3] { "\u65e0\u5c3d", "\u6559\u7a0b", "\u95ef\u5173" };

	public int firstStage;

	public bool startDash;

	public ItemFallGroup ifg;

	private int jumpDistance;

	private int jumpHeight;

	private int flyUpSpeed;

	private int flyDownSpeed;

	private bool initOver;

	private int nextBossID;

	private Rect testToolWinRect;

	private bool openedTTWindow;

	private int missionCount;

	/// <summary>
	/// Static, so it keeps its value across Application.LoadLevel reloads triggered by the Reset
	/// button.
	/// </summary>
	private static bool loadedSinData;

	private bool showWindow;

	/// <summary>
	/// Doubles as the GUI.Window id, which is what _WindowsFunction switches on: 0 draws the
	/// confirm dialog, 1 the download progress.
	/// </summary>
	private int windownType;

	private string showTips;

	private Action<bool> showWindowCallBack;

	private float downloadProgress;

	private void Awake()
	{
	}

	private void Start()
	{
		HotUpdate hotUpdate = new HotUpdate(this, "ftp://127.0.0.1");
		hotUpdate.Event_OnAskCheckUpdateOn3G += OnAskCheckUpdateOn3G;
		hotUpdate.Event_OnAskCheckUpdateOnSdcardFileError += OnAskCheckUpdateOnSdcardFileError;
		hotUpdate.Event_OnDownloadBegin += OnDownlaodBegin;
		hotUpdate.Event_OnDownloadProgressChange += OnDownloadProgressChange;
		// Hot update completion is the only route shown into LoadSinData and, from there, into
		// DataInitOver.
		hotUpdate.Event_OnHotUpdateOver += LoadSinData;
		hotUpdate.CheckAndUpdate();
	}

	private void LoadSinData()
	{
		// The first call only sets the flag. Any later call, including one after a scene reload,
		// runs DataInitOver.
		if (!loadedSinData)
		{
			loadedSinData = true;
		}
		else
		{
			DataInitOver();
		}
	}

	private void DataInitOver()
	{
		GetterMissionCount();
		MGameMain instance = MGameMain.GetInstance();
		// Seeding from MGameMain before initOver is set stops Update from overwriting the game's
		// speeds with zero. The int cast drops any fraction, so a speed of 350.7 becomes 350 and
		// is written back on the next frame.
		flyUpSpeed = (int)instance.roleUpSpeed;
		flyDownSpeed = (int)instance.roleDownSpeed;
		initOver = true;
	}

	private void OnGameMainInit()
	{
	}

	private void OnGameStart()
	{
	}

	private void Update()
	{
		// Nothing below may touch MGameMain until DataInitOver has run.
		if (!initOver)
		{
			return;
		}
		MGameMain instance = MGameMain.GetInstance();
		// Values edited through the OnGUI sliders reach the game here, one frame after the edit.
		if (flyUpSpeed != instance.roleUpSpeed)
		{
			instance.roleUpSpeed = flyUpSpeed;
		}
		if (flyDownSpeed != instance.roleDownSpeed)
		{
			instance.roleDownSpeed = flyDownSpeed;
		}
		if (Input.GetKeyDown(KeyCode.F))
		{
			// Spawns a copy of the ifg prefab under the element container at the player's current
			// local position and starts its fall.
			ItemFallGroup itemFallGroup = UnityEngine.Object.Instantiate(ifg) as ItemFallGroup;
			itemFallGroup.transform.parent = instance.elementContainer;
			itemFallGroup.transform.localPosition = instance.Player.GetPosition();
			itemFallGroup.StartFall();
		}
		if (Input.GetKeyDown(KeyCode.F8))
		{
			// The slider value from OnGUI is used only when the custom boss toggle is on;
			// otherwise MGameMain keeps its own choice.
			if (costomBossID)
			{
				instance.nextBossID = nextBossID;
			}
			// The boss mode state is entered only from StateLoad's completion callback, after
			// loading finishes.
			instance.gameFlow.StateLoad(delegate
			{
				instance.gameFlow.EnterState(GameFlowState.bossMode);
			});
		}
		if (Input.GetKeyDown(KeyCode.F6))
		{
			instance.doraCurrentWeapon.OpenFire(!instance.doraCurrentWeapon.IsFiring());
		}
		if (Input.GetKeyDown(KeyCode.G))
		{
			instance.gameFlow.EnterBonusTime();
		}
		if (Input.GetKeyDown(KeyCode.F4))
		{
			// Closing the window with F4 saves the test values. Opening it saves nothing.
			if (openedTTWindow)
			{
				SaveTestToolVaule();
				openedTTWindow = false;
			}
			else
			{
				openedTTWindow = true;
			}
		}
	}

	public void MGameLoeading(float progress)
	{
	}

	public void MGameLoadOver()
	{
	}

	public void OnGUI()
	{
		HotUpdate_OnGUI();
		if (openedTTWindow)
		{
			// testToolWinRect is written back each frame, which keeps the window where the user
			// drags it.
			testToolWinRect = GUI.Window(0, testToolWinRect, WinFunc_TestTool, "\u6d4b\u8bd5\u5de5\u5177");
		}
		if (showJumpTools && initOver)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label("\u8df3\u8dc3\u8ddd\u79bb:");
			GUILayout.BeginVertical();
			GUILayout.Space(7f);
			// The slider and the text field both write jumpDistance, so the field's parsed value
			// wins each frame. Typing 1500 is clamped to 1000, and the slider then moves to match.
			jumpDistance = (int)GUILayout.HorizontalSlider(jumpDistance, 0f, 1000f, GUILayout.Width(100f));
			GUILayout.EndVertical();
			jumpDistance = Mathf.Clamp(int.Parse(GUILayout.TextField(jumpDistance.ToString(), GUILayout.Width(50f))), 0, 1000);
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.Label("\u8df3\u8dc3\u9ad8\u5ea6:");
			GUILayout.BeginVertical();
			GUILayout.Space(7f);
			jumpHeight = (int)GUILayout.HorizontalSlider(jumpHeight, 0f, 500f, GUILayout.Width(100f));
			GUILayout.EndVertical();
			jumpHeight = Mathf.Clamp(int.Parse(GUILayout.TextField(jumpHeight.ToString(), GUILayout.Width(50f))), 0, 500);
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.Label("\u98de\u884c\u4e0a\u5347:");
			GUILayout.BeginVertical();
			GUILayout.Space(7f);
			flyUpSpeed = (int)GUILayout.HorizontalSlider(flyUpSpeed, 0f, 1000f, GUILayout.Width(100f));
			GUILayout.EndVertical();
			flyUpSpeed = Mathf.Clamp(int.Parse(GUILayout.TextField(flyUpSpeed.ToString(), GUILayout.Width(50f))), 0, 1000);
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.Label("\u98de\u884c\u4e0b\u964d:");
			GUILayout.BeginVertical();
			GUILayout.Space(7f);
			flyDownSpeed = (int)GUILayout.HorizontalSlider(flyDownSpeed, 0f, 1000f, GUILayout.Width(100f));
			GUILayout.EndVertical();
			flyDownSpeed = Mathf.Clamp(int.Parse(GUILayout.TextField(flyDownSpeed.ToString(), GUILayout.Width(50f))), 0, 1000);
			GUILayout.EndHorizontal();
		}
		if (neetAdjustData)
		{
			MGameMain mGameMain = MGameMain.GetInstance();
			GUILayout.Space(20f);
			GUILayout.BeginHorizontal();
			GUILayout.Label("\u52a0\u901f\u5ea6:");
			GUILayout.BeginVertical();
			GUILayout.Space(7f);
			// This panel edits the shared MovementSetting.Single directly instead of local copies,
			// so a change takes effect at once. It does not wait for initOver.
			MovementSetting.Single.roleFlyAcceleration = (int)GUILayout.HorizontalSlider(MovementSetting.Single.roleFlyAcceleration, 0f, 2000f, GUILayout.Width(200f));
			GUILayout.EndVertical();
			MovementSetting.Single.roleFlyAcceleration = Mathf.Clamp(int.Parse(GUILayout.TextField(MovementSetting.Single.roleFlyAcceleration.ToString(), GUILayout.Width(50f), GUILayout.Height(50f))), 0, 2000);
			GUILayout.EndHorizontal();
			GUILayout.Space(20f);
			GUILayout.BeginHorizontal();
			GUILayout.Label("\u6700\u9ad8\u901f\u5ea6:");
			GUILayout.BeginVertical();
			GUILayout.Space(7f);
			MovementSetting.Single.roleFlySpeedMax = (int)GUILayout.HorizontalSlider(MovementSetting.Single.roleFlySpeedMax, 0f, 2000f, GUILayout.Width(200f));
			GUILayout.EndVertical();
			MovementSetting.Single.roleFlySpeedMax = Mathf.Clamp(int.Parse(GUILayout.TextField(MovementSetting.Single.roleFlySpeedMax.ToString(), GUILayout.Width(50f), GUILayout.Height(50f))), 0, 2000);
			GUILayout.EndHorizontal();
			if (GUI.Button(new Rect(Screen.width - 480, 0f, 80f, 80f), "\u8fd8\u539f"))
			{
				// Sets the two values back to 600 and 320.
				MovementSetting.Single.roleFlyAcceleration = 600f;
				MovementSetting.Single.roleFlySpeedMax = 320f;
			}
			if (GUI.Button(new Rect(Screen.width - 380, 0f, 80f, 80f), "\u5b58\u50a8"))
			{
				// The two PlayerPrefs keys used here are RoleFlyAcceleration and RoleFlySpeedMax.
				PlayerPrefs.SetFloat("RoleFlyAcceleration", MovementSetting.Single.roleFlyAcceleration);
				PlayerPrefs.SetFloat("RoleFlySpeedMax", MovementSetting.Single.roleFlySpeedMax);
				PlayerPrefs.Save();
			}
			if (GUI.Button(new Rect(Screen.width - 180, 0f, 80f, 80f), "Bonus"))
			{
				MGameMain.GetInstance().gameFlow.EnterBonusTime();
			}
		}
		// Buttons sit at Screen.width minus 480, 380, 180 and 80, each 80 wide, so they never
		// overlap. Reset is drawn on every platform except the Windows editor.
		if (Application.platform != RuntimePlatform.WindowsEditor && GUI.Button(new Rect(Screen.width - 80, 0f, 80f, 80f), "Reset"))
		{
			SaveTestToolVaule();
			Time.timeScale = 1f;
			// Reloads the current scene. Time.timeScale is restored first because it is not reset
			// by the reload.
			Application.LoadLevel(Application.loadedLevel);
		}
		if (costomBossID && initOver)
		{
			// The slider spans 0 to bossPaths.Length - 1, and the int cast truncates, so with 4
			// paths a position of 2.9 selects boss 2.
			nextBossID = (int)GUI.HorizontalSlider(new Rect(0f, 5f, 100f, 30f), nextBossID, 0f, MGameMain.GetInstance().bossPaths.Length - 1);
			GUI.color = Color.green;
			GUI.Label(new Rect(105f, 0f, 100f, 30f), nextBossID.ToString());
			GUI.color = Color.white;
		}
		if (showMapSpeed && initOver)
		{
			// Centres a 100-wide label: on a 1280-wide screen x is (1280 - 100) * 0.5 = 590.
			GUI.Label(new Rect((float)(Screen.width - 100) * 0.5f, 0f, 100f, 50f), "\u5f53\u524d\u901f\u5ea6:" + MGameMain.GetInstance().GetNowBaseSpeed().ToString());
		}
	}

	private void WinFunc_TestTool(int id)
	{
		GUILayout.BeginHorizontal();
		GUILayout.Label("\u89d2\u8272:");
		int newRole;
		// A value is accepted only if it parses, differs from the current one and lies in range,
		// so role accepts 0 to 3. Rejected text is replaced by the old value on the next repaint.
		if (int.TryParse(GUILayout.TextField(role.ToString()), out newRole) && role != newRole && newRole >= 0 && newRole < 4)
		{
			role = newRole;
			SetTestToolVaule(role, "TestRole");
		}
		GUILayout.Label("LV");
		int newRoleLevel;
		if (int.TryParse(GUILayout.TextField(roleLevel.ToString()), out newRoleLevel) && roleLevel != newRoleLevel && newRoleLevel >= 0 && newRoleLevel < 5)
		{
			roleLevel = newRoleLevel;
			SetTestToolVaule(roleLevel, "TestRoleLevel");
		}
		GUILayout.Label("\u4e3b\u89d2\u8840\u91cf");
		int newHp;
		// hp accepts only 1 to 5. The petLevel and roleLevel fields accept 0 to 4, and pet accepts
		// 0 to 12.
		if (int.TryParse(GUILayout.TextField(hp.ToString()), out newHp) && hp != newHp && newHp > 0 && newHp <= 5)
		{
			hp = newHp;
			SetTestToolVaule(hp, "TestRoleHp");
		}
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label("\u5ba0\u7269:");
		int newPet;
		if (int.TryParse(GUILayout.TextField(pet.ToString()), out newPet) && pet != newPet && newPet >= 0 && newPet < 13)
		{
			pet = newPet;
			SetTestToolVaule(pet, "TestPet");
		}
		GUILayout.Label("LV");
		int newPetLevel;
		if (int.TryParse(GUILayout.TextField(petLevel.ToString(), GUILayout.Width(148f)), out newPetLevel) && petLevel != newPetLevel && newPetLevel >= 0 && newPetLevel < 5)
		{
			petLevel = newPetLevel;
			SetTestToolVaule(petLevel, "TestPetLevel");
		}
		GUILayout.EndHorizontal();
		bool showBossTools = GUILayout.Toggle(costomBossID, "\u663e\u793aBOSS\u5de5\u5177");
		if (costomBossID != showBossTools)
		{
			costomBossID = showBossTools;
			// Toggles are passed to SetTestToolVaule as 1 or 0.
			int value = (showBossTools ? 1 : 0);
			SetTestToolVaule(value, "TestCostomBossID");
		}
		bool showSpeed = GUILayout.Toggle(showMapSpeed, "\u663e\u793a\u5f53\u524d\u901f\u5ea6");
		if (showMapSpeed != showSpeed)
		{
			showMapSpeed = showSpeed;
			int value = (showSpeed ? 1 : 0);
			SetTestToolVaule(value, "TestShowMapSpeed");
		}
	}

	private void SetTestToolVaule(int value, string key)
	{
	}

	private void SaveTestToolVaule()
	{
	}

	private void GetterMissionCount()
	{
		string mapConfigPath = "map/mission_config.json";
		// Comments are stripped before parsing, and missionCount becomes the number of entries
		// under the missions key.
		string mapJson = VTools.RemoveComment(MiddleApi.getFileDataFromConfig(mapConfigPath));
		missionCount = LitJson.JSON.Parse(mapJson)["missions"].Count;
	}

	public static void Log(string str)
	{
		// Appends one line per call and never trims, so debugLog keeps growing for the life of the
		// process.
		debugLog = debugLog + str + "\n";
	}

	private void HotUpdate_OnGUI()
	{
		if (showWindow)
		{
			// A 200 by 150 window centred on screen, e.g. at (540, 285) on a 1280 by 720 screen.
			GUI.Window(windownType, new Rect((float)(Screen.width - 200) * 0.5f, (float)(Screen.height - 150) * 0.5f, 200f, 150f), _WindowsFunction, "Warning");
		}
	}

	private void _WindowsFunction(int winID)
	{
		switch (winID)
		{
		case 0:
			GUILayout.Label(showTips, GUILayout.Height(100f));
			GUILayout.BeginHorizontal();
			// With no callback set, clicking either button does nothing and the window stays open.
			if (GUILayout.Button("\u786e\u5b9a") && showWindowCallBack != null)
			{
				showWindowCallBack(true);
				CloseWindow();
			}
			if (GUILayout.Button("\u53d6\u6d88") && showWindowCallBack != null)
			{
				showWindowCallBack(false);
				CloseWindow();
			}
			GUILayout.EndHorizontal();
			break;
		case 1:
			// The percent format multiplies by 100 and keeps up to two decimals, so a progress of
			// 0.4567 shows as 45.67%.
			GUILayout.Label(string.Format("{0}{1:0.##%}", "\u6b63\u5728\u4e0b\u8f7d\u6587\u4ef6", downloadProgress));
			// Used for display only: the slider's return value is discarded, so dragging it cannot
			// change downloadProgress.
			GUILayout.HorizontalSlider(downloadProgress, 0f, 1f);
			break;
		}
	}

	private void CloseWindow()
	{
		// Clearing the callback here means a stale one cannot fire if the window is reopened with
		// a different type.
		showTips = null;
		showWindowCallBack = null;
		showWindow = false;
	}

	private void OnAskCheckUpdateOn3G(string tip, Action<bool> callback)
	{
		// The tip and callback come from HotUpdate. The callback receives true for the first
		// button and false for the second.
		showTips = tip;
		showWindowCallBack = callback;
		showWindow = true;
		windownType = 0;
	}

	private void OnAskCheckUpdateOnSdcardFileError(string tip, Action<bool> callback)
	{
		showTips = tip;
		showWindowCallBack = callback;
		showWindow = true;
		windownType = 0;
	}

	private void OnDownlaodBegin()
	{
		// Switches the window to progress mode, which has no buttons. No handler shown sets
		// showWindow back to false for this mode.
		showWindow = true;
		windownType = 1;
	}

	private void OnDownloadProgressChange(float f)
	{
		downloadProgress = f;
	}

	private delegate void Abc<T>(T value);
}
