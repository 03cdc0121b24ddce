/*
 * Window whose lifecycle overrides only forward to the Window base class and add no behavior of
 * their own.
 */
using UnityEngine;

public class MailWindow : Window
{
	protected override void OnStart ()
	{
		base.OnStart ();
	}
	
	public override void Open ()
	{
		base.Open ();
	}
	
	public override bool BeginClose ()
	{
		return base.BeginClose ();
	}
	
	public override void Close ()
	{
		base.Close ();
	}
	
	private void getData(){
		
	}
}
