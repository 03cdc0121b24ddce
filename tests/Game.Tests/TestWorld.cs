using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Base of every test: a reset engine that reads the repo's Assets/ and writes to a fresh temporary folder.
public abstract class TestWorld : IDisposable
{
	public string AssetsPath { get; private set; }
	public string PersistentPath { get; private set; }

	protected TestWorld()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.csproj")))
			dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
		AssetsPath = Path.Combine(dir, "Assets");
		PersistentPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Engine.Reset();
		Engine.SetPaths(AssetsPath, PersistentPath);
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(PersistentPath, true);
	}
}
