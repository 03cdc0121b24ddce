/*
 * Compact character entry for the CHAR_FACE list type. Update picks the background frame every
 * frame: 2 plus the selected marker for the role SourcesManager reports as selected, 1 for the
 * role stored under SHOWING_ROLE in the ROLE window's parameters, and 0 otherwise. Upgrade,
 * FullLevel and SelectState act only on held roles. UnLockRole and SelectState also trigger
 * animations on the RoleWindow's CharWindow subform.
 */
using UnityEngine;

public class RoleItemMin : UIListitem {

	public const string SHOWING_ROLE = "showing_role_id";

	public AutoSetXNSpriteOnRole pChar;
	public AutoSetButtonLogic selectChar;
	public XNSprite bg;
	public GameObject selected;

	[HideInInspector]
	public int bg_index;

	private SourcesManager sMgr;
	private WindowManager wMgr;
	private int id;

	void Awake () {
		sMgr = SourcesManager.Instance;
		wMgr = WindowManager.GetInstance();
	}

	void Update () {
		if (pChar.arg == sMgr.GetSelectedRole()) {
			if (bg.SequenceFrame != 2) {
				bg.SequenceFrame = 2;
				selected.SetActive(true);
			}
		}
		else {
			object obj = wMgr.GetParamaByKey(Config.WindowKey.ROLE, SHOWING_ROLE);
			// With no showing id stored, the frame and the marker are left as they were.
			if (obj==null) {
				return;
			}
			if (pChar.arg == System.Convert.ToInt32(obj)) {
				if (bg.SequenceFrame != 1) {
					bg.SequenceFrame = 1;
				}
			}
			else {
				if (bg.SequenceFrame != 0) {
					bg.SequenceFrame = 0;
				}
			}
			selected.SetActive(false);
		}
	}

	public void ResetData (int id) {
		this.id = id;
		pChar.arg = id;
		selectChar.arg = id;
	}

	public int GetID () {
		return id;
	}

	public void UnLockRole () {
		sMgr.UnlockRole((ushort)id);
		// GetComponent returns null when the current window is not a RoleWindow, which skips the
		// animation.
		RoleWindow rw = WindowManager.GetInstance().GetCurrentWindowInstance().GetComponent<RoleWindow>();
		if (rw!=null) {
			CharWindow char_w = rw.subform.GetComponent<CharWindow>();
			char_w.UnlockCharAnima();
		}
	}

	public void Upgrade () {
		if (sMgr.GetRoleHold((ushort)id)) {
			sMgr.UpgradeRole((ushort)id, 1);
		}		
	}
	public void FullLevel () {
		if (sMgr.GetRoleHold((ushort)id)) {
			sMgr.UpgradeRole((ushort)id, 
				(ushort)(sMgr.GetRoleMaxLevel((ushort)id)-sMgr.GetRoleLevel((ushort)id)));
		}
	}
	public void SelectState () {
		if (sMgr.GetRoleHold((ushort)id)) {
			Main state = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
			sMgr.ChangeRole((short)id);
			state.role.Refresh ();
			RoleWindow rw = WindowManager.GetInstance().GetCurrentWindowInstance().GetComponent<RoleWindow>();
			if (rw!=null) {
				CharWindow char_w = rw.subform.GetComponent<CharWindow>();
				char_w.SelectedCharAnima();
			}
		}
	}
}
