/*
 * Pooled warning display. StartTips stretches the background to the game height and starts the
 * looping warning sound. It also starts a coroutine that, each frame, drives the logo's scale, the
 * glow sprite's scale and alpha, and the background colour from animation curves. OverTips stops
 * the sound and coroutine and returns the object; Uninstall clears playing, which also ends the
 * loop.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 警告文本
/// </summary>
public class PguiTipsWarning : PoolMonoBehaviour
{
		public float onceDuration=1f;
		public UISprite logoSprite;
		public AnimationCurve logoSacleCurve;

		public UISprite logoAlpha;
		public AnimationCurve logoAlphaSacleCureve;
		public AnimationCurve logoAlphaAlphaCureve;

		public UISprite bgRectSprite;
		public Color bgColorOne;
		public Color bgColorTwo;
		public float bgRectCycle;
		public AnimationCurve bgColorCurve;

		private bool playing;
		private float logoTimer;
		private int logoFrame;
		private float lightTimer;
		private float bgrectTimer;


		/// <summary>
		/// Starts the tips.
		/// </summary>
		public void StartTips ()
		{
				// Only the logo timer resets; bgrectTimer carries on, so the colour phase
				// continues across reuse.
				logoTimer = 0;
				bgRectSprite.height = (int)MGameMain.GetInstance ().gameHeight;
				playing = true;

				AudioManager.Instance ().PlayLoop (AudioIDManager.Single.warningAudio,true);
				// Started by name so StopCoroutine with the same name can stop it.
				StartCoroutine ("Coro_PlayUpdate");
		}

		public void OverTips ()
		{
				AudioManager.Instance ().StopLoop(AudioIDManager.Single.warningAudio);
				StopCoroutine ("Coro_PlayUpdate");
				ObjectFactory.DeteleObject (this);


		}

		IEnumerator Coro_PlayUpdate ()
		{
				while (playing) {
						logoTimer += Time.deltaTime;
						// Phase in [0, 1): with onceDuration 1 and logoTimer 2.3, lt is 0.3.
						float lt = logoTimer % onceDuration / onceDuration;


						logoSprite.cachedTransform.localScale = logoSacleCurve.Evaluate (lt) * Vector3.one;
						
						logoAlpha.cachedTransform.localScale = logoAlphaSacleCureve.Evaluate (lt) * Vector3.one;
						logoAlpha.alpha =  logoAlphaAlphaCureve.Evaluate (lt);

						bgrectTimer += Time.deltaTime;
						// bgRectCycle has no default, so it must be set above zero for rt to be a
						// number.
						float rt = bgrectTimer % bgRectCycle / bgRectCycle;

						bgRectSprite.color = Color.Lerp (bgColorOne, bgColorTwo, bgColorCurve.Evaluate (rt));

						yield return 0; 
				}

		}

		#region override PoolMonoBehaviour

		public override void ResetObject ()
		{
				used = true;
				logoSprite.enabled = true;
				logoAlpha.enabled = true;
				bgRectSprite.enabled = true;
		}

		public override void Uninstall (System.Action onComplete)
		{
				used = false;

				logoSprite.enabled = false;
				logoAlpha.enabled = false;
				bgRectSprite.enabled = false;
				playing = false;		

				if (onComplete != null) {
						onComplete ();
				}
		}
		
		public override bool Prestrain ()
		{
				return false;
		}
		#endregion	


}
