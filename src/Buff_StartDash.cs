/*
 * Checkpoint dash. After the base dash setup it enters scud mode 1, shakes the screen and shows an
 * optional speed line. Clearing exits scud mode and ends the line.
 */
using UnityEngine;

//检查点冲刺
public class Buff_StartDash : Buff_Dash {
    public Effect speedLine;
    Effect effect_Line;

    protected override void _ActiveBuffImpl()
    {
        base._ActiveBuffImpl();
        role.ScudEntet (1);
		MGameMain main = MGameMain.GetInstance ();
		// The shake lasts half a second past the buff, so a 3 s duration shakes for 3.5 s.
		main.ShakeScreen (Duration + 0.5f);
		if (speedLine != null) {
			effect_Line = ObjectFactory.CreateObject (speedLine, main.effectLayer) as Effect;
			effect_Line.CacheTranform.localPosition = new Vector2 (1136, 320);
			effect_Line.StartEffect ();
		}
    }

    protected override void _ClearBuff()
    {
        MGameMain.GetInstance().effect_Widescreen.OverEffect ();
        role.ScudExit();
		
		// effect_Line stays null when no speedLine prefab is set.
		if (effect_Line != null) {
			effect_Line.OverEffect ();
			effect_Line = null;
		}
		
        base._ClearBuff();
    }
}
