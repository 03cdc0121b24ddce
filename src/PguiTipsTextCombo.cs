/*
 * Pooled combo counter. SetText updates the number and swaps sprite and font when the level
 * changes. StartTips flies and scales the combo sprite in while fading it up. ComboReward
 * collapses the sprite, pops a reward label with a light flash, then floats the label up and fades
 * it before OverTips returns the object. Every tween is kept in tweeners so OverTips can kill
 * unfinished ones. ResetObject must run before StartTips, since it creates that list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// 显示连击提示
/// </summary>
public class PguiTipsTextCombo : PoolMonoBehaviour
{
		public UILabel comboNumber;
		public UISprite comboSprite;
		public UILabel rewardLabel;
		public UISprite rewardLight;
		/// <summary>
		/// Indexed directly by level, so every level passed in must be within its bounds.
		/// </summary>
		public ComboLevelGuiRes[] comboRes;
		public float fallinTime = 0.5f;

		public float rewardAnimaTime = 0.3f;

		public float lightTime = 0.2f;


		public float rewardLabelOutTime = 0.5f;
		//奖励显示时间
		public float rewardLabelStopTime = 0.2f;

		#region tween
		List<Tweener> tweeners;
        #endregion 

		private int currentLevel = 0;
		/// <summary>
		/// True from StartTips until ComboReward.
		/// </summary>
		private bool unfinished = false;

		#region gets and sets
		public bool Unfinished {
				get {
						return unfinished;
				}
		}
		#endregion


		#region override PoolMonoBehaviour
		public override void ResetObject ()
		{
				used = true;

				comboSprite.enabled = true;
				comboSprite.alpha = 0;

				//只需要关闭即可
				comboNumber.enabled = true;
				rewardLabel.enabled = false;
				rewardLight.enabled = false;

				tweeners = new List<Tweener> ();

				// Each reuse starts back at level 0 resources.
				SetLevel (0);
		}

		public override void Uninstall (System.Action onComplete)
		{
				used = false;

				comboSprite.enabled = false;
				comboNumber.enabled = false;
				rewardLabel.enabled = false;
				rewardLight.enabled = false;
				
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
		/// 连击数
		/// </summary>
		/// <param name="str">String.</param>
		/// <param name="level">Level.</param>
		public void SetText (string str, int level)
		{
				comboNumber.text = str;
				// Resources are only reloaded when the level actually changes.
				if (currentLevel != level) {
						SetLevel (level);
				}
		}


		/// <summary>
		/// Starts the tips.
		/// </summary>
		public void StartTips ()
		{
				unfinished = true;

				comboSprite.cachedTransform.localScale = Vector3.one;
				comboSprite.cachedTransform.localPosition = Vector3.zero;


				// From tweens: the sprite moves from (−200, −100) to the origin and grows from
				// zero to full scale. Both drive FallInUpdate to raise alpha.
				Tweener t1 = HOTween.From (comboSprite.cachedTransform, fallinTime, new TweenParms ().Prop ("localPosition", comboSprite.cachedTransform.localPosition + new Vector3 (-200, -100, 0)).OnUpdate (FallInUpdate).Ease (EaseType.EaseOutBack));
				Tweener t2 = HOTween.From (comboSprite.cachedTransform, fallinTime, new TweenParms ().Prop ("localScale", Vector3.zero).OnUpdate (FallInUpdate).Ease (EaseType.EaseOutBack));

				tweeners.Add (t1);
				tweeners.Add (t2);

		}

		/// <summary>
		/// Combos the reward.
		/// </summary>
		/// <param name='reward'>
		/// Reward.
		/// </param>
		public void ComboReward (int reward)
		{		
				unfinished = false;

				//shink
				Tweener t1 = HOTween.To (comboSprite.cachedTransform, rewardAnimaTime * 0.5f, 
						new TweenParms ().Prop ("localScale", new Vector3 (0, 1, 1)));

				//rewardLabel 
				rewardLabel.text = reward.ToString ("+#");
				// The text uses the format +#, so 25 shows as +25 and 0 as a bare +. The label
				// starts flattened at the origin and fully opaque.
				rewardLabel.cachedTransform.localScale = new Vector3 (0, 1, 1);
				rewardLabel.cachedTransform.localPosition = Vector3.zero;
				rewardLabel.alpha = 1;

				// With rewardAnimaTime 0.3, the sprite shrinks over 0–0.15 s and the label opens
				// over 0.15–0.3 s.
				Tweener t2 = HOTween.To (rewardLabel.cachedTransform, rewardAnimaTime * 0.5f, 
						new TweenParms ().Prop ("localScale", Vector3.one).Delay (rewardAnimaTime * 0.5f).Ease (EaseType.EaseOutBack)
						.OnStart (delegate {
								rewardLabel.enabled = true;
						}));


				//light
				rewardLight.alpha = 0;
				// With lightTime 0.2, the light rises over 0.05–0.15 s and falls over 0.15–0.25 s,
				// peaking as the label starts opening.
				Tweener t3 = HOTween.To (rewardLight, lightTime * 0.5f, new TweenParms ().Prop ("alpha", 1f).Delay (rewardAnimaTime * 0.5f - lightTime * 0.5f)
						.OnStart (delegate {
								rewardLight.enabled = true;
						}));

				Tweener t4 = HOTween.To (rewardLight, lightTime * 0.5f, new TweenParms ().Prop ("alpha", 0f).Delay (rewardAnimaTime * 0.5f));


				// The float starts at 0.3 + 0.2 = 0.5 s and lasts 0.5 s, so with defaults OverTips
				// runs at 1.0 s.
				Tweener t5 = HOTween.To (rewardLabel.cachedTransform, rewardLabelOutTime, new TweenParms ().Prop ("localPosition"
						, new Vector3 (0, 100, 0)).Delay (rewardAnimaTime + rewardLabelStopTime).OnComplete (() => {
								OverTips ();
						}));
				Tweener t6 = HOTween.To (rewardLabel, rewardLabelOutTime, new TweenParms ().Prop ("alpha", 0).Delay (rewardAnimaTime + rewardLabelStopTime));


				tweeners.Add (t1);
				tweeners.Add (t2);
				tweeners.Add (t3);
				tweeners.Add (t4);
				tweeners.Add (t5);
				tweeners.Add (t6);

	
		}


		/// <summary>
		/// Overs the tips.
		/// </summary>
		public void OverTips ()
		{
				// Kills tweens still running so they stop driving this object once it is back in
				// the pool.
				for (int i = tweeners.Count - 1; i >= 0; i--) {
						if (!tweeners [i].isComplete) {
								tweeners [i].Kill ();
						}
				}
				
				ObjectFactory.DeteleObject (this);
		}


		#region UPDATE
		void FallInUpdate (TweenEvent e)
		{		
				// Alpha equals the elapsed fraction of the fall-in.
				float k = e.tween.position / e.tween.duration;
				comboSprite.alpha = k;
		}
		#endregion


		#region 内容


		private void SetLevel (int level)
		{
				currentLevel = level;

				comboSprite.spriteName = comboRes [level].comboSpriteName;
				comboSprite.MakePixelPerfect ();

				comboNumber.bitmapFont = comboRes [level].comboFont;
				comboNumber.fontSize = comboRes [level].comboFont.defaultSize;
		
				// The number sits one sprite width to the right, after MakePixelPerfect has set
				// that width.
				comboNumber.cachedTransform.localPosition = new Vector2 (comboSprite.width, 0);
	
		}

		#endregion
}
