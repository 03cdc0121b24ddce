/*
 * Hosts a RoleList and routes card actions by id. The static entry points call allSet with a
 * character-or-gadget flag and an action index: 0 unlock, 1 select, 2 upgrade by one, 3 upgrade to
 * max. allSet applies the change to game data and to any open list item and info card. With no
 * list window open, it changes only the data, and only for unlock and select. The To… and
 * ShowSkill… methods open detail windows with the id as the sole parameter.
 */
using UnityEngine;
using System.Collections;

public class RoleWindow : Window {

	public RoleList list;
	public MonoBehaviour subform;

	public override void Open () {
		base.Open ();
		// For CHAR_FACE, seeds SHOWING_ROLE with the selected role so RoleItemMin highlights it.
		// For DORAEMON, a positive stored counter is reset to zero and saved, and Main's red mark
		// is refreshed.
		switch (list.type) {
		case Config.WINDOW_CARD_TYPE.CHAR_FACE:
			WindowManager.GetInstance().SetParama(RoleItemMin.SHOWING_ROLE, (int)SourcesManager.Instance.GetSelectedRole());
			break;
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			short new_dora = (short)DataRWiter.GetData("dr_秘密道具_新加入_个数");
			if (new_dora>0) {
				DataRWiter.SetData("dr_秘密道具_新加入_个数", (short)0);
				DataRWiter.instance.SaveData("dr");
				Main state = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
				if (state!=null) {
					state.doraemon_red_mark.Refresh();
				}
			}
			break;
		}
	}

	protected override void OnStart () {
		base.OnStart ();
	}

	public override bool BeginClose () {
		return base.BeginClose ();
	}
	
	public override void Close () {
		base.Close ();
	}

	public static void UnlockChar (int id) {
		allSet (false, 0, id);
	}

	public static void SelectChar (int id) {
		allSet (false, 1, id);
	}

	public static void UpgradeChar (int id) {
		allSet (false, 2, id);
	}

	public static void OnceFullLevel (int id) {
		allSet (false, 3, id);
	}

	public static void ToUpgradeChar (int id) {
		WindowManager.GetInstance().OpenWindow(Config.WindowKey.ROLE_INFO, 
			new ArrayList() {id}, true);
	}

	public static void ShowSkillChar (int id) {
		WindowManager.GetInstance().OpenWindow(Config.WindowKey.SHOW_CHAR_SKILL, 
			new ArrayList() {id}, true);
	}

	public static void UnlockDoraemon (int id) {
		allSet (true, 0, id);
	}
	
	public static void SelectDoraemon (int id) {
		allSet (true, 1, id);
	}
	
	public static void UpgradeDoraemon (int id) {
		allSet (true, 2, id);
	}
	
	public static void DoraFullLevel (int id) {
		allSet (true, 3, id);
	}

	public static void ToUpgradeDoraemon (int id) {
		WindowManager.GetInstance().OpenWindow(Config.WindowKey.DORAEMON_INFO, 
			new ArrayList() {id}, true);
	}

	public static void ShowSkillDoraemon (int id) {
		WindowManager.GetInstance().OpenWindow(Config.WindowKey.SHOW_DORAEMOND_SKILL, 
			new ArrayList() {id}, true);
	}

	private static void allSet (bool dora, int index, int id) {
		WindowManager wMgr = WindowManager.GetInstance();
		SourcesManager sources = SourcesManager.Instance;
		RoleWindow rw = null;
		RoleInfoCard ric = null;
		if (dora) {
			rw = wMgr.GetWindow(Config.WindowKey.DORAEMOND) as RoleWindow;
			ric = wMgr.GetWindow (Config.WindowKey.DORAEMON_INFO) as RoleInfoCard;
		}
		else {
			rw = wMgr.GetWindow(Config.WindowKey.ROLE) as RoleWindow;
			ric = wMgr.GetWindow (Config.WindowKey.ROLE_INFO) as RoleInfoCard;
		}

		// Without the list window, only unlock and select take effect, directly in SourcesManager;
		// indices 2 and 3 do nothing here.
		if (rw==null) {
			switch (index) {
			case 0:
				if (dora) {
					sources.UnlockDoraemon((ushort)id);
					Main state = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
					if (state!=null) {
						state.doraemon_red_mark.gameObject.SetActive(true);
						state.doraemon_red_mark.Refresh();
					}
				}
				else {
					sources.UnlockRole((ushort)id);
				}
				break;
			case 1:
				if (dora) {
					sources.ChangeDoraemon ((ushort)id);
				}
				else {
					sources.ChangeRole ((short)id);
				}
				break;
			}
			return;
		}
		

		Config.WINDOW_CARD_TYPE type = rw.list.type;
		bool hold = false;
		switch (type) {
		case Config.WINDOW_CARD_TYPE.CHAR:
		case Config.WINDOW_CARD_TYPE.CHAR_FACE:
			hold = SourcesManager.Instance.GetRoleHold((ushort)id);
			break;
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			hold = SourcesManager.Instance.GetDoraemonHold((ushort)id);
			break;
		}
		// Unlock needs an unowned id and every other action needs an owned one; otherwise allSet
		// returns with nothing changed.
		if (index<1) {
			if (hold) {		
				return;
			}
		}
		else {
			if (!hold) {
				return;
			}
		}
		// Level-up effects play on the info card before the list items change data.
		if (ric!=null) {
			if (index==2 || index==3) {
				ric.PlayLevelUpAnima(index==3);
			}
		}
		UIListitem[] pool = rw.list.GetItemPool();
		int len = pool.Length;
		switch (type) {
		case Config.WINDOW_CARD_TYPE.CHAR_FACE:
			for (int i=0; i<len; i++) {
				// This direct cast requires each pooled item to be a RoleItemMin for this list
				// type. The first null slot ends the scan.
				RoleItemMin ri = (RoleItemMin)pool[i];
				if (ri==null) {
					break;
				}
				if (ri.GetID()==id) {
					switch (index) {
					case 0:
						ri.UnLockRole ();
						// Unlocking returns here, skipping the info card refresh below.
						return;
					case 1:
						ri.SelectState();
						break;
					case 2:
						ri.Upgrade();
						break;
					case 3:
						ri.FullLevel();
						break;
					}
				}
			}
			break;
		case Config.WINDOW_CARD_TYPE.CHAR:
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			for (int i=0; i<len; i++) {			
				RoleItem ri = (RoleItem)pool[i];
				if (ri==null) {
					break;
				}
				if (ri.GetID()==id) {
					switch (index) {
					case 0:
						ri.UnLockRole ();
						return;
					case 1:
						ri.SelectState();
						// For select the scan continues, so each other card is switched to
						// standby.
						continue;
					case 2:
						ri.Upgrade();
						break;
					case 3:
						ri.FullLevel();
						break;
					}
				}
				else {
					if (index==1) {
						ri.StanbyState();
					}
				}
			}
			break;
		}
		// Reached after each scan that did not unlock an item.
		if (ric != null) {
			ric.Refresh();
		}
	}
};
