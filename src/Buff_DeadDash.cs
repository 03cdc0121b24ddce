/// <summary>
/// Dash variant that shakes the screen for Duration plus 0.5 s when it starts, and tells the main
/// game that the dead dash is over before the normal dash clean-up runs.
/// </summary>
public class Buff_DeadDash : Buff_Dash
{
    protected override void _ActiveBuffImpl()
    {
        base._ActiveBuffImpl();
        MGameMain g = MGameMain.GetInstance();
        g.ShakeScreen(Duration + 0.5f);
    }

    protected override void _ClearBuff()
    {
        MGameMain.GetInstance().PlayerDeadDashOver();
        base._ClearBuff();
    }
}
