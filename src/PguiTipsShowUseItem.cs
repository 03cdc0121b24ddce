/*
 * Shows an item-use effect by playing the XNSprite action whose index is the item ID. The sprite
 * reports a frame event through IFrameEvent. That event ends the tip, raises Event_IipsOver and
 * returns the object to ObjectFactory. ResetObject and Uninstall switch the sprite on and off as
 * the pool takes and releases the instance.
 */
using UnityEngine;

/// <summary>
/// 显示道具效果
/// </summary>
public class PguiTipsShowUseItem : PoolMonoBehaviour, IFrameEvent
{
		public delegate void TipsOver ();

		public event TipsOver Event_IipsOver;
		private XNSprite xnSprite;

		 void Awake ()
		{
				xnSprite = GetComponent<XNSprite> ();
				// Registering this object is what makes the sprite's frame event reach OnTrigger.
				xnSprite.frameEvent = this;
		}

		/// <summary>
		/// Starts the tips.
		/// </summary>
		/// <param name='itemID'>
		/// Item I.
		/// </param>
		public void StartTips (int itemID)
		{
				xnSprite.Action = itemID;
				xnSprite.Play ();
		}

		/// <summary>
		/// Overs the tips.
		/// </summary>
		public void OverTips ()
		{
				if (Event_IipsOver != null) {
						Event_IipsOver ();
				}

				ObjectFactory.DeteleObject (this);
		}

		public void OnTrigger (object o)
		{
				OverTips ();
		}

		#region override PoolMonoBehaviour

		public override void ResetObject ()
		{
				xnSprite.enabled = true;
				used = true;
		}

		public override void Uninstall (System.Action onComplete)
		{
				used = false;
				xnSprite.enabled = false;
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
