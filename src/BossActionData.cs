/*
 * Plain data holders for a boss: BossAction pairs one attack description with one movement
 * description, and other code fills their public fields.
 */
using UnityEngine;

public class BossAction {
	public BossActtack acttack;
	public BossMove move;
}

public class BossActtack{
	public int bid;
	public bool sametime_acttack;
	public float interval;
	public float delay;
	public float angle;
	public float between;
	public int count;
	public int speed;
}

public class BossMove {
	public int trace;
	public int bid;
	public float atinterval;
	public float usetime;
	public float x;
	public float y;
	public int atspeed;
	public int argi1;
	public int argi2;
	public float argf1;
	public float argf2;
	
	public Vector3[] path;
}
