/// <summary>
/// A boss skill effect started with the skill's loop flag and play speed.
/// </summary>
public interface IBossEffect
{
	void StartEffect(bool loop, float speed);
}
