/*
 * Dash variant that, unless scud is banned, lifts the player to y 300 at its starting x and enters
 * scud mode. It schedules the pickoff animation so that it ends as Duration ends, then applies the
 * normal dash.
 */
using Holoville.HOTween;
using UnityEngine;

public class Buff_CopterDash : Buff_Dash
{
    private bool scuded;

    protected override void _ActiveBuffImpl()
    {
        role = MGameMain.GetInstance().Player;
        if (!role.IsBanScud)
        {
            HOTween.To(role.CacheTransform, 0.7f, new TweenParms().Prop("localPosition", new Vector3(MGameMain.GetInstance().roleBebinPosition.x, 300)).Ease(EaseType.EaseOutBack));
            role.ScudEntet(2);
            // Example: Duration 8 with a 1.5 s pickoff action starts the pickoff at 6.5 s.
            float overWait = this.Duration - role.GetActionTotleTime(role.pickoffCopterInfo);
            scuded = true;
            role.StartCoroutine(VTools.WaitInvoke(overWait, () =>
            {
                role.PlayPickoffAnimation(null);
            }));
        }
        base._ActiveBuffImpl();
    }

    protected override void _ClearBuff()
    {
        // The flag ensures ScudExit runs only if the scud mode was actually entered on activation.
        if (scuded)
        {
            role.ScudExit();
            scuded = false;
        }
        base._ClearBuff();
    }
}
