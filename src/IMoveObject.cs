/// <summary>
/// Scrolled by MGameFlow each frame with the distance the world moved.
/// </summary>
public interface IMoveObject
{
	void Move(float worldMovedDis);
}
