using System.IO;
using UnityEngine;
using Xunit;

// Jobs of src that run on the engine stand-in alone: scene loading, coroutines, invokes, the frame loop,
// Resources, the log and the persistent folder.
public class EngineJobsTests : TestWorld
{
	[Fact]
	public void WaitLoad_CallsBackOnceTheNewSceneIsUpAndTheOldOneIsGone()
	{
		GameObject built = null;
		// The scene builder keeps the object it creates so the test can check that it exists once
		// the load finishes.
		Engine.RegisterScene("game", () => built = new GameObject("Client"));
		GameObject old = new GameObject("old");
		string sceneAtCallback = null;
		VLoadForWait.WaitLoad("game", () => sceneAtCallback = Application.loadedLevelName);
		// Two frames carry the load and the callback. The callback must see the new scene name,
		// the old object must be destroyed, and no VLoadForWait may remain.
		Engine.Step(2);
		Assert.Equal("game", sceneAtCallback);
		Assert.True(old == null);
		Assert.True(built != null);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<VLoadForWait>());
	}

	[Fact]
	public void TweenAlphaN2D_FadesToItsTargetAlphaThenSwitchesItselfOff()
	{
		GameObject go = new GameObject("flash");
		// The fields are set while the object is inactive, so they are in place before activation.
		go.SetActive(false);
		TweenAlphaN2D tween = go.AddComponent<TweenAlphaN2D>();
		tween.duration = 0.5f;
		tween.form = 0.2f;
		tween.to = 0.8f;
		tween.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
		go.SetActive(true);
		// The wait is capped at 60 steps. By then the alpha must read 0.8, the tween must be
		// disabled, and no TweenUpdate invoke may be pending.
		Assert.True(Engine.StepUntil(() => !tween.enabled, 60));
		Assert.Equal(0.8f, go.GetComponent<SpriteRenderer>().color.a, 3);
		Assert.False(tween.IsInvoking("TweenUpdate"));
	}

	[Fact]
	public void HaloColor_FadesOverItsDurationAndHoldsOnceDisabled()
	{
		GameObject go = new GameObject("halo");
		go.SetActive(false);
		SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
		Effect_HaloColor halo = go.AddComponent<Effect_HaloColor>();
		halo.target = sprite;
		halo.duration = 0.5f;
		go.SetActive(true);
		Engine.Step(6);
		// Six steps into a 0.5 second fade, the alpha is expected to be 0.6. Five more steps while
		// disabled must leave it unchanged.
		Assert.Equal(0.6f, sprite.color.a, 3);
		halo.enabled = false;
		Engine.Step(5);
		Assert.Equal(0.6f, sprite.color.a, 3);
	}

	[Fact]
	public void DelayFunction_WaitsGameTimeAndHoldsWhilePaused()
	{
		DelayHost host = new GameObject("host").AddComponent<DelayHost>();
		int calls = 0;
		host.StartCoroutine(DelayFunction.Invoke(0.3f, () => calls++));
		// The 30 paused steps must not count toward the 0.3 second delay. After resuming, eight
		// steps fall short of it and ten reach it.
		Time.timeScale = 0;
		Engine.Step(30);
		Time.timeScale = 1;
		Engine.Step(8);
		Assert.Equal(0, calls);
		Engine.Step(2);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void WaveAnima_BobsAroundItsStartPointAndStopsWhilePaused()
	{
		GameObject go = new GameObject("coin");
		go.transform.localPosition = new Vector3(3, 100, 0);
		go.AddComponent<WaveAnima>();
		Engine.Step(10);
		Assert.Equal(3f, go.transform.localPosition.x);
		Assert.InRange(go.transform.localPosition.y, 90f, 110f);
		// The bob must move y off 100 but stay within 10 of it, while x stays at 3.
		Assert.NotEqual(100f, go.transform.localPosition.y);
		Time.timeScale = 0;
		Vector3 held = go.transform.localPosition;
		Engine.Step(5);
		Assert.Equal(held, go.transform.localPosition);
	}

	[Fact]
	public void FloorData_GivesTheFloorSpritesPointsFromTheResourcesAsset()
	{
		Texture2D tex = new Texture2D(4, 4);
		Sprite a = Sprite.Create(tex, new Rect(0, 0, 4, 4), Vector2.zero, 100);
		Sprite b = Sprite.Create(tex, new Rect(0, 0, 2, 2), Vector2.zero, 100);
		FloorData data = new FloorData { floorDatas = new[] {
			new OneFloorData { sprite = a, horizontalPoints = new[] { new Vector2(0, 10) } },
			new OneFloorData { sprite = b, horizontalPoints = new[] { new Vector2(5, 20), new Vector2(9, 20) } } } };
		Engine.RegisterResource("FloorData", data);
		Assert.Equal(new Vector2(9, 20), FloorData.GetHorizontalPointsForSprite(b)[1]);
		// A sprite missing from the asset gives an empty set of points.
		Assert.Empty(FloorData.GetHorizontalPointsForSprite(Sprite.Create(tex, new Rect(0, 0, 1, 1), Vector2.zero, 100)));
	}

	[Fact]
	public void ErrorSaveLog_WritesLoggedErrorsToThePersistentFolderUntilStopped()
	{
		ErrorSaveLog.StartSaveLog();
		Debug.Log("plain line");
		Debug.LogError("broken config");
		ErrorSaveLog.OverSaveLog();
		Debug.LogError("after stop");
		string log = File.ReadAllText(Path.Combine(PersistentPath, "ErrorLog.txt"));
		Assert.Contains("broken config", log);
		Assert.DoesNotContain("plain line", log);
		Assert.DoesNotContain("after stop", log);
	}

	[Fact]
	public void DataBase_KeepsEachSavedValueInItsOwnFile()
	{
		// Reading a key that was never saved gives -1.
		Assert.Equal(-1, DataBase.Instance.ReadCustom("best"));
		DataBase.Instance.SaveCustom("best", 1200);
		Assert.Equal(1200, DataBase.Instance.ReadCustom("best"));
		Assert.True(File.Exists(Path.Combine(PersistentPath, "best")));
	}
}

/// <summary>
/// An empty component that exists only to run the delay coroutine.
/// </summary>
public class DelayHost : MonoBehaviour
{
}
