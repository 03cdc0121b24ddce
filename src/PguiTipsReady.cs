/*
 * Plays a round-start banner. StartTips puts the object at position with full scale. A HOTween
 * sequence then bounces its height up from zero over 0.5 s, and at 1 s squashes it back to zero
 * over 0.2 s. Over then destroys the GameObject.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 回合开始动画.
/// </summary>
public class PguiTipsReady : PguiTipsText
{
		public Vector2 position;

		private UISprite uiSprite;
		private Transform myTransform;
		private GameObject myGameObject;

		private void Awake ()
		{
				uiSprite = GetComponent<UISprite> ();
				myGameObject = gameObject;
				myTransform = transform;
		}

		public override void StartTips ()
		{
				myTransform.localPosition = position;
				myTransform.localScale = Vector3.one;

				Sequence sequence = new Sequence ();
				sequence.Append (HOTween.From (myTransform, 0.5f, new TweenParms ().Prop ("localScale", new Vector3 (1f, 0f, 1f)).Ease (EaseType.EaseOutBounce)));
				// Inserted at 1 s from the sequence start, so the banner holds at full size for
				// 0.5 s before collapsing.
				sequence.Insert (1f, HOTween.To (myTransform, 0.2f, new TweenParms ().Prop ("localScale", new Vector3 (1f, 0f, 1f)).Ease (EaseType.EaseInBack).OnComplete (Over)));
				sequence.Play ();		
		}

		private void Over ()
		{
				Destroy (myGameObject);
		}


}
