/*
 * Shows a gift's poster and carries out its purchase. Open takes the gift id, whose value minus
 * 200 indexes SourcesManager.gift_name, and an optional callback that BeginClose calls with (1, 0)
 * if the window closes with no purchase. GetGift starts an in-app buy at the configured price. On
 * result 0 it raises and saves the bought count and hides the gift on Main, then removes the gift
 * once a nonzero maximum is reached. It sets getGift on an open gift window so that callback is
 * skipped, closes the window and hands the rewards to the effect window.
 */
using System.Collections;
using UnityEngine;
using LitJson;

public class GiftWindow : Window
{
	public UILabel title;
	
	public AutoSetButtonLogic getbtn;
	
	public AutoSetSpriteAction show_sp;
	
	public UITexture poster;
	
	private System.Action <int, int> callback;
	
	[HideInInspector]
	public int id;
	
	public delegate void CallBack ();
	
	[HideInInspector]
	public bool getGift;
	
	public override void Open (ArrayList parmas)
	{
		base.Open (parmas);
		id = (int)parmas [0];
		if(parmas.Count > 1){
			callback = (System.Action <int, int>)parmas[1];
		}
		getGift = false;
		getbtn.arg = id;
		Refresh ();
	}
	
	public override bool BeginClose ()
	{
		if(!getGift && callback != null){
			callback(1, 0);
		}
		return base.BeginClose ();
	}
	
	public void Refresh ()
	{
		poster.mainTexture = TextureLib.instance.GetTexture (SourcesManager.Instance.gift_name [id - 200]);
		poster.MakePixelPerfect ();
	}
	
	public static void GetGift (int id, CallBack callback = null)
	{
		SourcesManager sMgr = SourcesManager.Instance;
		string lab = "gift_" + sMgr.gift_name [id - 200];
		IPAScript.GetInstance ().Buy ((int)Configer.GetConfig(lab+"_价格.i"), (int result, int code) => {
			if (result == 0) {
				int max_buy = (int)Configer.GetConfig(lab+"_购买数.i");
				string tag = "active_己入手礼包_"+sMgr.gift_name[id - 200];
				int count = (short)DataRWiter.GetData (tag);
				count ++;
				DataRWiter.SetData (tag, (short)count);
				DataRWiter.instance.SaveData("active");
				Main m = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
				if(m != null){
					m.HiedGift(id);
				}
				if(max_buy != 0 && count >= max_buy){
					sMgr.RemoveGift(id);
				}
				JSONArray types = (JSONArray)Configer.GetConfig(lab+"_获得物品.arr");
				JSONArray counts = (JSONArray)Configer.GetConfig(lab+"_获得数量.arr");
				// Row i pairs reward type i with amount i from the two config arrays; the row
				// count follows the types array.
				int[,] item = new int[types.Count,2];
				int length = item.GetLength(0);
				for(int i = 0; i < length; i++){
		          item [i, 0] = types [i].AsInt;
		          item [i, 1] = counts [i].AsInt;
				}
				if(callback != null){
					callback ();
				}
				WindowManager wMgr = WindowManager.GetInstance ();
				if(wMgr.CurrentWindow() == Config.WindowKey.GIFT){
					((GiftWindow)wMgr.GetCurrentWindowInstance()).getGift = true;
				}
				wMgr.CloseWindow(false, null, null);

				wMgr.OpenWindowWait (Config.WindowKey.GIFT_EFFECT, new ArrayList (){item}, 0.5f);
			}
		});
		
	}
}
