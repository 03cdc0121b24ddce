/*
 * Detail card for one character or gadget id, opened through the window manager with the id as the
 * first parameter. Open hands that id to each auto-set label, sprite and button so they draw from
 * it. It then shows or hides the upgrade controls depending on whether the id is at max level.
 * Refresh redraws the card after a level change, and PlayLevelUpAnima plays the level-up effects;
 * RoleWindow.allSet calls both after an upgrade.
 */
using UnityEngine;
using System.Collections;

public class RoleInfoCard : Window {

	public AutoSetLable role_name;
	public AutoSetLable role_level;
	public AutoSetLable role_description;
	public AutoSetLable role_full_level_need;
	public AutoSetLable role_upgrade_need;	
	public AutoSetLable skill;

	public AutoSetLable skill_curr_lv_info;
	public AutoSetLable skill_next_lv_info;

	public AutoSetXNSpriteOnRole role;
	public AutoSetXNSpriteOnLevel hp_bar;
	public AutoSetXNSpriteOnLevel lv_bar;

	public AutoSetXNSpriteOnIcon quality;	

	public AutoSetButtonLogic once_full_level_btn;
	public AutoSetButtonLogic upground_btn;
	public AutoSetFundButtonIcon upground_icon;

	public GameObject max_level;

	public GameObject role_feature_next_label;

	public XNSprite[] hp_ef;
	public XNSprite lv_up_ef;

	/// <summary>
	/// Set in the inspector, this chooses whether the role or the gadget max-level checks apply.
	/// CHAR and CHAR_FACE share one branch.
	/// </summary>
	public Config.WINDOW_CARD_TYPE type;
	private int id;

	protected override void OnStart () {
		base.OnStart();
	}
	public void CloseSelf () {
		WindowManager.GetInstance().CloseWindow(false, null, null, 0.0f);
	}
	public override void Open () {
		base.Open();
	}
	public override void Open (ArrayList parmas) {
		base.Open(parmas);
		// The id is cast straight from the first parameter, so callers must pass a boxed int; an
		// empty list throws here.
		id = (int)parmas[0];
		role_name.arg = id;
		role_description.arg = id;
		if (role_level != null) {
			role_level.arg = id;
		}
		role_full_level_need.arg = id;
		role_upgrade_need.arg = id;
		role_full_level_need.arg = id;
		role_upgrade_need.arg = id;
		role.arg = id;		
		lv_bar.arg = id;
		skill.arg = id;
		once_full_level_btn.arg = id;
		upground_btn.arg = id;
		upground_icon.arg = id;
		// Stays false for any type outside the switch, so such cards show the upgrade button and
		// hide the max-level marker.
		bool max_lv = false;
		switch (type) {
		case Config.WINDOW_CARD_TYPE.CHAR:
		case Config.WINDOW_CARD_TYPE.CHAR_FACE:
			hp_bar.arg = id;
			max_lv = SourcesManager.Instance.IsRoleMaxLevel((ushort)id);
			once_full_level_btn.gameObject.SetActive(!max_lv);
			quality.gameObject.SetActive(true);
			quality.arg = id;
			break;
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			max_lv = SourcesManager.Instance.IsDoraemonMaxLevel((ushort)id);
			role_feature_next_label.SetActive(!max_lv);
			break;
		}
		skill_curr_lv_info.arg = id;
		skill_next_lv_info.arg = id;
		skill_next_lv_info.gameObject.SetActive(!max_lv);
		upground_btn.gameObject.SetActive(!max_lv);
		max_level.SetActive(max_lv);
	}
	public override bool BeginClose () {
		return base.BeginClose();
	}
	public override void Close () {
		base.Close();
	}
	public void Refresh () {
		lv_bar.Refresh();
		skill.Refresh();
		if (role_level != null) {
			role_level.Refresh();
		}
		bool max_lv = false;
		switch (type) {
		case Config.WINDOW_CARD_TYPE.CHAR:
		case Config.WINDOW_CARD_TYPE.CHAR_FACE:
			hp_bar.Refresh();
			quality.Refresh();
			max_lv = SourcesManager.Instance.IsRoleMaxLevel((ushort)id);
			break;
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			max_lv = SourcesManager.Instance.IsDoraemonMaxLevel((ushort)id);
			skill_curr_lv_info.Refresh();
			skill_next_lv_info.Refresh();
			role_feature_next_label.SetActive(!max_lv);
			skill_next_lv_info.gameObject.SetActive(!max_lv);
			break;
		}		
		// At max level the upgrade buttons are hidden. Otherwise the two cost labels and the fund
		// icon are redrawn for the current level.
		if (max_lv) {
			once_full_level_btn.gameObject.SetActive(false);
			upground_btn.gameObject.SetActive(false);
			max_level.SetActive(true);
		}
		else {
			role_full_level_need.Refresh();
			role_upgrade_need.Refresh();
			upground_icon.Refresh();
		}
	}
	public void PlayLevelUpAnima (bool fulllevel) {
		switch (type) {
		case Config.WINDOW_CARD_TYPE.CHAR:
		case Config.WINDOW_CARD_TYPE.CHAR_FACE:
			// Index example: an upgrade to level 3 lights hp_ef[2]. A full-level jump with a max
			// level of 5 lights hp_ef[3].
			int hp_index = fulllevel?SourcesManager.Instance.GetRoleMaxLevel((ushort)id)-2:SourcesManager.Instance.GetRoleLevel((ushort)id)-1;
			hp_ef[hp_index].gameObject.SetActive(true);
			hp_ef[hp_index].Play();
			break;
		case Config.WINDOW_CARD_TYPE.DORAEMON:
			break;
		}
		lv_up_ef.gameObject.SetActive(true);
		lv_up_ef.Play();
	}
}
