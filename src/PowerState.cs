/// <summary>
/// The six slots of GameCharacter.powerStateArray (bit i of a [PowerMask] int is slot i).
/// Slots 3 to 5 are read by number: 3 IsNotDropDie, 4 the load passive's dust, 5 obstacles blown
/// away on touch (ObstacleBase.HitRoleHandle). Slots 0 and 1 are read through RolePowerType.
/// Nothing reads slot 2.
/// </summary>
public enum PowerState
{
	Unbeattable = 0,
	Rush = 1,
	NotDropDie = 3,
	Load = 4,
	BlowObstacle = 5
}
