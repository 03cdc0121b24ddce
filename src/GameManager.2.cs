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
    Diamond
}
public enum MGameState
{
    normal,
    bounstime,
}
