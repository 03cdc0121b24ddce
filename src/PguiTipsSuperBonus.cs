/*
 * Pooled super-bonus tip. StartTips pops the sprite from zero to full scale with an elastic ease.
 * After a computed delay, it grows the sprite to double size while fading alpha to zero, then
 * returns it to ObjectFactory when the fade ends.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// SuperBonus提示
/// </summary>
public class PguiTipsSuperBonus : PoolMonoBehaviour
{
		UISprite uisprite;
		public Transform cachedTransform;

		public float fadeinTime = 0.5f;
		public float fadeoutTime = 0.5f;
		public float fadeoutDelay = 3f;

		void Awake ()
		{
				uisprite = GetComponent<UISprite> ();
				cachedTransform = transform;
		}

		#region override PoolMonoBehaviour

		public override void ResetObject ()
		{
				used = true;
				uisprite.enabled = true;
				// Restores full alpha, since the previous run faded it to zero.
				uisprite.alpha = 1f;
		}

		public override void Uninstall (System.Action onComplete)
		{
				used = false;
				uisprite.enabled = false;
				if (onComplete != null) {
						onComplete ();
				}
		}
		
		public override bool Prestrain ()
		{
				return false;
		}
		

		#endregion

		/// <summary>
		/// Starts the tips.
		/// </summary>
		public void StartTips ()
		{
				Transform.localScale = Vector3.zero;				

				HOTween.To (Transform, fadeinTime, new TweenParms ().Prop ("localScale", Vector3.one)
						.Ease (EaseType.EaseOutElastic));

				// Delay = fadeoutDelay − fadeinTime − fadeoutTime, clamped at 0. With defaults, 3
				// − 0.5 − 0.5 = 2 s from the call, so the tip ends at 2.5 s. A negative result
				// makes the fade overlap the pop-in.
				HOTween.To (Transform, fadeoutTime, new TweenParms ().Prop ("localScale", new Vector3 (2, 2, 1))
						.Delay (Mathf.Max (fadeoutDelay - fadeinTime - fadeoutTime, 0)).Ease (EaseType.EaseOutCubic));


				HOTween.To (uisprite, fadeoutTime, new TweenParms ().Prop ("alpha", 0)
						.Delay (Mathf.Max (fadeoutDelay - fadeinTime - fadeoutTime, 0)).Ease (EaseType.EaseInQuad).OnComplete (()=>{
							ObjectFactory.DeteleObject (this);		
						}));

		}


}
