/*
 * Alert-box callback that completes a resource purchase. Choosing button 1 runs dobuy, which looks
 * up in the config the amount granted for source_id at tier produ_id+1 and adds it to the stored
 * resource. For sources 1 and 2 it also deducts the configured cost from another stored resource.
 * It then saves, refreshes Main's fund display and opens the SHOW_GET window after half a second.
 */
using UnityEngine;
using System.Collections;

public class SourceCmd : AlertBoxMessageCallBack {

	private ushort produ_id;
	private ushort source_id;
	private int[] mm_ids = new int[]{2, 3, 4, 5};

	public SourceCmd (ushort source_id, ushort produ_id) {
		this.produ_id = produ_id;
		this.source_id = source_id;
	}

	public void OnMessage (int selected) {
		if (selected==1) {
			dobuy (0, 0);
		}
	}

	public void dobuy (int result, int prama) {
		// Any non-zero result aborts with no data change; OnMessage passes 0.
		if (result!=0) {
			return;
		}
		Main main = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
		// produ_id is zero-based while the config keys are one-based; for example, produ_id 0
		// reads tier 1.
		int num = (int)Configer.GetConfig ("data_资源_"+SourcesManager.Instance.source_name[(int)source_id]+"_"+(produ_id+1)+"档_数量.i");
		switch (source_id) {
		case 2:
			// Source 2's stored value is read as a float; the other sources are read as int.
			float ne_n = (float)DataRWiter.GetData("dr_资源_"+SourcesManager.Instance.source_name[(int)source_id]);
			int ne_ds = (int)Configer.GetConfig("data_资源_"+SourcesManager.Instance.source_name[(int)source_id]+"_"+(produ_id+1)+"档_花费.i");
			DataRWiter.SetData("dr_资源_"+SourcesManager.Instance.source_name[(int)source_id], ne_n+num);
			int ds_ds = (int)DataRWiter.GetData("dr_资源_钻石");
			DataRWiter.SetData("dr_资源_钻石", ds_ds - ne_ds);
			DataRWiter.instance.SaveData("dr");
			if (main!=null) {
				main.RefreshEnergyVisi();
			}
			break;
		case 1:
			int count = (int)DataRWiter.GetData("dr_资源_"+SourcesManager.Instance.source_name[(int)source_id]);
			int ds = (int)Configer.GetConfig("data_资源_"+SourcesManager.Instance.source_name[(int)source_id]+"_"+(produ_id+1)+"档_花费.i");
			DataRWiter.SetData("dr_资源_"+SourcesManager.Instance.source_name[(int)source_id], count+num);
			int num_ds = (int)DataRWiter.GetData("dr_资源_钻石");
			DataRWiter.SetData("dr_资源_钻石", num_ds - ds);
			DataRWiter.instance.SaveData("dr");
			break;
		case 0:
			int count_t = (int)DataRWiter.GetData("dr_资源_"+SourcesManager.Instance.source_name[(int)source_id]);
			DataRWiter.SetData("dr_资源_"+SourcesManager.Instance.source_name[(int)source_id], count_t+num);
			DataRWiter.instance.SaveData("dr");
			break;
		}
		if (main!=null) {
			main.RefreshFundUI();
		}
		// Parameters are a leading 1, the source id and the amount granted.
		WindowManager.GetInstance().OpenWindowWait (Config.WindowKey.SHOW_GET, 
		                                        new ArrayList(){1, (int)source_id, num}, 0.5f);
	}
}
