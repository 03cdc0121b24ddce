/// <summary>
/// Mode a round is played in.
/// </summary>
public enum MGameType
{
    Normal,
    Tutorials,
    MissionMode,
    Try,
    CoinMode,
    Diamond,
    Null        // no mode given: the loader keeps the mode already set
}
public enum MGameState
{
    normal,
    bounstime,
}
