using UnityEngine;



public class DoraActtackLevel {
	public int effect;	//attack effect
	public int power;	//(single) attack power
	/// <summary>
	/// Used only for the attack power setting.
	/// </summary>
	public float super_time; //only attack power
	public float cool_down; //only attack power
	public float delay; // se interval
	public int speed;	//bullet speed
}
