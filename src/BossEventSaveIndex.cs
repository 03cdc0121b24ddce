/*
 * Boss event save slots with implicit values: Point 0, Type 1, Index 2, Delay 3.
 */
using UnityEngine;

public enum BossEventSaveIndex{
	Point = 0,
	Type,
	Index,
	Delay
}
