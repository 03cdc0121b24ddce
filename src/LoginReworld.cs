/*
 * Tracks a daily login streak and its rewards. ComBoDay compares today's date with the stored
 * last-login date, updates the streak count, week number and claim flag, and saves them; its
 * reward list comes from config keys built from the week number and day. LoginReword shows the
 * cycle's cards and greys out days already claimed. On a claim it grants today's reward times a
 * multiplier through RewordDataRefresh, closes itself and opens the SHOW_GET window.
 * RewordDataRefresh turns each (id, count) row into a resource, shop item, role or companion grant
 * according to the id's range.
 */
using System;
using System.Collections;
using UnityEngine;

public class ComBoDay
{

    public ComBoDay() { 
    }
    

	/// <summary>
	/// Returns true on the first run or when today differs from the stored date, after saving the
	/// new streak and setting the claim flag. A second call on the same day clears the flag without
	/// saving and returns false.
	/// </summary>
	public bool aNewDay () {
        DateTime now = DateTime.Now;
        string date = now.ToShortDateString().ToString();
        
        // The result is read as year, month and day at indices 0, 1 and 2. The short date string
        // follows the system culture, so ToDate has to parse that format.
        int[] date_x = TextFormat.ToDate(date);
        int d = date_x[2];
        int m = date_x[1];
        int y = date_x[0];

        byte comboday = 1;
        
        byte t_combo = (byte)DataRWiter.GetData("active_登录_连续日");
        byte t_day = (byte)DataRWiter.GetData("active_登录_日");
        byte t_month = (byte)DataRWiter.GetData("active_登录_月");
        Int16 t_year = (Int16)DataRWiter.GetData("active_登录_年");

        // This is byte arithmetic, so a stored streak of 255 wraps to 0.
        byte next_combo = (byte)(t_combo + 1);
        //新的一天  或是  第一天
        if (t_year == 0)
        {
            // A stored year of 0 means no date has been saved yet. The first login is then
            // claimable, and the streak is written as the stored count plus one.
            DataRWiter.SetData("active_登录_可领取奖励", true);
            

            DataRWiter.SetData("active_登录_连续日", next_combo);
            
            DataRWiter.SetData("active_登录_日", (byte)d);
            DataRWiter.SetData("active_登录_月", (byte)m);
            DataRWiter.SetData("active_登录_年", (short)y);

            DataRWiter.instance.SaveData("active");
            return true;
        }

        // The streak grows only when the last login was exactly the day before, including across a
        // month or year boundary that lands on day 1; any other gap sets comboday to 1.
        if (t_day + 1 == d)
        {
            comboday = next_combo;
        }
        else if (d == 1)
        {
            if (t_month + 1 == m)
            {
                comboday = next_combo;
            }
            else if (m == 1)
            {
                if (t_year + 1 == y)
                {
                    comboday = next_combo;
                }
            }
        }

        // Reached only on a new date; on the same date the stored values stay as they are.
        // Example: stored day 14 with streak 3 and today day 15 of the same month gives comboday
        // 4, which is saved along with today's date.
        if (t_year != y || t_month != m || t_day != d)
        {
            // Once the configured cycle has been finished, for example after the 7th straight day of
            // a 7-day cycle, the next login starts a new week and restarts the streak at 1.
            if (t_combo >= (int)Configer.GetConfig("data_系统_连续登录周期.i"))
            {
                //完成一次登录周期
                comboday = 1;

                // The week counter selects which week's reward table getRewordList and getAword
                // read, so finishing a cycle moves the player on to the next week's rewards.
                int week_count = (int)DataRWiter.GetData("active_登录_周");

                DataRWiter.SetData("active_登录_周", week_count + 1);
            }

            DataRWiter.SetData("active_登录_可领取奖励", true);

            DataRWiter.SetData("active_登录_连续日", comboday);
            
            DataRWiter.SetData("active_登录_日", (byte)d);
            DataRWiter.SetData("active_登录_月", (byte)m);
            DataRWiter.SetData("active_登录_年", (short)y);

            DataRWiter.instance.SaveData("active");
            return true;
        }
        else {
            // Same-day path: the flag is cleared in memory only, because SaveData is not reached
            // here.
            DataRWiter.SetData("active_登录_可领取奖励", false);
        }
        return false;
	}

    public bool todayCanReword()
    {
        return (bool)DataRWiter.GetData("active_登录_可领取奖励");
    }

    public int[,] getRewordList()
    {
        // Row 0 holds day 1. Example: week 2 with a 7-day cycle reads the day 1 to 7 keys under
        // the week-2 prefix into a 7 by 2 array of resource id and count.
        int wk = (int)DataRWiter.GetData("active_登录_周");
        string formatter = "login_第" + wk + "周_第";

        int dc = (int)Configer.GetConfig("data_系统_连续登录周期.i");

        int[,] list = new int[dc,2];
        //fist item src of resource  second item src of count

        for (int i = 0; i < dc; ++i)
        {
            int d = i + 1;
            list[i, 0] = (int)Configer.GetConfig(formatter + d + "天_奖励资源.i");
            list[i,1] = (int)Configer.GetConfig(formatter + d + "天_奖励数量.i");
        }

        return list;
    }

    

    public int Reworded()
    {
        // Clears the claim flag and returns today's zero-based card index, so a streak of 3 gives
        // 2.
        DataRWiter.SetData("active_登录_可领取奖励", false);
        return (int)(byte)DataRWiter.GetData("active_登录_连续日") - 1;
    }
}


/// <summary>
/// Window showing the cycle's reward cards. can_get_aword, reword_list and day_num are set from
/// outside before OnStart, and reword_list needs at least as many rows as there are cards.
/// </summary>
public class LoginReword: Window
{
    public bool can_get_aword;
    public int[,] reword_list;
    public GameObject can_get_aword_btn;
    public GameObject exit_btn;
    public XNSprite[] reword_card;
    public XNSprite[] reword_card_bg;
    public UILabel[] reword_count;

    private int kind;

    /// <summary>
    /// Zero-based index of today's card, shared by all instances. Update indexes the card arrays
    /// with it, so it must hold a valid card index while the window runs.
    /// </summary>
    public static int day_num = -1;

    protected override void OnStart()
    {
        base.OnStart();

        can_get_aword_btn.SetActive (can_get_aword);
        exit_btn.SetActive(!can_get_aword);

        kind = reword_card.Length;
        for (int i = 0; i < kind; ++i)
        {

            reword_card[i].Action = reword_list[i, 0];
            reword_count[i].text = string.Format("x{0}", reword_list[i, 1].ToString());

            // Cards before today always read as claimed. Today's card reads as claimed only once
            // its reward has been taken.
            if ( i == day_num)
            {
                if (!can_get_aword)
                {
                    reword_count[i].text = "己领取";
                    reword_card_bg[i].color = new Color(0.6f, 0.6f, 0.6f);
                }
            }else if (i < day_num)
            {
                reword_count[i].text = "己领取";
                reword_card_bg[i].color = new Color(0.6f, 0.6f, 0.6f);
            }
        }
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

    public void Update()
    {
        // Puts today's card background back on a fixed action and frame each frame, overriding any
        // change made elsewhere.
        if (reword_card_bg[day_num].Action != 52 || reword_card_bg[day_num].SequenceFrame != 1)
        {
            reword_card_bg[day_num].Action = 52;
            reword_card_bg[day_num].SequenceFrame = 1;
        }
    }

    /// <summary>
    /// mulpitle scales only the count: a configured count of 50 with a multiplier of 2 grants 100.
    /// </summary>
    void getAword(int mulpitle)
    {
        can_get_aword = false;
        can_get_aword_btn.SetActive( can_get_aword );
        exit_btn.SetActive(!can_get_aword);
        reword_count[day_num].text = "己领取";

        int weekCount = (int)DataRWiter.GetData("active_登录_周");

        string format = "login_第"+weekCount+"周_第";

        int SourceIndex = (int)Configer.GetConfig(format + (day_num+1) + "天_奖励资源.i");
        int SourceCount = (int)Configer.GetConfig(format + (day_num + 1) + "天_奖励数量.i") * mulpitle;

        RewordDataRefresh.Execute(new[,] { { SourceIndex, SourceCount } });

        Main main = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
        if (main != null)
        {
            main.RefreshFundUI();
            main.RefreshEnergyVisi();
            main.RefreshShop();
        }

        WindowManager.GetInstance().CloseWindow(false);
        // The list uses ShowGetWindow's format of one entry followed by its resource id and count.
        // The window opens after a 0.5 second wait.
        WindowManager.GetInstance().OpenWindowWait(Config.WindowKey.SHOW_GET, new ArrayList { 1, SourceIndex, SourceCount } , 0.5f);
    }

    /// <summary>
    /// Does nothing when the window manager has no LOGIN_REWORD window.
    /// </summary>
    public static void AskGetAword(int mulpitle)
    {
        LoginReword lr = WindowManager.GetInstance().GetWindow(Config.WindowKey.LOGIN_REWORD) as LoginReword;
        if (lr != null)
        {
            lr.getAword(mulpitle);
        }
    }
}

public class RewordDataRefresh
{
    /// <summary>
    /// Each row is (id, count). Ids below 10 add that resource; 10 to 49 buy shop item id-10 with
    /// the count; 50 to 99 unlock role id-50; 100 to 149 unlock companion id-100, which is also
    /// selected when it is the last row. Ids of 150 or more are skipped. Example: id 57 unlocks
    /// role 7.
    /// </summary>
    static public void Execute(int[,] getreowrd)
    {
        SourcesManager sMgr = SourcesManager.Instance;
        int n = getreowrd.GetLength(0);
        for (int i = 0; i < n; ++i)
        {
            int id = getreowrd[i, 0];

            if (id < 10)
            {
                sMgr.AddSource(id, getreowrd[i, 1]);
            }
            else if (id < 50)
            {
                sMgr.BuyShopItem((ushort)(id - 10), (ushort)getreowrd[i, 1]);
            }
            else if (id < 100)
            {
                //char
                sMgr.UnlockRole((ushort)(id - 50));
            }
            else if (id < 150)
            {
                //dora
                RoleWindow.UnlockDoraemon(id - 100);
                if (n == i + 1)
                {
                    RoleWindow.SelectDoraemon(id - 100);
                }
            }
        }
    }
}
