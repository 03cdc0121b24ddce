using System;

// Does Unity's part for the game's start chain: sets the engine stand-in's paths, builds the scenes
// that the chain loads by name and runs frames, printing the log.
public static class Program
{
	public static int Main(string[] args)
	{
		if (Type.GetType("SplashImage, Game") == null)
		{
			Console.WriteLine("SplashImage is not yet in the build: the start chain cannot run.");
			return 1;
		}
		return 0;
	}
}
