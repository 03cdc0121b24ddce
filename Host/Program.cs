using System;
using System.IO;
using UnityEngine;

// Does Unity's part for the game's start chain: sets the engine stand-in's paths, builds the scenes that the
// chain loads by name (their script components and the widgets or sources their fields point to) and runs
// frames, printing the log.
public static class Program
{
	const int MaxFrames = 600;

	public static int Main(string[] args)
	{
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "Game.csproj")))
			root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
		Engine.SetPaths(Path.Combine(root, "Assets"), Path.Combine(AppContext.BaseDirectory, "persistent"));
		Engine.RegisterScene("splash", BuildSplash);
		Engine.RegisterScene("update", () => Console.WriteLine("[Host] UpdateFile and UpdateLogo are not yet in the build: scene update is empty"));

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
			}
		}
		Console.WriteLine("[Host] stopped after " + MaxFrames + " frames in scene " + scene);
		return 0;
	}

	static UITexture splashTexture;

	// The first scene: the splash picture fading out.
	static void BuildSplash()
	{
		SplashImage splash = new GameObject("SplashImage").AddComponent<SplashImage>();
		splash.curve = AnimationCurve.Linear(0, 0, 1, 1);
		splash.tex = splashTexture = new GameObject("tex").AddComponent<UITexture>();
	}
}
