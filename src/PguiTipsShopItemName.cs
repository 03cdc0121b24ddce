/*
 * Builds a column of item-name tips for a set of item IDs and animates them in and out. Init reads
 * the module_define array of item/item.json and keeps the icon and name of each entry whose
 * item_index is among the IDs. It then creates one sprite per ID, stacked downward.
 * StartStartAnima slides the tips in one after another, calls OverAnima after waitTime to stretch
 * and hide them, and later destroys the whole GameObject. Init must run first, because it creates
 * tipSprites.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// 荣誉模式 商店名字掉落.
/// </summary>
public class PguiTipsShopItemName : MonoBehaviour
{
		/// <summary>
		/// Counts created tips; the first call reuses the tipSprite template itself instead of
		/// cloning it.
		/// </summary>
		private int index = 0;
		public UISprite tipSprite;
		public float tweenDuration = 0.5f;//入动画时间
		public float tweenDelay = 0.5f; //入动画间隔
		/// <summary>
		/// Starts at 0 and drops by each tip's height, so the first tip sits at y 0 and each later
		/// one directly below the previous.
		/// </summary>
		private int startY;//最下面提示Y 后面会依次递减
		public float waitTime = 5f;//出场前等待时间
		public float outTweenDelay = 0.5f;//出动画间隔
		public float outTweenVaule = 0.5f;//出动画拉伸量 相对于本身来量
		public float outTween1stDuration = 0.2f;//出场动画第一段时间
		public float outTween2seDuration = 0.3f;//出场动画第二段时间

		private List<UISprite> tipSprites;//抢购文本
		public EaseType tweenEaseType;//入动画



		//缓存
		private Transform _transform;

		#region GET/SET

		public Transform CacheTransform {
				get {
						if (_transform == null) {
								_transform = transform;
						}
						return _transform;
				}
		}

		#endregion
	
		public void Init (string[] showIds)
		{
				//解析JSON 
				JSONArray xundingdata = JSON.Parse (MiddleApi.getFileDataFromConfig ("item/item.json")) ["module_define"].AsArray;
				Dictionary<string, string> iconYResult = new Dictionary<string, string> ();
				Dictionary<string, string> itemNameResult = new Dictionary<string, string> ();

				for (int i = 0; i < xundingdata.Count; i++) {
						string templateid = xundingdata [i] ["item_index"].ToString ();
						bool mark = false;
						for (int j = 0; j < showIds.Length; j++) {
								if (showIds [j] == templateid) {
										mark = true;
										break;	
								}
						}
						// Dictionary.Add throws if two JSON entries with the same item_index match
						// a requested ID.
						if (mark) {
								iconYResult.Add (templateid, xundingdata [i] ["item_small_icon"].ToString ());
								itemNameResult.Add (templateid, xundingdata [i] ["item_name"].ToString ());
						}
				}

				tipSprites = new List<UISprite> ();//抢购文本
				for (int i = 0; i < showIds.Length; i++) {
						string showID = showIds [i];//传入的道具ID
						// An ID with no matching entry throws KeyNotFoundException here. The icon
						// string must contain a ':' separating the resource name from the action,
						// or imageXY[1] is out of range.
						string[] imageXY = iconYResult [showID].Split (new char[]{':'});
						UISprite a = CreateOneTips (itemNameResult [showID], "res/" + imageXY [0], imageXY [1]);
						tipSprites.Add (a);
						// Placed half its width to the right; StartStartAnima moves it to minus
						// half its width, a shift of one full width.
						a.cachedTransform.localPosition = new Vector2 (a.width * 0.5f, startY);
						startY -= a.height;
				}
		}

		private UISprite CreateOneTips (string text, string path, string action)
		{
				UISprite uisprite;
				// The template is enabled and used as the first tip. Later clones are parented
				// here with scale reset to one.
				if (index == 0) {
						index++;
						uisprite = tipSprite;
						uisprite.enabled = true;
				} else {
						index++;
						uisprite = Instantiate (tipSprite) as UISprite;
						uisprite.cachedTransform.parent = CacheTransform;
						uisprite.cachedTransform.localScale = Vector3.one;
				}

				UILabel uilabel = uisprite.GetComponentInChildren<UILabel> ();
				uilabel.text = text;

				XNSprite xnsprite = uisprite.GetComponentInChildren<XNSprite> ();
				xnsprite.SetSpriteDync (path, string.Empty, "Unlit/Transparent Colored");
				xnsprite.Play (action);

				int prefixWidth = 13;
				int padding = 5;
				int iconWidth = 46;//FUCK 图片写啥算啥

				// Width = 2×13 + 5 + label width + 46; for a 100-wide label that is 26 + 5 + 100 +
				// 46 = 177.
				uisprite.width = Mathf.RoundToInt (prefixWidth * 2 + padding + uilabel.width + iconWidth);
				uilabel.cachedTransform.localPosition = new Vector2 (uisprite.width * 0.5f - prefixWidth, -2);
				xnsprite.cachedTransform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				// Icon x = label x − label width − padding − half icon; with the 177-wide case,
				// 75.5 − 100 − 5 − 23 = −52.5.
				xnsprite.cachedTransform.localPosition = new Vector2 (uilabel.cachedTransform.localPosition.x - uilabel.width - padding - iconWidth * 0.5f, 0);
				return uisprite;
		}

		public void StartStartAnima ()
		{			
				//一开始会限时抢购会飘上去
				if (tipSprites.Count > 0) {
						for (int i = 0; i < tipSprites.Count; i++) {
								// Each tip's start is staggered by i × outTweenDelay and keeps its
								// own y.
								HOTween.To (tipSprites [i].cachedTransform, tweenDuration, new TweenParms ().Prop ("localPosition", new Vector3 (-tipSprites [i].width * 0.5f, tipSprites [i].cachedTransform.localPosition.y, 0)).Delay (i * outTweenDelay).Ease (tweenEaseType));
						}
						StartCoroutine(VTools.WaitInvoke(waitTime, OverAnima));
						// Destroy time = waitTime + count × tweenDelay + both out durations; with
						// defaults and 3 tips, 5 + 1.5 + 0.2 + 0.3 = 7 s.
						StartCoroutine(VTools.WaitInvoke(waitTime+tipSprites.Count*tweenDelay+outTween1stDuration+outTween2seDuration, Delete));
				} else {
						// With no tips there is nothing to animate, so the object is destroyed at
						// once.
						Delete();
				}

		}

		void OverAnima ()
		{
				//消失动画 cell上下扯开
				for (int i = 0; i < tipSprites.Count; i++) {
						// The for variable is shared by every iteration, so each completion
						// closure gets its own copy to hide the right sprite.
						int index = i;//参数传值问题
						Transform target = tipSprites[index].cachedTransform;
						// The first stage narrows and stretches by outTweenVaule, e.g. 0.5 gives
						// (0.5, 1.5, 1). The second stage, delayed until the first ends, flattens
						// to (2, 0, 1).
						HOTween.To (target, outTween1stDuration, new TweenParms ().Prop ("localScale", new Vector3(1f-outTweenVaule, 1f+outTweenVaule, 1f)).Delay (i * outTweenDelay));
						HOTween.To (target, outTween2seDuration, new TweenParms ().Prop ("localScale", new Vector3(2f, 0f, 1f)).Delay (i * outTweenDelay+outTween1stDuration).OnComplete (() => {
								tipSprites [index].enabled = false;
						}));
				}
		}

		/// <summary>
		/// Delete this instance.
		/// </summary>
		private void Delete ()
		{
				Destroy (gameObject);
		}


}
