/*
 * Stage item window that slides horizontally with a 0.3 second tween. Show moves it 800 units
 * right of the configured upgrade position, and Hide moves it back onto that position. UpgradeItem
 * acts only when the current window is of this type, and upgrades the first pooled row that shows
 * the given id.
 */
using UnityEngine;
using Holoville.HOTween;

public class StageItemWindow : Window
{
    public UIList list;
    private Transform win_transform;
    protected override void OnStart()
    {
        base.OnStart();
        win_transform = transform;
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

    public void Show()
    {
        HOTween.To(win_transform, 0.3f, new TweenParms().Prop("localPosition", Config.Instance.upgrade_item_pos + Vector3.right * 800 ));
    }

    public void Hide()
    {
        HOTween.To(win_transform, 0.3f, new TweenParms().Prop("localPosition", Config.Instance.upgrade_item_pos ));
    }

    public static void UpgradeItem(ushort id)
    {
        StageItemWindow sw = WindowManager.GetInstance().GetCurrentWindowInstance() as StageItemWindow;
        if (sw != null)
        {
            UIListitem[] items = sw.list.GetItemPool();
            int length = items.Length;
            for (int i = 0; i < length; i++)
            {
                // Only rows in the pool are searched, so if none of them shows the id, nothing is
                // upgraded.
                StageItemItem item = (StageItemItem)items[i];
                if (item.GetID() == id)
                {
                    item.Upgrade();
                    break;
                }
            }

        }
    }
}
