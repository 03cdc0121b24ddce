/*
 * A window with no behaviour of its own: every override passes straight through to the Window base
 * implementation.
 */
using UnityEngine;
using System.Collections;

public class QAndAWindow : Window {

	
	protected override void OnStart () {
		base.OnStart ();
	}

	public override void Open () {
		base.Open ();
	}
	
	public override void Open (ArrayList parmas) {
		base.Open (parmas);
	}
	
	public override bool BeginClose () {
		return base.BeginClose ();
	}
	
	public override void Close () {
		base.Close ();
	}



}
