/// <summary>
/// Told the fight's load progress and its end; MainTest and GameLoader implement it.
/// </summary>
public interface IMGameLoader
{
	void MGameLoeading(float progress);
	void MGameLoadOver();
}
