/*
 * Shows a skill banner: a role-name sprite and a red skill-name sprite over a pooled background
 * effect. StartTip creates the background on the game's effect layer, picks sprite names for the
 * role and starts scale-in tweens. After duration, a coroutine calls OverTips, which shrinks the
 * background and fades both sprites. When the background tween completes, the object returns to
 * the pool. Uninstall releases the background, and ResetObject restores the alpha that the
 * fade-out removed.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 显示技能角色名 技能强袭名 .
/// </summary>
public class PguiTipsSkillName : PoolMonoBehaviour
{

		public UISprite roleSprite;
		public string[] roleNames;
		public UISprite nameSprite;
		public string[] nameNames;

		public Effect bgXEffectPrefab;

		/// <summary>
		/// Created anew by each StartTip and released in Uninstall.
		/// </summary>
		private Effect bgXEffectObject;

		/// <summary>
		/// XEffect背景缩放时间
		/// </summary>
		public float effectFadeInTime = 0.5f;

		/// <summary>
		/// XEffect背景缩放动画类型
		/// </summary>
		public EaseType effectFadeInEase = EaseType.EaseOutBack;

		/// <summary>
		/// 角色名淡入时间
		/// </summary>
		public float roleFadeInTime = 0.5f;

		/// <summary>
		/// 角色名淡入延迟
		/// </summary>
		public float roleFadeInDealy = 0.5f;

		/// <summary>
		/// 角色名淡入类型
		/// </summary>
		public EaseType roleFadeInEase = EaseType.EaseOutBack;

		/// <summary>
		/// 技能红字淡入时间
		/// </summary>
		public float nameFadeInTime = 0.5f;

		/// <summary>
		/// 技能红字淡入延迟
		/// </summary>
		public float nameFadeInDealy = 1f;

	
		/// <summary>
		/// 技能红字淡入类型
		/// </summary>
		public EaseType nameFadeInEase = EaseType.EaseOutBack;
		/// <summary>
		/// XEffect背景缩放时间
		/// </summary>
		public float effectFadeOutTime = 0.5f;

		/// <summary>
		/// XEffect背景缩放动画类型
		/// </summary>
		public EaseType effectFadeOutEase = EaseType.EaseInBack;

		/// <summary>
		/// XEffect背景缩放延迟
		/// </summary>
		public float effectFadeOutDealy;

		/// <summary>
		/// 角色名淡出时间
		/// </summary>
		public float roleFadeOutTime = 0.5f;



		/// <summary>
		/// 角色名淡出类型
		/// </summary>
		public EaseType roleFadeOutEase;
		/// <summary>
		/// 角色名淡出延迟
		/// </summary>
		public float roleFadeOutDealy;


		/// <summary>
		/// 技能红字淡出时间
		/// </summary>
		public float nameFadeOutTime = 0.5f;

		/// <summary>
		/// 技能红字淡出类型
		/// </summary>
		public EaseType nameFadeOutEase;
		/// <summary>
		/// 技能红字淡出延迟
		/// </summary>
		public float nameFadeOutDealy;
		/// <summary>
		/// 展示时间
		/// </summary>
		public float duration = 2f;


		/// <summary>
		/// Set in Awake; StartTip reads its local y to place the background.
		/// </summary>
		[HideInInspector]public Transform cachedTransform;



		void Awake ()
		{
				cachedTransform = transform;
		}


		#region override PoolMonoBehaviour

		public override void ResetObject ()
		{
				used = true;

				roleSprite.enabled = true;
				nameSprite.enabled = true;


				roleSprite.alpha = 1;
				nameSprite.alpha = 1;
		}

		public override void Uninstall (System.Action onComplete)
		{
				used = false;

				roleSprite.enabled = false;
				nameSprite.enabled = false;

				if (bgXEffectObject != null) {
						ObjectFactory.DeteleObject (bgXEffectObject);
				}

				if (onComplete != null) {
						onComplete ();
				}
		}

		public override bool Prestrain ()
		{
				return false;
		}

		#endregion

		public void StartTip (int roleID)
		{
				//add bg calsh

				bgXEffectObject = ObjectFactory.CreateObject (bgXEffectPrefab, MGameMain.GetInstance ().effectLayer) as Effect;
				// The background lives under the effect layer; it takes x 0 and only copies this
				// tip's local y.
				bgXEffectObject.CacheTranform.localPosition = new Vector2 (0, cachedTransform.localPosition.y);
				bgXEffectObject.StartEffect ();
				// Role IDs 0, 2 and 3 map to array slots 0, 1 and 2, so both arrays need three
				// entries. Any other ID keeps the previous sprite names.
				switch (roleID) {
				case 0:
						roleSprite.spriteName = roleNames [0];
						nameSprite.spriteName = nameNames [0];
						break;

				case 2:
						roleSprite.spriteName = roleNames [1];
						nameSprite.spriteName = nameNames [1];
						break;

				case 3:
						roleSprite.spriteName = roleNames [2];
						nameSprite.spriteName = nameNames [2];
						break;

				}
				// Resizes both sprites to match the sprite names just chosen.
				roleSprite.MakePixelPerfect ();
				nameSprite.MakePixelPerfect ();

				//XEffect背景变化
				bgXEffectObject.CacheTranform.localScale = new Vector3(1f, 0f, 1f);
				HOTween.To (bgXEffectObject.CacheTranform, effectFadeInTime, new TweenParms ().Prop ("localScale", Vector3.one).Ease (effectFadeInEase));

				//角色名动画
				roleSprite.enabled = false;
				// Starts flattened. The sprite is only enabled in OnStart, so it stays hidden
				// during roleFadeInDealy.
				roleSprite.cachedTransform.localScale = new Vector3(1f, 0f, 1f);
				HOTween.To (roleSprite.cachedTransform, roleFadeInTime
						, new TweenParms ().Prop ("localScale", Vector3.one).Ease (roleFadeInEase).Delay (roleFadeInDealy).OnStart (delegate {
								roleSprite.enabled = true;
						}));

				//红字动画
				nameSprite.enabled = false;
				// Starts at double size and shrinks to normal after nameFadeInDealy. Hidden until
				// then, as with the role sprite.
				nameSprite.cachedTransform.localScale = new Vector3(2f, 2f, 1f);
				HOTween.To (nameSprite.cachedTransform, nameFadeInTime
						, new TweenParms ().Prop ("localScale", Vector3.one).Ease (nameFadeInEase).Delay (nameFadeInDealy).OnStart (delegate {
								nameSprite.enabled = true;
						}));


				// Measured from StartTip. With defaults, the red name finishes appearing at 1.5 s
				// and fade-out begins at 2 s.
				StartCoroutine (VTools.WaitInvoke (duration, delegate {
						OverTips ();
				}));

		}

		/// <summary>
		/// Overs the tips.
		/// </summary>
		private void OverTips ()
		{

				//XEffect背景变化
				HOTween.To (bgXEffectObject.CacheTranform, effectFadeOutTime
						, new TweenParms ().Prop ("localScale", new Vector3(1f, 0f, 1f)).Ease (effectFadeOutEase).Delay (effectFadeOutDealy)
						.OnComplete (delegate {
								// Only the background tween returns the object. If a sprite fade
								// is set to outlast it, Uninstall disables that sprite mid-fade.
								ObjectFactory.DeteleObject (this);
						}));


				//角色名动画
				HOTween.To (roleSprite, roleFadeOutTime
						, new TweenParms ().Prop ("alpha", 0).Ease (roleFadeOutEase).Delay (roleFadeOutDealy));


				//红字动画
				HOTween.To (nameSprite, nameFadeOutTime
						, new TweenParms ().Prop ("alpha", 0).Ease (nameFadeOutEase).Delay (nameFadeOutDealy));
		}
}
