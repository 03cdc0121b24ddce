/*
 * Slides the shop panel in and out of view. Show moves it to the configured position, hides the
 * infinity and more-mode buttons, and sets their alpha and the promotion button's alpha to zero.
 * Hide slides it 800 units right, and when that finishes onHide re-enables those buttons and fades
 * them in. Item counters are refreshed through the Main found in the current state's content.
 */
using Holoville.HOTween;
using UnityEngine;
public class Shop : UnityEngine.MonoBehaviour
{
	public Main main;
	public UIWidget infinity_btn;
	public UIWidget more_mode_btn;
	public UIWidget promotion_btn;
	public UnityEngine.GameObject begin_btn;
	public AutoSetLable[] items_count;
	private UnityEngine.Transform _tf;
	private void Awake()
	{
		this._tf = base.transform;
	}
	public void Show(bool andstart)
	{
		// andstart decides whether the begin button is offered.
		this.begin_btn.SetActive(andstart);
		this.infinity_btn.gameObject.SetActive(false);
		this.more_mode_btn.gameObject.SetActive(false);
		UIWidget uIWidget = this.infinity_btn;
		float num = 0f;
		this.promotion_btn.alpha = num;
		this.more_mode_btn.alpha = num;
		uIWidget.alpha = num;
		// Main's gift icon 1 is hidden while the shop is open, and Hide restores it.
		this.main.gift_icon[1].SetActive(false);
		HOTween.To(this._tf, 0.3f, new TweenParms().Prop("localPosition", Config.Instance.shop_ui_pos));
	}
	public void Hide()
	{
		this.main.gift_icon[1].SetActive(true);
		HOTween.To(this._tf, 0.3f, new TweenParms().Prop("localPosition", Config.Instance.shop_ui_pos + 800f * Vector3.right).OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallback(this.onHide)));
	}
	public void GameStart()
	{
		this.main.GameStart(MGameType.Normal, 0);
	}
	private void onHide()
	{
		this.infinity_btn.gameObject.SetActive(true);
		this.more_mode_btn.gameObject.SetActive(true);
		HOTween.To(this.infinity_btn, 0.35f, new TweenParms().Prop("alpha", 1));
		HOTween.To(this.more_mode_btn, 0.3f, new TweenParms().Prop("alpha", 1));
		HOTween.To(this.promotion_btn, 0.3f, new TweenParms().Prop("alpha", 1));
	}
	public void RefreshItems()
	{
		Main component = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
		for (int i = component.shop.items_count.Length, j = 0; j < i; j++)
		{
			component.shop.items_count[j].Refresh();
		}
	}
	public static void BuyItem(int id)
	{
		// id is both the shop item id, cast to ushort, and the index into items_count, so it must
		// be a valid index there.
		SourcesManager.Instance.BuyShopItem((ushort)id, 1);
		Main component = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
		component.shop.items_count[id].Refresh();
	}
}
