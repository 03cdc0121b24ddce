/*
 * Spends coins or diamonds to unlock or upgrade a Doraemon companion after the player confirms an
 * alert box, then refreshes the fund display and passes the change to RoleWindow. DoraWindow is a
 * Window whose lifecycle overrides only forward to the base class, and its public fields hold the
 * buttons, sprites and labels for the panel.
 */
using UnityEngine;

public class DoraCmd : AlertBoxMessageCallBack
{
    AutoSetButtonLogic.COMMAND cmd;
    ushort id;
    public DoraCmd(AutoSetButtonLogic.COMMAND cmd,ushort id)
    {
        this.cmd = cmd;
        this.id = id;
    }
     
    
    /// <summary>
    /// Acts only on selected == 1; any other choice, or any command other than unlock or upgrade,
    /// has no effect.
    /// </summary>
    public void OnMessage(int selected)
    {
        if (selected == 1)
        {
            switch (cmd)
            {
                case AutoSetButtonLogic.COMMAND.DORA_UNLOCK:
                    unlock();
                    break;
                case AutoSetButtonLogic.COMMAND.DORA_UPGRADE:
                    upgrade();
                    break;
            }
        }
    }

    public void upbasepower()
    {

    }

    public void unlock()
    {
        SourcesManager sMgr = SourcesManager.Instance;
        // Level 0 gives the unlock price. A way of 1 means coins and any other value means
        // diamonds, the same as the role unlock in CharCmd.
        int n_cost = sMgr.GetDoraemonUpgradeWay(id, 0);
        if (n_cost == 1)
        {
            sMgr.UseCoin(sMgr.GetDoraemonUpgradeNeed(id, 0));
        }
        else
        {
            sMgr.UseDiamond(sMgr.GetDoraemonUpgradeNeed(id, 0));
        }

        Main main = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
        if (main != null)
        {
            main.RefreshFundUI();
        }

        // The new companion is selected right after unlocking, so unlocking also chooses it.
        RoleWindow.UnlockDoraemon(id);

        RoleWindow.SelectDoraemon(id);

    }
    public void upgrade()
    {
        SourcesManager sMgr = SourcesManager.Instance;
        // Price and currency come from the row for the current level, so a companion at level 2 is
        // charged GetDoraemonUpgradeNeed(id, 2).
        int lv = sMgr.GetDoraemonLevel(id);
        int n_cost = sMgr.GetDoraemonUpgradeWay(id, lv);
        if (n_cost == 1)
        {
            sMgr.UseCoin(sMgr.GetDoraemonUpgradeNeed(id,lv));
        }
        else
        {
            sMgr.UseDiamond(sMgr.GetDoraemonUpgradeNeed(id, lv));
        }

        // The fund display is refreshed only when the current state object has a Main component.
        Main main = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
        if (main != null)
        {
            main.RefreshFundUI();
        }
        RoleWindow.UpgradeDoraemon(id);
    }
}

public class DoraWindow : Window
{
    public Transform[] tfs ;
    public Transform select_rect;

    public GameObject buy_btn;
    public GameObject upgrade_btn;
    public GameObject max_level;

    public XNSprite selected_dora;
    public XNSprite upgrade_info;

    public AutoSetButtonLogic buy_btn_logic;
    public AutoSetButtonLogic upgrade_btn_logic;

    public AutoSetXNSpriteOnLevel dora_weapon;
    public AutoSetXNSpriteOnLevel dora_equid;
    public AutoSetXNSpriteOnLevel dora_skill;

    public AutoSetLable dora_name;
    public AutoSetLable dora_unlock_need;
    public AutoSetLable dora_power_base;
    public AutoSetLable dora_super_time_base;
    public AutoSetLable dora_cool_down_base;
    public AutoSetLable dora_power_up;
    public AutoSetLable dora_super_time_up;
    public AutoSetLable dora_cool_down_up;
    public AutoSetLable dora_curr_lv;
    public AutoSetLable dora_next_lv;

    

    ushort _select_dora;
    bool _refreshed = false;
    SourcesManager sMgr;
    Main main;
    protected override void OnStart()
    {
        base.OnStart();
    }
    public override void Open()
    {
        base.Open();
    }
    public override bool BeginClose()
    {
        return base.BeginClose();
    }
    public override void Close()
    {
        base.Close();
    }

    public void UnLockAnima()
    {
    }
}
