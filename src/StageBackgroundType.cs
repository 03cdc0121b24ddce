/// <summary>
/// Which stage set a background belongs to: StageABInfo's normal, coin and diamond modes.
/// </summary>
public enum StageBackgroundType
{
	Normal,
	Coin,
	Diamond
}
