using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LuaInterface;
using UnityEngine;

// Does Unity's part for the game's start chain: sets the engine stand-in's paths, builds the scenes that the
// chain loads by name (their script components and the widgets or sources their fields point to, wired before
// Awake as a scene's objects are) and runs frames, printing the log.
public static class Program
{
	const int MaxFrames = 600;
	static UITexture splashTexture;

	public static int Main(string[] args)
	{
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "Game.csproj")))
			root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
		Engine.SetPaths(Path.Combine(root, "Assets"), Path.Combine(AppContext.BaseDirectory, "persistent"));
		Engine.RegisterScene("splash", BuildSplash);
		Engine.RegisterScene("update", BuildUpdate);
		Engine.RegisterScene("game", BuildGame);
		Engine.RegisterScene("Loading", BuildLoading);

		Engine.LoadScene("splash");
		string scene = Application.loadedLevelName;
		Console.WriteLine("[Host] scene " + scene);
		for (int frame = 0; frame < MaxFrames; frame++)
		{
			Engine.Step();
			if (splashTexture != null && frame % 6 == 0)
				Console.WriteLine("[Host] splash alpha " + splashTexture.alpha.ToString("0.00"));
			if (Application.loadedLevelName != scene)
			{
				scene = Application.loadedLevelName;
				Console.WriteLine("[Host] scene " + scene + " at " + Time.realtimeSinceStartup.ToString("0.00") + " s");
				if (scene == "game")
					ReportGameStart();
			}
		}
		Console.WriteLine("[Host] stopped after " + MaxFrames + " frames in scene " + scene);
		return 0;
	}

	// What the update scene left behind and the game scene brought up.
	static void ReportGameStart()
	{
		Console.WriteLine("[Host] native plug-in initialized: " + DllApi.isValidInternalHomePath());
		var maps = (Dictionary<string, string>)typeof(FightCache).GetField("mapData", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Console.WriteLine("[Host] stage cache map ids: " + (maps == null ? "none" : string.Join(", ", maps.Keys)));
		if (LuaScriptMgr.Instance == null)
			return;
		LuaFunction wraps = (LuaFunction)LuaScriptMgr.Instance.CallLuaFunction("loadstring",
			"local t = {} for n in pairs(_G) do if type(_G[n]) == 'table' and _G[n].GetClassType or n == 'MiddleApi' then t[#t + 1] = n end end" +
			" if UnityEngine and UnityEngine.CircleCollider2D then t[#t + 1] = 'UnityEngine.CircleCollider2D' end table.sort(t) return table.concat(t, ', ')")[0];
		Console.WriteLine("[Host] Lua host up; wraps registered: " + wraps.Call()[0]);
	}

	// The first scene: the splash picture fading out.
	static void BuildSplash()
	{
		GameObject root = Inactive("SplashImage");
		SplashImage splash = root.AddComponent<SplashImage>();
		splash.curve = AnimationCurve.Linear(0, 0, 1, 1);
		splash.tex = splashTexture = Child(root, "tex").AddComponent<UITexture>();
		root.SetActive(true);
	}

	// The updater: native init, global conf, hot update, the stage cache, then scene game.
	static void BuildUpdate()
	{
		GameObject root = Inactive("UpdateLogo");
		UpdateLogo logo = root.AddComponent<UpdateLogo>();
		logo.progressLabel = Child(root, "progressLabel").AddComponent<UILabel>();
		logo.progressSlider = Child(root, "progressSlider").AddComponent<UISlider>();
		logo.showTextLabel = Child(root, "showTextLabel").AddComponent<UILabel>();
		root.AddComponent<UpdateFile>();
		root.SetActive(true);
	}

	// The game's root: the Lua host (Client), the device bridge (ExScript, awake before DependenceLogic), the login,
	// and the UI root whose ScreenAdapter holds the design size that Lua reads.
	static void BuildGame()
	{
		GameObject panel = Inactive("ui_base_panel");
		ScreenAdapter adapter = panel.AddComponent<ScreenAdapter>();
		adapter.screen_width = 1136;
		adapter.screen_height = 640;
		GameObject client = Inactive("Client");
		client.AddComponent<Client>().audioplayer = client.AddComponent<AudioSource>();
		GameObject sdk = Inactive("ExScript");
		sdk.AddComponent<ExScript>();
		GameObject logic = Inactive("DependenceLogic");
		logic.AddComponent<DependenceLogic>().soundplayer = logic.AddComponent<AudioSource>();
		panel.SetActive(true);
		client.SetActive(true);
		sdk.SetActive(true);
		logic.SetActive(true);
	}

	// The fight's loading screen: VLoading builds its own picture and tip, then adds scene GameFight.
	static void BuildLoading()
	{
		new GameObject("VLoading").AddComponent<VLoading>();
	}

	static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
