/*
 * Lists the gifts for the promotion window. Refresh keeps only the gift IDs found in
 * GiftRefreshConfig's promotion list, in SourcesManager's order, storing keys in a parallel list.
 * It then builds the rows through UIList and calls onLoadedCallBack.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftList : UIList
{

    public delegate void CallBack();
    public CallBack onLoadedCallBack;

    List<int> gifts_id;
    List<string> gifts_key;

    void Start()
    {
        
    }

    public void InitData()
    {
        base.InitData();
    }

    /// <summary>
    /// index is both the row position and the index into the parallel ID and key lists.
    /// </summary>
    public override void ResetItem(UIListitem item, int index)
    {
        ((GiftItem)item).ResetData(index, gifts_id[index], gifts_key[index]);
    }

    public int GetGiftID(int index)
    {
        return gifts_id[index];
    }

    public void Refresh()
    {
        SourcesManager mgr = SourcesManager.Instance;
        list_showline_max = 8;
        gifts_id = new List<int>();
        gifts_key = new List<string>();
        string[] keys = mgr.GetGiftKey();
        int[] ids = mgr.GetGiftID();
        List<int> total_to_show = GiftRefreshConfig.Single.gift_show_in_promotion;
        int len = ids.Length;
        // IDs and keys are paired by position, so the key array must be at least as long as the ID
        // array.
        for (int i = 0; i < len; i++)
        {
            if (total_to_show.Contains(ids[i]))
            {
                gifts_id.Add(ids[i]);
                gifts_key.Add(keys[i]);
            }
        }

        total = gifts_id.Count;

        // Rows are built only when at least one gift passes the filter. The callback runs either
        // way, including for an empty list.
        if (total > 0)
        {
            Init();
            InitData();
        }

        if (onLoadedCallBack != null)
        {
            onLoadedCallBack();
        }
    }
}
