/// <summary>
/// Slots of GameCharacter.powerStateArray that MGameFlow reads, numbered as in PowerState:
/// Unbeattable ignores obstacle and lag damage, Rush ignores HP reaching zero.
/// </summary>
public enum RolePowerType
{
	Unbeattable = 0,
	Rush = 1
}
