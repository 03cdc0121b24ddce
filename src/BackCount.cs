/*
 * Counts down to the next energy point and shows the time left in a label. CheckHeartCount reads
 * the cap and the restore interval from config. If energy is below the cap, getHeart calls
 * dataGetHeart to credit the points earned since the saved timestamp, refreshes the main view and
 * starts a one-second repeating countdown. Each tick of backTimeForHeart lowers heart_time and
 * calls getHeart again when it reaches zero. CheckHeartCount must run first, because it sets sMgr,
 * total_count and get_heart_interval, which the other methods use.
 */
using UnityEngine;

public class BackCount : MonoBehaviour
{
    public GameObject BackCountTips;
    public UILabel BackCountLabel;
    int total_count;
    long heart_time;
    long get_heart_interval;
    SourcesManager sMgr;

    void Start()
    {

    }
    

    /// <summary>
    /// Seconds left until the next point, as last set by getHeart or lowered by backTimeForHeart.
    /// </summary>
    public long CurrentBackCountTime()
    {
        return heart_time;
    }

    public void CheckHeartCount()
    {
        sMgr = SourcesManager.Instance;
        total_count = (int)Configer.GetConfig("data_系统_豆沙包回复界限.i");
        get_heart_interval = (int)(float)Configer.GetConfig("data_系统_豆沙包回复时间.f");

        if (sMgr.GetEnergy() >= total_count)
        {
            BackCountTips.SetActive(false);
        }
        else
        {
           getHeart();
        }

    }

    public void ShowBackTimeForHeart()
    {
        // Cancelling first keeps repeated calls from stacking timers, which would count down more
        // than once per second.
        CancelInvoke("backTimeForHeart");
        InvokeRepeating("backTimeForHeart", 1f, 1f);
        BackCountTips.SetActive(true);
    }

    private void getHeart()
    {
        long _interval = dataGetHeart();

        Main main = StateManager.GetInstance().GetCurrentStateContent().GetComponent<Main>();
        main.RefreshEnergyVisi();

        if (sMgr.GetEnergy() >= total_count)
        {
            CancelInvoke("backTimeForHeart");
            BackCountTips.SetActive(false);
        }
        else
        {
            heart_time = (uint)_interval;
            ShowBackTimeForHeart();
        }
       

    }

    void backTimeForHeart()
    {
        // At the cap the repeating call keeps firing but changes nothing, so the label stays
        // frozen.
        if (sMgr.GetEnergy() >= total_count)
        {
            return;
        }


        // If the saved timestamp is later than the clock, dataGetHeart returns more than one
        // interval; this clamps the countdown to a single interval.
        if(heart_time > get_heart_interval) heart_time = get_heart_interval;

        heart_time--;

        // At zero, getHeart credits the point and resets heart_time to the time left toward the
        // next point, or stops the timer at the cap.
        if (heart_time <= 0) 
        {
            getHeart();
        }

        BackCountLabel.text = TextFormat.ToTimeSecond((int)heart_time);
    }

    /// <summary>
    /// Converts the seconds since the saved timestamp into whole points and returns seconds until
    /// the next one. With a 600 s interval, cap 5, energy 3 and 1300 s elapsed: addc = 2, which
    /// reaches the cap, so the timestamp becomes now, dif = 600 and the result is 0.
    /// </summary>
    long dataGetHeart()
    {
        long preTicks = (long)DataRWiter.GetData("bctdr_回复");
        System.DateTime current = System.DateTime.Now;
        long dif = (current.Ticks - preTicks) / System.TimeSpan.TicksPerSecond;
        int currenthright = (int)sMgr.GetEnergy();

        int addc = 0;

        if (sMgr.GetEnergy() < total_count && dif >= get_heart_interval)
        {
            addc = Mathf.FloorToInt(dif / get_heart_interval);

            // Trims the award so energy lands exactly on total_count and never above it.
            if (addc + currenthright >= total_count) addc = total_count - currenthright;

            // 700 s elapsed gives dif = 700 - 600 = 100 s passed toward the next point; the saved
            // time below moves by whole intervals only, so that progress is kept.
            if (currenthright + addc < total_count) dif = dif - addc * get_heart_interval;
            else dif = get_heart_interval;

            DataRWiter.SetData("bctdr_回复", currenthright + addc < total_count ? preTicks + addc * get_heart_interval * System.TimeSpan.TicksPerSecond : current.Ticks);
        }

        if (addc > 0)
        {
            sMgr.AddSource((int)SourcesManager.GoodKind.EnergyPack, addc);
        }

        // Saves even when no point was added.
        DataRWiter.instance.SaveData("bctdr");
        return get_heart_interval - dif;
    }

        
}
