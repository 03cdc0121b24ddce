/*
 * Holds the alert-box handlers and the list row for stage items. OnceItemCmd buys its item when
 * option 1 is picked, charging the shop price in coins, refreshing Main's fund display and
 * recording the purchase. StageItemItem shows one item by id. A level of 5 or more counts as the
 * maximum and swaps the upgrade button for the max marker.
 */
using UnityEngine;

public class OnceItemCmd : AlertBoxMessageCallBack
{
    private ushort id;
    public OnceItemCmd(ushort id)
    {
        this.id = id;
    }

    public void OnMessage(int selected)
    {
        if (selected == 1)
        {
            buy();
        }
    }

    public void buy()
    {
        SourcesManager sMgr = SourcesManager.Instance;
        Main m = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
        sMgr.UseCoin(sMgr.GetShopItemPrice(id));
        m.RefreshFundUI();
        Shop.BuyItem(id);
    }
}

public class StageItemCmd : AlertBoxMessageCallBack
{
    private ushort id;
    public StageItemCmd(ushort id)
    {
        this.id = id;
    }

    public void OnMessage(int selected)
    {
        if (selected == 1)
        {
            upgrade();
        }
    }

    public void upgrade()
    {
        WindowManager wMgr = WindowManager.GetInstance();
        SourcesManager sMgr = SourcesManager.Instance;
        Config cfg = Config.Instance;
    }
}

public class StageItemItem : UIListitem
{
    public XNSprite name;
    public XNSprite bg;
    public XNSprite item_sp;
    public AutoSetLable price;
    public AutoSetLable description;
    public AutoSetButtonLogic upground_btn;
    public AutoSetLable level;
    public GameObject maxlv;

    private int id;
    private Config cfg;
    private SourcesManager sMgr;
    void Start()
    {
        refresh();
    }

    void Update()
    {
        // The name frame is the id itself and is checked every frame, so a reused row follows its
        // new id.
        if (name.SequenceFrame != id)
        {
            name.SequenceFrame = id;
        }
    }

    public void ResetData(int id)
    {
        this.id = id;
        sMgr = SourcesManager.Instance;
        item_sp.GetComponent<AutoSetXNSpriteOnIcon>().arg = id;
        level.arg = id;
        price.arg = id;
        upground_btn.arg = id;
        description.arg = id;

        // Invoke finds the method by name and runs it 0.05 seconds later, so renaming
        // setBackground stops the background from being set.
        Invoke("setBackground", 0.05f);
    }

    void setBackground()
    {
        // Ids 0 and 1 get action 57 with dark red description text; all other ids get action 56
        // with white text.
        if (id < 2)
        {
            bg.Action = 57;
            bg.SequenceFrame = 1;
            description.value.color = new Color32(125, 4, 4, 255);
        }
        else
        {
            bg.Action = 56;
            bg.SequenceFrame = 1;
            description.value.color = Color.white;
        }

        refresh();
    }

    public int GetID()
    {
        return id;
    }

    public void Upgrade()
    {
        sMgr.UpgradeStageItem((ushort)id, 1);
        refresh();
    }

    void refresh()
    {
        item_sp.GetComponent<AutoSetXNSpriteOnIcon>().Refresh();
        level.Refresh();
        price.Refresh();
        description.Refresh();
        bool ismax = sMgr.GetStageItemLevel((ushort)id) >= 5;
        maxlv.SetActive(ismax);
        upground_btn.gameObject.SetActive(!ismax);
    }
}
