/*
 * Stage-clear banner. StartTips places it at position and scales it down from twice its size with
 * a 1 s bounce via iTween. It also fades alpha from 0 to 1 over 0.5 s, with iTween calling
 * ColorUpdate by name each step.
 */
using UnityEngine;

/// <summary>
/// 关卡通关.
/// </summary>
public class PguiTipsStageClear : PguiTipsText
{
		public Vector2 position;

		private Transform myTransform;
		private GameObject myGameObject;		
		private UISprite uiSprite;
		private Color color;

		void Awake ()
		{
				myTransform = transform;
				myGameObject = gameObject;		
				uiSprite = GetComponent<UISprite> ();
				color = Color.white;
		}
	
		public override void StartTips ()
		{
				myTransform.localPosition = position;			
				myTransform.localScale = Vector3.one;


				iTween.ScaleFrom (myGameObject, iTween.Hash ("scale"
						, Vector3.one * 2
						, "time", 1.0f
						, "easetype", iTween.EaseType.easeOutBounce));


				uiSprite.color = new Color (1, 1, 1, 0);
				// The update callback is named by string, so renaming ColorUpdate stops the fade
				// without an error.
				iTween.ValueTo (myGameObject, iTween.Hash ("from", 0, "to", 1, "time", 0.5f, "onupdate", "ColorUpdate"));
		}

		void ColorUpdate (float alpha)
		{
				color.a = alpha;
				uiSprite.color = color;
		}
}
