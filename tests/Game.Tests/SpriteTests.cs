using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The sprite job: a .sin from the streaming assets played by an XSprite over the engine's frames.
public class SpriteTests : TestWorld
{
	// a 64x32 blank PNG: the art is a placeholder, the frame data is real
	static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAEAAAAAgCAYAAACinX6EAAAAHklEQVR42u3BAQ0AAADCoPdPbQ8HFAAAAAAAAADwbiAgAAGwRW23AAAAAElFTkSuQmCC");

	// .sin as README.md lays it out: texture 64x32; tiles 0 (16x16 at 0,0) and 1 (32x32 at 16,0);
	// frames 0 (tile 0), 1 (tile 1), 2 (tiles 1 and 0); action 0 = [0], action 1 = [2, 0, 1] then 0
	static byte[] Sin()
	{
		List<byte> b = new List<byte>();
		Action<int[]> s = vs => { foreach (int v in vs) { b.Add((byte)(v >> 8)); b.Add((byte)v); } };
		s(new[] { 64, 32 }); b.Add(0);
		s(new[] { 2, 0, 0, 16, 0, 0, 16, 16, 16, 16, 0, 48, 0, 16, 32, 48, 32 });
		s(new[] { 3 });
		s(new[] { 1, 0, -8, 16 }); b.Add(1); s(new[] { -8, 16, 8, 0 }); b.Add(0);
		s(new[] { 1, 1, -16, 32 }); b.Add(0); b.Add(0);
		s(new[] { 2, 1, -16, 32, 0, -8, 0 }); b.Add(0); b.Add(0);
		s(new[] { 2, 1, 0, -1, 3, 2, 0, 1, 0 });
		return b.ToArray();
	}

	// res/test/hero (.sin and .png) in the game's files, and the native plug-in pointed at them
	void ShipHero()
	{
		string dir = Path.Combine(PersistentPath, "res", "test");
		Directory.CreateDirectory(dir);
		File.WriteAllBytes(Path.Combine(dir, "hero.sin"), Sin());
		File.WriteAllBytes(Path.Combine(dir, "hero.png"), BlankPng);
		DllApi.initialize(Application.streamingAssetsPath, Application.persistentDataPath, Application.dataPath, "1.0");
	}

	[Fact]
	public void XSpriteFromStreamingAssetsPlaysAnActionThenCallsBack()
	{
		ShipHero();

		XSprite sp = new GameObject("hero").AddXSpriteComponent("res/test/hero");
		int over = 0;
		sp.CallBack_PlayOver += () => over++;
		sp.frameSpeed = 30;	// one sprite frame per engine frame of 1/30 s
		sp.LoopTimes = 1;
		sp.Action = 1;
		Assert.Equal(2, sp.Frame);
		Assert.Equal(8, sp.Mesh.vertices.Length);

		Engine.Step();
		Assert.Equal(0, sp.Frame);
		Assert.Equal(new[] { new Vector3(-8, 16), new Vector3(8, 16), new Vector3(8, 0), new Vector3(-8, 0) }, sp.Mesh.vertices);
		Assert.Equal(new[] { new Vector2(0, 1), new Vector2(0.25f, 1), new Vector2(0.25f, 0.5f), new Vector2(0, 0.5f) }, sp.Mesh.uv);
		Assert.Equal(new[] { new Rect(-8, 0, 16, 16) }, sp.GetHitRect());

		Engine.Step();
		Assert.Equal(1, sp.Frame);
		Assert.Equal(new Vector2(0.75f, 0), sp.Mesh.uv[2]);
		Assert.Equal(0, over);

		Engine.Step();
		Assert.Equal(1, over);
		Assert.False(sp.IsPlaying);
		Assert.Equal(1, sp.Frame);
	}

	[Fact]
	public void CutSpriteDataFailsToLoadThenReportsNoSprite()
	{
		byte[] cut = Sin();
		Array.Resize(ref cut, cut.Length - 3);
		XSpriteData.DataFormat f = XSpriteData.DataFormat.UNITY_ENGINE;

		InvalidDataException e = Assert.Throws<InvalidDataException>(() => XSpriteSource.Instance.LoadSprite(cut, "cut", null, f, "", 1));
		Assert.Contains("cut short", e.Message);
		Assert.Equal(-1, XSpriteSource.Instance.LoadSprite(cut, "cut", null, f, "", 1));
	}

	[Fact]
	public void ASheetLoadsAgainAfterRelease_AndCustomFramesFollowTheirTilesAndPaths()
	{
		ShipHero();
		XLoader.instance.dataloader = new LoadScript();	// as Client sets it up
		XSpriteSource source = XSpriteSource.Instance;
		List<int> loaded = new List<int>();
		source.LoadSpriteFromExternal(null, "res/test/hero", XSpriteData.DataFormat.TIANI, loaded.Add, "Sprites/Default", 1);
		source.Release();
		// the texture is still cached: only the sheet's data and material load again
		source.LoadSpriteFromExternal(null, "res/test/hero", XSpriteData.DataFormat.TIANI, loaded.Add, "Sprites/Default", 1);
		Assert.Equal(new[] { 0, 0 }, loaded);

		// tile 0 (16x16 at the texture's top-left) drawn with its first corner at (10, 20)
		XCustomSpriteFrame tile = source.CustomFrameData("tile", "res/test/hero", new List<int> { 0 },
			new List<Vector3> { new Vector3(10, 20) }, new List<Color>(), XSpriteData.DataFormat.TIANI, "");
		Assert.Equal(new[] { new Vector3(10, 20), new Vector3(26, 20), new Vector3(10, 4), new Vector3(26, 4) }, tile.vertices);
		Assert.Equal(new[] { 1, 2, 3, 2, 1, 0 }, tile.ids);

		// a strip 10 wide straight up: the first point has no width, the next is 5 to either side
		source.LoadSpriteFromExternal(null, "res/test/hero", XSpriteData.DataFormat.Rectangles, loaded.Add, "Sprites/Default", 1);
		XCustomSpriteFrame strip = source.CustomFrameData("strip", "res/test/hero", new List<int> { 0 },
			new List<Vector3> { Vector3.zero, new Vector3(0, 100) }, new List<Color>(), XSpriteData.DataFormat.Rectangles, "", 1, new[] { 0, 10, 10 });
		Assert.Equal(new[] { Vector3.zero, new Vector3(-5, 100), new Vector3(5, 100), Vector3.zero }, strip.vertices);
	}
}
