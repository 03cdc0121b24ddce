/*
 * Pooled speed-zone tip. StartTips slides the sprite in from one sprite width to the left while
 * fading alpha from 0 to 1. After falloutDelay it slides the sprite one width to the right while
 * fading it out, then returns it to ObjectFactory. Both tweens start in the same call; the out
 * tween's delay keeps them apart.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// 加速区的提示  
/// </summary>
[RequireComponent(typeof(UISprite))]
public class PguiTipsSpeedup : PoolMonoBehaviour
{
		UISprite uisprite;

		public float fallinTime = 0.5f;
		public float falloutTime = 0.5f;
		public float falloutDelay = 1;

		void Awake ()
		{
				uisprite = GetComponent<UISprite> ();
		}

		#region override PoolMonoBehaviour

		public override void ResetObject ()
		{
				used = true;

				//设置组件
				uisprite.enabled = true;
				// Alpha starts at 0, so the sprite stays invisible until FallInUpdate raises it.
				uisprite.alpha = 0;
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

				//根据图片宽度，设置出发动画的距离，然后动画效果


				Transform.localScale = Vector3.one;
				Vector3 startPos = Transform.localPosition;

				HOTween.From (Transform, fallinTime, new TweenParms ().Prop ("localPosition", new Vector3 (startPos.x - uisprite.width, startPos.y, 0)).OnUpdate (FallInUpdate).Ease (EaseType.EaseOutBack));

				HOTween.To (Transform, falloutTime, new TweenParms ().Prop ("localPosition", new Vector3 (startPos.x + uisprite.width, startPos.y, 0)).Delay (falloutDelay).Ease (EaseType.EaseInBack)
							.OnUpdate (FallOutUpdate).OnComplete (FallOutComplete));

		}

		void FallInUpdate (TweenEvent e)
		{		
				// Alpha follows elapsed time, not the eased position: 0.25 s into a 0.5 s tween
				// gives 0.5.
				float k = e.tween.position / e.tween.duration;
				uisprite.alpha = k;
		}

		void FallOutUpdate (TweenEvent e)
		{		
				float k = e.tween.position / e.tween.duration;
				uisprite.alpha = 1 - k;
		}
	

		void FallOutComplete ()
		{
				ObjectFactory.DeteleObject (this);
		}


}
