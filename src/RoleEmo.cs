/// <summary>
/// The face PguiEmo shows, in the order of its action id fields.
/// </summary>
public enum RoleEmo
{
	Normal,
	Jump,
	DoubleJump,
	Die,
	Dash,
	Hurt,
	Slice
}
