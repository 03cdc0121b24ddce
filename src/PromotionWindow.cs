/*
 * Promotion window that lists gifts and shows the selected gift's poster. OnStart makes InitList
 * the list's load callback, so the first gift appears once the list has loaded. SelectGift
 * switches the poster and the buy button's argument, and reports the choice through ActionTrace.
 */
using UnityEngine;

public class PromotionWindow : Window
{
	public GiftList list;
	public UITexture poster;
	public AutoSetButtonLogic getbtn;
		
	private int selected;
	private int id;
	
	protected override void OnStart ()
	{
		base.OnStart ();
		
		list.onLoadedCallBack = InitList;
		list.Refresh ();
	}
	
	public override void Open ()
	{
		base.Open ();
		
	}
	
	public override bool BeginClose ()
	{
		return base.BeginClose ();
	}
	
	public override void Close ()
	{
		base.Close ();
	}
	
	public void InitList ()
	{
		selected = 0;
		id = list.GetGiftID (selected);
		// Gift ids start at 200, so id 203 shows the texture named by gift_name[3].
		poster.mainTexture = TextureLib.instance.GetTexture(SourcesManager.Instance.gift_name[id - 200]);
		poster.MakePixelPerfect ();
		
		getbtn.arg = id;
	}
	
	public void SelectGift(int index){
		id = list.GetGiftID (index);
		poster.mainTexture = TextureLib.instance.GetTexture(SourcesManager.Instance.gift_name[id - 200]);
		poster.MakePixelPerfect ();
		selected = index;
		
		getbtn.arg = id;
		
		ActionTrace.instance.upLoadData(string.Format("选择礼包"), SourcesManager.Instance.gift_name[id - 200]);
	}
}
