/*
 * Handles a role panel. CharCmd is the confirm-box callback: it spends coins or diamonds to unlock
 * or upgrade a role, or buys a one-shot full level through the purchase script, then refreshes the
 * fund display and passes the change to RoleWindow. CharWindow checks the role window's
 * "showing_role_id" parameter every frame. Whenever the shown role, its level or its held state
 * changes, it rebuilds the panel by giving that role id to each auto-set widget and refreshing it.
 * The two classes share no fields and meet only through SourcesManager state, which CharCmd
 * changes and CharWindow's Update notices.
 */
using UnityEngine;

public class CharCmd : AlertBoxMessageCallBack
{
    AutoSetButtonLogic.COMMAND cmd;
    ushort id;
    /// <summary>
    /// Purchase id passed to IPAScript.Buy for the full-level command; the purchase callback treats
    /// a result of 0 as success.
    /// </summary>
    int mm_id = 1;
    public CharCmd(AutoSetButtonLogic.COMMAND cmd, ushort id)
    {
        this.cmd = cmd;
        this.id = id;
    }


    /// <summary>
    /// Only selected == 1 acts; any other value closes without spending. The full-level command
    /// spends nothing here and waits for the purchase callback instead.
    /// </summary>
    public void OnMessage(int selected)
    {
        if (selected == 1)
        {
            switch (cmd)
            {
                case AutoSetButtonLogic.COMMAND.ROLE_UNLOCK:
                    unlock();
                    break;
                case AutoSetButtonLogic.COMMAND.ROLE_UPGRADE:
                    upgrade();
                    break;
                case AutoSetButtonLogic.COMMAND.ROLE_ONEC_FULL_LEVEL:
                    IPAScript.GetInstance().Buy( mm_id , onecFullLevel );
                    break;
            }
        }
    }

    /// <summary>
    /// Called back by the purchase, and a non-zero result ends here with nothing granted. cmd is
    /// set again so upgrade() takes the full-level branch even when this method is reached on an
    /// instance built with another command.
    /// </summary>
    public void onecFullLevel(int result,int prama) {
        if (result != 0)
            return;
        cmd = AutoSetButtonLogic.COMMAND.ROLE_ONEC_FULL_LEVEL;
        upgrade();
    }

    public void unlock()
    {
        SourcesManager sMgr = SourcesManager.Instance;
        // Level 0 is the pre-unlock step, so the unlock price and currency come from the same
        // tables as upgrades. A way of 1 charges coins and any other value charges diamonds.
        int n_cost = sMgr.GetRoleUpgradeWay(id, 0);
        if (n_cost == 1)
        {
            sMgr.UseCoin(sMgr.GetRoleUpgradeNeed(id, 0));
        }
        else
        {
            sMgr.UseDiamond(sMgr.GetRoleUpgradeNeed(id, 0));
        }

        // The fund display is refreshed only when the current state object carries a Main
        // component; the spend happens either way.
        Main main = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
        if (main != null)
        {
            main.RefreshFundUI();
        }

        RoleWindow.UnlockChar(id);
    }

    public void upgrade()
    {
        SourcesManager sMgr = SourcesManager.Instance;
        // The current level picks the price row: a role at level 3 is charged
        // GetRoleUpgradeNeed(id, 3) in the currency given by GetRoleUpgradeWay(id, 3).
        int lv = sMgr.GetRoleLevel(id);
        if (cmd == AutoSetButtonLogic.COMMAND.ROLE_ONEC_FULL_LEVEL)
        {
            // No coins or diamonds are taken on this path, because payment already went through
            // the purchase callback.
            RoleWindow.OnceFullLevel(id);
        }
        else if (cmd == AutoSetButtonLogic.COMMAND.ROLE_UPGRADE)
        {
            int n_cost = sMgr.GetRoleUpgradeWay(id, lv);
            if (n_cost == 1)
            {
                sMgr.UseCoin(sMgr.GetRoleUpgradeNeed(id, lv));
            }
            else
            {
                sMgr.UseDiamond(sMgr.GetRoleUpgradeNeed(id, lv));
            }

            Main main = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
            if (main != null)
            {
                main.RefreshFundUI();
            }
            RoleWindow.UpgradeChar(id);
        }

        
    }
}
public class CharWindow : MonoBehaviour
{
    public GameObject buy_btn;
    public GameObject upgrade_btn;
    public GameObject select_btn;
    public GameObject max_level;

    public SpriteTouchPlay selected_char_anima;
    public AutoSetXNSpriteOnSelectedRole selected_char;
    public AutoSetXNSpriteOnIcon char_skill_icon;
    public AutoSetXNSpriteOnIcon char_quality;
    
    public AutoSetButtonLogic buy_btn_logic;
    public AutoSetButtonLogic upgrade_btn_logic;
    public AutoSetButtonLogic select_btn_logic;
    public AutoSetButtonLogic max_level_btn_logic;
    public AutoSetButtonLogic show_skill_btn_logic;

    public AutoSetLable char_name;
    public AutoSetLable char_description;
    public AutoSetLable char_skill;
    public AutoSetLable char_skill_info;
    public AutoSetLable char_unlock_need;
    public AutoSetLable char_level;
    public AutoSetXNSpriteOnLevel char_curr_lv ;
    public AutoSetXNSpriteOnLevel char_curr_hp ;
    



    private bool _refreshed = false;
    private SourcesManager sMgr;
    private WindowManager wMgr;

    /// <summary>
    /// Last seen role id, level and held flag. Update compares them with SourcesManager to decide
    /// when to rebuild; curr_show_role starts at 0, so the first refresh from Start draws role 0.
    /// </summary>
    private int curr_show_role;
    private int curr_role_lv;
    private bool curr_role_hole;
     

    void Awake()
    {
        sMgr = SourcesManager.Instance;
        wMgr = WindowManager.GetInstance();
    }
	// Use this for initialization
	void Start () {
        refresh();
	}
	
	// Update is called once per frame
	void Update () {
        // Returns early while the role window has no showing_role_id parameter, which leaves the
        // panel as last drawn.
        object showing = wMgr.GetParamaByKey(Config.WindowKey.ROLE, "showing_role_id");
        if (showing == null)
        {
            return;
        }
        ushort role = (ushort)curr_show_role;
        // Convert.ToInt32 accepts the parameter boxed as any numeric type.
        int showing_role = System.Convert.ToInt32(showing);
        
        if(curr_show_role != showing_role || sMgr.GetRoleLevel(role) != curr_role_lv || sMgr.GetRoleHold((ushort)curr_show_role) != curr_role_hole)
        {
            curr_show_role = showing_role;
            curr_role_lv = sMgr.GetRoleLevel(role);
            curr_role_hole = sMgr.GetRoleHold((ushort)curr_show_role);
            refresh();
        }
	}
    void refresh()
    {
        // A held role shows select plus either upgrade or the max-level marker; a role not yet
        // held shows only buy and its unlock cost.
        if (sMgr.GetRoleHold((ushort)curr_show_role))
        {
            buy_btn.SetActive(false);
            select_btn.SetActive(true);
            bool _max_level = sMgr.IsRoleMaxLevel((ushort)curr_show_role);
            max_level.SetActive(_max_level);
            upgrade_btn.SetActive(!_max_level);

            upgrade_btn_logic.arg = curr_show_role;
            select_btn_logic.arg = curr_show_role;
            max_level_btn_logic.arg = curr_show_role;

            // Frame 1 marks the select button when this role is already the selected one, and
            // frame 0 is used otherwise.
            select_btn_logic.GetComponent<XNSprite>().SequenceFrame = (sMgr.GetSelectedRole() == curr_show_role) ? 1 : 0;
        }
        else
        {
            buy_btn.SetActive(true);
            select_btn.SetActive(false);
            upgrade_btn.SetActive(false);
            max_level.SetActive(false);

            buy_btn_logic.arg = curr_show_role;
            
            char_unlock_need.arg = curr_show_role;
            char_unlock_need.Refresh();
        }

        // Each widget reads which role to draw from arg, so arg is set before every Refresh call.
        show_skill_btn_logic.arg = curr_show_role;
        

        char_name.arg = curr_show_role;
        char_name.Refresh();

        char_description.arg = curr_show_role;
        char_description.Refresh();

        char_level.arg = curr_show_role;
        char_level.Refresh();

        char_curr_lv.arg = curr_show_role;
        char_curr_lv.Refresh();

        char_curr_hp.arg = curr_show_role;
        char_curr_hp.Refresh();

        char_skill_icon.arg = curr_show_role;
        char_skill_icon.Refresh();

        char_skill.arg = curr_show_role;
        char_skill.Refresh();

        char_skill_info.arg = curr_show_role;
        char_skill_info.Refresh();

        char_quality.arg = curr_show_role;
        char_quality.Refresh();

        // selected_char gets no arg and redraws from its own source.
        selected_char.Refresh();
    }

    /// <summary>
    /// Switches the preview animation to action index 1; SelectedCharAnima switches it to index 0.
    /// </summary>
    public void UnlockCharAnima()
    {
        selected_char_anima.ChangeActionAt(1);
    }

    public void SelectedCharAnima()
    {
        selected_char_anima.ChangeActionAt(0);
    }
}
