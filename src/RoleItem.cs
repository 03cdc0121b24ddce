/*
 * List entry for one character or gadget card in a RoleList. ResetData binds an id and reads its
 * hold and max-level state from SourcesManager. It then picks which of the three state_btns is
 * shown and whether the card counts as selected, and passes the id to each bound widget.
 * SelectState, StanbyState, UnLockRole, Upgrade and FullLevel change game data or the card's look
 * in place; RoleWindow.allSet calls them on the item whose id matches. Update copies card_state
 * into the background frame every frame.
 */
using UnityEngine;

public class RoleItem : UIListitem {
	
	/// <summary>
	/// Background frame indices; Update copies card_state into bg.SequenceFrame.
	/// </summary>
	private const int csSelected = 1;
	private const int csStandby = 0;
	
	/// <summary>
	/// Indices into state_btns. bsLock and bsHold are also the only values btn_state takes.
	/// </summary>
	public const int bsLock = 0;
	public const int bsHold = 1;
	public const int bsFullLv = 2;

	public UILabel name;
	public XNSprite role_sp;
	public XNSprite bg;
	public GameObject[] state_btns;
	public GameObject selected_mark;
	public GameObject lock_icon;	

	public AutoSetLable name_lab;
	public AutoSetLable level_lab;
	public AutoSetLable power_lab;
	public AutoSetLable unlock_need_lab;
	public AutoSetLable upgrade_need_lab;
	public AutoSetLable skill_name;

	public AutoSetXNSpriteOnLevel hp_bar;
	public AutoSetXNSpriteOnIcon skill;
	public AutoSetXNSpriteOnIcon quality;

	public AutoSetButtonLogic select_btn;
	public AutoSetButtonLogic buy_btn;
	public AutoSetButtonLogic upground_btn;
	public AutoSetButtonLogic max_lv_btn;
	public AutoSetButtonLogic show_skill_btn;

	public AutoSetFundButtonIcon unlock_btn_them;
	public AutoSetFundButtonIcon upgrade_btn_them;

	public Config.WINDOW_CARD_TYPE type;

	private int id;
	private int card_state;
	private int btn_state;

	private Config cfg;
	private SourcesManager sMgr;

	/// <summary>
	/// Present only while the item is held. It forwards clicks on the card to select_btn's Click
	/// and is removed again when the card becomes locked.
	/// </summary>
	private UIButtonMessage uiBtnMsg;

	void Awake () {
		sMgr = SourcesManager.Instance;
		uiBtnMsg = null;
	}

	void Update () {		
		if (bg.SequenceFrame != card_state) {
			bg.SequenceFrame = card_state;
		}
	}

	/// <summary>
	/// type must be CHAR or DORAEMON here; any other type leaves hold false, so the card is drawn
	/// as locked.
	/// </summary>
	public void ResetData (int id) {
		this.id = id;
		bool max_lv = false;
		bool hold = false;
		switch (type) {
		case Config.WINDOW_CARD_TYPE.CHAR:
			max_lv = sMgr.IsRoleMaxLevel((ushort)id);
			hold = sMgr.GetRoleHold((ushort)id);
			break;
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			max_lv = sMgr.IsDoraemonMaxLevel((ushort)id);
			hold = sMgr.GetDoraemonHold((ushort)id);
			break;
		}
		if (hold) {
			btn_state = bsHold;
			if (max_lv) {
				state_btns[bsFullLv].SetActive(true);
				state_btns[bsHold].SetActive(false);
			}
			else {
				state_btns[bsFullLv].SetActive(false);
				state_btns[bsHold].SetActive(true);
			}
			state_btns[bsLock].SetActive(false);
			switch (type) {
			case Config.WINDOW_CARD_TYPE.CHAR:
				if (sMgr.GetSelectedRole()==id) {
					card_state = csSelected;
				}
				else {
					card_state = csStandby;
				}
				break;
			case Config.WINDOW_CARD_TYPE.DORAEMON:
				if (sMgr.GetSelectedDoraemon()==id) {
					card_state = csSelected;
				}
				else {
					card_state = csStandby;
				}
				break;
			}
			// The guard means a reused item gets no second UIButtonMessage.
			if (uiBtnMsg==null) {				
				uiBtnMsg = gameObject.AddComponent<UIButtonMessage>();
				uiBtnMsg.target = select_btn.gameObject;
				uiBtnMsg.functionName = "Click";
			}
		}
		else {			
			btn_state = bsLock;
			state_btns[bsFullLv].SetActive(false);
			state_btns[bsHold].SetActive(false);
			state_btns[bsLock].SetActive(true);
			card_state = csStandby;
			if (uiBtnMsg!=null) {
				// Locked cards must not forward clicks to select_btn, so the forwarder is
				// destroyed and the field cleared so a later call can add it again.
				Destroy(uiBtnMsg);
				uiBtnMsg = null;
			}
		}

		role_sp.GetComponent<AutoSetXNSpriteOnRole>().arg = id;
		name_lab.arg = id;
		unlock_need_lab.arg = id;
		show_skill_btn.arg = id;
		select_btn.arg = id;
		buy_btn.arg = id;
		upground_btn.arg = id;
		max_lv_btn.arg = id;
		skill_name.arg = id;

		// The widgets below are optional per prefab and are bound only when assigned.
		if (skill != null) {
			skill.arg = id;
		}
		if (hp_bar != null) {
			hp_bar.arg = id;
		}
		if (quality != null) {
			quality.arg = id;
		}
		if (power_lab != null) {
			power_lab.arg = id;
		}
		if (unlock_btn_them != null) {
			unlock_btn_them.arg = id;
		}
		if (upgrade_need_lab != null) {
			upgrade_need_lab.arg = id;
		}
		if (upgrade_btn_them != null) {
			upgrade_btn_them.arg = id;
		}
		if (level_lab != null) {
			level_lab.arg = id;
		}
		// Only the selected card shows and plays the mark.
		if (selected_mark != null) {
			if (card_state==csSelected) {
				selected_mark.SetActive(true);
				selected_mark.GetComponent<XNSprite>().Play ();
			}
			else if (card_state==csStandby) {
				selected_mark.SetActive(false);
			}
		}
		lock_icon.SetActive(!hold);
	}

	public int GetID () {
		return id;
	}

	/// <summary>
	/// Makes this card the active one, tells SourcesManager to switch to its id, then refreshes the
	/// matching widget in the current Main state. Other cards are set to standby by the caller, not
	/// here.
	/// </summary>
	public void SelectState () {
		Main state = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
		card_state = csSelected;		
		switch (type) {
		case Config.WINDOW_CARD_TYPE.CHAR:
			sMgr.ChangeRole((short)id);
			state.role.Refresh ();
			break;
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			sMgr.ChangeDoraemon((ushort)id);
			state.doraemon.Refresh();
			break;
		}
		if (selected_mark != null) {
			selected_mark.SetActive(true);
			selected_mark.GetComponent<XNSprite>().Play ();
		}
	}

	public void StanbyState () {
		card_state = csStandby;
		if (selected_mark != null) {			
			selected_mark.SetActive(false);
		}
	}

	/// <summary>
	/// Unlocks the id in SourcesManager and switches the card to the owned button. Only the
	/// DORAEMON branch recomputes card_state and adds the click forwarder.
	/// </summary>
	public void UnLockRole () {
		switch (type) {
		case Config.WINDOW_CARD_TYPE.CHAR:
			sMgr.UnlockRole((ushort)id);
			break;
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			sMgr.UnlockDoraemon((ushort)id);
			state_btns[bsFullLv].SetActive(false);
			if (sMgr.GetSelectedDoraemon()==id) {
				card_state=1;
			}
			else {
				card_state=0;
			}
			if (uiBtnMsg==null) {				
				uiBtnMsg = gameObject.AddComponent<UIButtonMessage>();
				uiBtnMsg.target = select_btn.gameObject;
				uiBtnMsg.functionName = "Click";
			}
			break;
		}
		btn_state = bsHold;
		state_btns[bsHold].SetActive(true);
		state_btns[bsLock].SetActive(false);
		lock_icon.SetActive(false);
	}

	/// <summary>
	/// Raises the level by one, then refreshes the level-dependent widgets. Once max level is
	/// reached it swaps to the full-level button.
	/// </summary>
	public void Upgrade () {
		bool max_lv = false;
		switch (type) {
		case Config.WINDOW_CARD_TYPE.CHAR:
			sMgr.UpgradeRole((ushort)id, 1);
			max_lv = sMgr.IsRoleMaxLevel((ushort)id);
			break;
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			sMgr.UpgradeDoraemon((ushort)id, 1);
			max_lv = sMgr.IsDoraemonMaxLevel((ushort)id);
			break;
		}		
		hp_bar.Refresh();
		if (level_lab != null) {
			level_lab.Refresh();
		}
		if (power_lab != null) {
			power_lab.Refresh();
		}
		if (max_lv) {
			state_btns[bsFullLv].SetActive(true);
			state_btns[bsHold].SetActive(false);
		}
		if (upgrade_need_lab!=null) {
			upgrade_need_lab.Refresh();
		}
		if (upgrade_btn_them!=null) {
			upgrade_btn_them.Refresh();
		}		
	}

	public void FullLevel () {
		switch (type) {
		case Config.WINDOW_CARD_TYPE.CHAR:
			// Upgrades by the remaining gap. For example, level 2 of max 5 upgrades by 3.
			sMgr.UpgradeRole((ushort)id, (ushort)(sMgr.GetRoleMaxLevel((ushort)id)-sMgr.GetRoleLevel((ushort)id)));
			break;
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			sMgr.UpgradeDoraemon((ushort)id, (ushort)(sMgr.GetDoraemonMaxLevel((ushort)id)-sMgr.GetDoraemonLevel((ushort)id)));
			break;
		}		
		hp_bar.Refresh();
		if (level_lab != null) {
			level_lab.Refresh();
		}
		if (power_lab != null) {
			power_lab.Refresh();
		}
		state_btns[bsFullLv].SetActive(true);
		state_btns[bsHold].SetActive(false);
		if (upgrade_need_lab!=null) {
			upgrade_need_lab.Refresh();
		}
		if (upgrade_btn_them!=null) {
			upgrade_btn_them.Refresh();
		}		
	}

	/// <summary>
	/// Returns bsLock or bsHold, whichever ResetData or UnLockRole last set.
	/// </summary>
	public int GetButtonState () {
		return btn_state;
	}
}
