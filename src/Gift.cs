/*
 * Builds the set of gift IDs that may still be offered and passes it to
 * SourcesManager.DownLoadGift. For each gift name it reads the gift's ID and purchase limit from
 * config and its purchase count from saved data.
 */
using System.Collections.Generic;
using static Config;

public class Gift
{
    public Gift()
    {

    }

    public static int[] spriteframe = new[] { 4, 5, 0, 6, 2, 3, 1 };
    public static readonly Gift Instance = new Gift();

    public void LoadData()
    {
        Dictionary<string, int> all_can_show = new Dictionary<string, int>();
        SourcesManager mgr = SourcesManager.Instance;
        int total = mgr.gift_name.Length;

        for (int i = 0; i < total; i++)
        {
            string name = mgr.gift_name[i];
            string id_key = "gift_" + name;
            int id = (int)Configer.GetConfig(id_key + "_ID.i");
            int input_need = (int)Configer.GetConfig(id_key + "_购买数.i");
            string have_own = "active_己入手礼包_" + name;
            short buy_count = (short)DataRWiter.GetData(have_own);
            // A limit of 0 never excludes a gift. Otherwise a gift bought as often as its limit
            // allows, such as 2 of 2, is left out.
            if (input_need != 0 && buy_count >= input_need)
            {
                continue;
            }
            // Dictionary.Add throws if two gifts share the same ID.
            all_can_show.Add(id.ToString(), id);
        }

        mgr.DownLoadGift(all_can_show);
    }
}
