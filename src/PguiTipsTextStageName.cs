/*
 * Stage-name banner whose exit is chained by callbacks. The public FallInComplete waits 0.75 s,
 * FallOut slides the banner to local x −200 with iTween, and FallOutComlete destroys it. OnDestroy
 * cancels a pending Invoke.
 */
using UnityEngine;

/// <summary>
/// 关卡提示 关卡名.
/// </summary>
public class PguiTipsTextStageName : PguiTipsText
{
		private Transform myTransform;
		private GameObject myGameobject;

		public UISprite leftSprie;
		public UISprite rightSprite;
		public UILabel label;
		public float top=450;

		void Awake ()
		{
				myTransform = transform;
				myGameobject = gameObject;
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		void OnDestroy ()
		{
				CancelInvoke ();
		}

		public override void StartTips ()
		{
		}

		public void FallInComplete ()
		{
				Invoke ("FallOut", 0.75f);
		}

		void FallOut ()
		{
				// oncomplete names FallOutComlete by string, so the spelling must match the
				// method.
				iTween.MoveTo (myGameobject, iTween.Hash ("x", -200
						, "islocal", true
						, "time", 0.5f
						, "easetype", iTween.EaseType.easeInBack
						, "oncomplete", "FallOutComlete"));

		}

		public void FallOutComlete ()
		{
				Destroy (myGameobject);
		}

}
