/*
 * Dash buff that enters the role's dash state after base activation and exits it before base
 * cleanup.
 */
using UnityEngine;

public class Buff_RoleDash : Buff_Dash
{
	
	protected override void _ActiveBuffImpl ()
	{
		base._ActiveBuffImpl ();
		
		role.DashEnter ();
	}
	
	protected override void _ClearBuff ()
	{
		role.DashExit ();
		
		base._ClearBuff ();
	}
}
