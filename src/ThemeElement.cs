global using FloorType = ThemeElement;

/// <summary>
/// The kind of a Floor (Floor.FloorType); its readers also name the type FloorType. Every floor is
/// set to Floor, and each reader looks for that kind: the rightmost themed floor on screen.
/// </summary>
public enum ThemeElement
{
	Floor
}
