/// <summary>
/// Which hit box GameCharacter.GetRectOnWorld gives; Ground is its default.
/// </summary>
public enum RoleHitTestType
{
	Ground,
	Normal,
	SkySTG
}
