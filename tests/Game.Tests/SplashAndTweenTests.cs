/*
 * Checks timed UI behaviour by stepping engine frames and reading the clocks. The splash fades its
 * UITexture along the assigned curve, destroys it, and only then loads the registered update
 * scene; the 360 variant jumps without fading. Each tip test checks one tween stage's end state
 * and that the final completion callback destroys the object.
 */
using UnityEngine;
using Xunit;

// The splash scene's job, and tips whose flow waits on a tween's completion callback.
public class SplashAndTweenTests : TestWorld
{
	[Fact]
	public void SplashFadesItsTextureOutThenLoadsUpdate()
	{
		bool updateBuilt = false;
		// The registered builder gives LoadLevel a scene to build; updateBuilt proves that it ran.
		Engine.RegisterScene("update", () => updateBuilt = true);
		GameObject go = new GameObject("splash");
		SplashImage splash = go.AddComponent<SplashImage>();
		splash.tex = go.AddComponent<UITexture>();
		splash.curve = AnimationCurve.Linear(0, 0, 1, 1);
		UITexture tex = splash.tex;

		Engine.StepUntil(() => Time.realtimeSinceStartup >= 0.5f, 100);
		// With the linear 0-to-1 curve, alpha is near the midpoint halfway through the fade; the
		// range allows for frame steps.
		Assert.InRange(tex.alpha, 0.3f, 0.7f);

		Assert.True(Engine.StepUntil(() => tex == null, 100));
		// The texture is destroyed on an earlier frame than the level change.
		Assert.NotEqual("update", Application.loadedLevelName);
		Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "update", 100));
		Assert.True(updateBuilt);
		Assert.InRange(Time.realtimeSinceStartup, 1.5f, 1.7f);
	}

	[Fact]
	public void Splash360JumpsWithoutFading()
	{
		Engine.RegisterScene("update", () => {});
		GameObject go = new GameObject("splash");
		SplashImage splash = go.AddComponent<SplashImage>();
		splash.tex = go.AddComponent<UITexture>();
		splash.is360 = true;
		UITexture tex = splash.tex;

		Assert.True(Engine.StepUntil(() => Application.loadedLevelName == "update", 100));
		// Without a fade, the jump happens at about half a second and alpha stays at 1.
		Assert.InRange(Time.realtimeSinceStartup, 0.5f, 0.6f);
		Assert.Equal(1f, tex.alpha);
	}

	[Fact]
	public void ReadyNoticeBouncesInHoldsAndIsDestroyedWhenItsCollapseCompletes()
	{
		GameObject go = new GameObject("ready");
		go.AddComponent<UISprite>();
		go.AddComponent<PguiTipsReady>().StartTips();
		// The notice starts flattened and bounces up to full scale.
		Assert.Equal(0f, go.transform.localScale.y);

		Engine.StepUntil(() => Time.time >= 0.9f, 100);
		Assert.Equal(Vector3.one, go.transform.localScale);

		Assert.True(Engine.StepUntil(() => go == null, 100));
		Assert.InRange(Time.time, 1.2f, 1.3f);
	}

	[Fact]
	public void StageNameSlidesOutAfterItsPauseAndIsDestroyedOnArrival()
	{
		GameObject go = new GameObject("stage name");
		PguiTipsTextStageName tips = go.AddComponent<PguiTipsTextStageName>();
		go.transform.localPosition = new Vector3(100, 450, 0);
		tips.FallInComplete();

		Engine.StepUntil(() => Time.time >= 0.7f, 100);
		Assert.Equal(100f, go.transform.localPosition.x);

		float lastX = 100f;
		Assert.True(Engine.StepUntil(() => { if (go == null) return true; lastX = go.transform.localPosition.x; return false; }, 100));
		// lastX is the position on the last frame before destruction, which is already past x 0.
		Assert.InRange(lastX, -200f, 0f);
		Assert.InRange(Time.time, 1.25f, 1.35f);
	}
}
