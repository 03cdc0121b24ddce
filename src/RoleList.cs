/*
 * UIList of role cards. Its item count comes from SourcesManager, and each item receives its list
 * index as its id.
 */
using UnityEngine;

public class RoleList : UIList {

	public Config.WINDOW_CARD_TYPE type;

	void Start () {
		Refresh();
	}

	public void InitData () {
		base.InitData ();
	}

	public override void ResetItem (UIListitem item, int index) {
		switch (type) {
		case Config.WINDOW_CARD_TYPE.CHAR_FACE:
			(item as RoleItemMin).ResetData (index);
			break;
		case Config.WINDOW_CARD_TYPE.CHAR:
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			(item as RoleItem).ResetData (index);
			break;
		}		
	}

	public void Refresh () {
		// The line limit is six, except for DORAEMON, where it is set equal to the gadget count.
		list_showline_max = 6;
		SourcesManager ss = SourcesManager.Instance;
		switch (type) {
		case Config.WINDOW_CARD_TYPE.CHAR:
		case Config.WINDOW_CARD_TYPE.CHAR_FACE:
			total = ss.GetRoleCount();
			break;
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			total = list_showline_max = ss.GetDoraemonCount();
			break;
		}

		Init ();
		InitData ();
	}
}
