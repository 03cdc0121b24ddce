/*
 * Checks the update scene's start-up and the data it reads: the global conf, the map pack and
 * stage JSON. Error-level log messages are collected so tests can assert exact messages and their
 * absence. The first test builds the update scene from its components and waits for it to load
 * game, then destroys the plug-in and restarts the update to check a second pass. The other tests
 * call LoadConf, FightCache and OnceStageData directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using Xunit;

// The update scene's start-up job and the data it reads: the global conf, the map pack and its stages.
public class StartupDataTests : TestWorld
{
	/// <summary>
	/// xUnit creates a new instance for each test, so the list starts empty every time.
	/// </summary>
	List<string> errors = new List<string>();

	public StartupDataTests()
	{
		Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Error) errors.Add(text); });
	}

	void InitializeNative()
	{
		// The plug-in is given the streaming-assets, persistent and data paths that later file
		// reads resolve against.
		DllApi.initialize(Application.streamingAssetsPath, Application.persistentDataPath, Application.dataPath, "1.0");
	}

	// The first pass initializes the plug-in and raises the update count; a hot update's restart
	// (Client.StartEnterUpdate) destroys the plug-in and loads update again, which reads on.
	[Fact]
	public void UpdateSceneLoadsTheStageCacheThenTheGameScene_AndAgainAfterAHotUpdateRestart()
	{
		bool gameBuilt = false;
		Engine.RegisterScene("game", () => gameBuilt = true);
		UpdateLogo logo = null;
		Engine.RegisterScene("update", () => {
			GameObject go = new GameObject("update");
			logo = go.AddComponent<UpdateLogo>();
			logo.progressLabel = go.AddComponent<UILabel>();
			logo.progressSlider = go.AddComponent<UISlider>();
			logo.showTextLabel = go.AddComponent<UILabel>();
			go.AddComponent<UpdateFile>();
		});
		Application.LoadLevel("update");

		Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "game", 30));
		Assert.True(gameBuilt);
		// The conf failure is logged, yet start-up still reaches game with the slider full.
		Assert.Contains("********* fail to load global.conf ************", errors);
		Assert.Equal(1f, logo.progressSlider.value);
		Assert.Contains("\"nodesFloor\"", FightCache.GetMapData("1"));
		Assert.Equal(new[] { "Normal", "Bonus", "Boss" }, ResourcesData.themeNames);
		Assert.Equal(new Vector2(124, 64), ResourcesData.floorSizes[1][2]);

		DllApi.destroy();
		DownloadManager.getInstance().StartUpdate();
		// StartUpdate reloads update within one frame.
		Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "update", 1));
		Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "game", 30));
		// This error would show that reading the pack failed on the second pass.
		Assert.DoesNotContain("fail to get file map/SD.dorapkg, invalid StreamingAssets", errors);
	}

	[Fact]
	public void GlobalConfIsEncryptedSoItIsNotFoundAndTheLoadFails()
	{
		InitializeNative();

		Assert.False(LoadConf.LoadGlobalConf());
		// Exactly two errors are logged, in this order: the encrypted file name that was not
		// found, then the load failure.
		Assert.Equal(new[] { "fail to get file global.conf.ept4", "********* fail to load global.conf ************" }, errors);
	}

	[Fact]
	public void FightCacheReadsEveryStageOfAPasswordPack()
	{
		// Each stage holds hundreds of nodes, so the whole text, not just a prefix, has to come
		// back equal.
		string first = "{\"speed\":300,\"nodesFloor\":[" + Nodes(200) + "]}";
		string second = "{\"speed\":500,\"nodesItem\":[" + Nodes(300) + "]}";
		MemoryStream pack = new MemoryStream();
		// The reads below succeed only if this password matches the one FightCache opens the pack
		// with.
		using (ZipOutputStream zip = new ZipOutputStream(pack) { Password = "ZIP_PASSWORD_PLACEHOLDER" })
		{
			// MapInfo maps each id to a map_file, and the stage is stored as that name plus .md,
			// so id 7 reads one.md.
			Add(zip, "MapInfo.json", "{\"maps\":[{\"id\":\"7\",\"map_file\":\"one\"},{\"id\":\"8\",\"map_file\":\"two\"}]}");
			Add(zip, "one.md", first);
			Add(zip, "two.md", second);
		}
		// the extern home holds updated files, read before the shipped ones
		Directory.CreateDirectory(Path.Combine(PersistentPath, "map"));
		// The pack is written before InitializeNative, so the plug-in finds it in the persistent
		// folder.
		File.WriteAllBytes(Path.Combine(PersistentPath, "map/SD.dorapkg"), pack.ToArray());
		InitializeNative();

		FightCache.LoadCache();

		Assert.Equal(first, FightCache.GetMapData("7"));
		Assert.Equal(second, FightCache.GetMapData("8"));
		Assert.Empty(errors);
	}

	[Fact]
	public void StageDataReadsEachKindOfNode()
	{
		new GameObject("fight").AddComponent<MGameMain>();
		OnceStageData stage = new OnceStageData(
			"{\"speed\":400,\"theme\":2,\"background\":3,\"endpoint\":5000," +
			"\"nodesFloor\":[{\"i\":1,\"x\":0,\"y\":-10,\"t\":0,\"p\":[]},{\"i\":4,\"x\":124.5,\"y\":0,\"t\":2,\"p\":[100,1.5]}]," +
			"\"nodesObstacle\":[{\"i\":9,\"x\":300,\"y\":40,\"s\":250,\"t\":0,\"cs\":\"open\",\"c\":3},{\"i\":9,\"x\":500,\"y\":40,\"t\":1,\"p\":[7]}]," +
			"\"nodesItem\":[{\"i\":20,\"x\":10,\"y\":80,\"g\":2,\"t\":0}]," +
			"\"nodesCarnival\":[{\"x\":900,\"y\":60}]}");

		Assert.Equal(new[] { 400, 2, 3, 5000 }, new[] { stage.stageSpeed, stage.themeID, stage.backgroudOrder, stage.endpointPosition });
		Assert.Equal(new[] { 1, 4 }, stage.floorIDs);
		Assert.Equal(new Vector2(124.5f, 0), stage.floorPositions[1]);
		Assert.Equal(new[] { 0, 2 }, stage.floorMovementTypes);
		Assert.Equal(new[] { new float[0], new[] { 100f, 1.5f } }, stage.floorMovementParams);
		// A node without c gets theme -1, without cs an empty state, and without s a distance of
		// 0.
		Assert.Equal(new[] { 3, -1 }, stage.obstacleCustomTheme);
		Assert.Equal(new[] { "open", "" }, stage.obstacleCustonState);
		Assert.Equal(new[] { 250, 0 }, stage.obstacleSpringDistance);
		Assert.Equal(new[] { 7f }, stage.obstacleMovementParams[1]);
		Assert.Equal(new[] { 2 }, stage.itemGroups);
		// An item without p gets an empty parameter array.
		Assert.Empty(stage.itemMovementParams[0]);
		Assert.Equal(new[] { new Vector2(900, 60) }, stage.carnivalPositions);
	}

	static string Nodes(int count)
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < count; i++)
			sb.Append(i > 0 ? "," : "").Append("{\"i\":1,\"x\":").Append(i * 124).Append(",\"y\":0}");
		return sb.ToString();
	}

	static void Add(ZipOutputStream zip, string name, string text)
	{
		byte[] data = Encoding.UTF8.GetBytes(text);
		// Each PutNextEntry closes the previous entry before the new text is written.
		zip.PutNextEntry(new ZipEntry(name));
		zip.Write(data, 0, data.Length);
	}
}
