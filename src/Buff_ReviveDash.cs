//复活冲刺Buff

public class Buff_ReviveDash : Buff_Dash
{
	
	protected override void _ActiveBuffImpl ()
	{
		base._ActiveBuffImpl ();
		role.ScudEntet (0);
	}
	
	protected override void _ClearBuff ()
	{
		// Teardown runs in reverse of activation: scud mode ends before the base dash cleanup
		// runs.
		role.ScudExit ();
		
		base._ClearBuff ();
	}
}
