using UnityEngine;

public class Buff_ScudDash : Buff_Dash
{
	public Effect	speedLine;
	private Effect	effect_Line;
	
	protected override void _ActiveBuffImpl ()
	{
		base._ActiveBuffImpl ();
		role.ScudEntet (0);
		MGameMain main = MGameMain.GetInstance ();
		// Shake lasts half a second past the buff so it outlives the dash.
		main.ShakeScreen (Duration + 0.5f);
		
		main.effect_Widescreen.StartEffect ();
		
		if (speedLine != null) {
			effect_Line = ObjectFactory.CreateObject (speedLine, main.effectLayer) as Effect;
			// Speed line sits at a fixed local position on the effect layer.
			effect_Line.CacheTranform.localPosition = new Vector2 (1136, 320);
			effect_Line.StartEffect ();
		}
	}	
	
	protected override void _ClearBuff ()
	{
		MGameMain.GetInstance ().effect_Widescreen.OverEffect ();
		
		role.ScudExit ();
		
		// effect_Line is only created when speedLine is set, so it may be null here when that prefab
		// was not assigned.
		if (effect_Line != null) {
			effect_Line.OverEffect ();
			effect_Line = null;
		}
		
		base._ClearBuff ();
	}
    
}
