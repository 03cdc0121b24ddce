/*
 * Data shapes for stage configuration. A StageConfig holds per-phase enemy waves, timed item drops
 * and a scroll speed, and each wave lists its EnemyDis entries along with the with array passed to
 * every enemy it creates.
 */
using UnityEngine;
using System.Collections.Generic;


public class EnemyBash
{
	public EnemyDis[] enemys;
	public int[] with;
}

public class EnemyDis
{
	public int  json_id;
	public int  move_trace_id;
	public int  ai;
	public int  recycle_move;
	public int  offset_x;
	public int  offset_y;
	public bool lock_player;
	
	public float ac_delay;
	public int ac_count;
	
	public float interval;
	public int count;
	public float gap;
	
	public int hp;
	public int pow;
	
	/// <summary>
	/// EnemyEmitter treats any value of 0 or more as a boss entry, so the default of -1 marks a
	/// normal enemy.
	/// </summary>
	public int boss_id = -1;
	
	public EnemyMove[] move;
	public float[] timeline;
}

public class ItemDis{
	public int id;
	public int y;
	public int count;
	public float interval;
}

public class StageConfig{
	public int scroll_spd;
	public EnemyBash[] bash;
	public ItemDis[] items;
	public List<int> boss_mark;
}
