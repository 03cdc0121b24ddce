/// <summary>
/// Plain holder for a run's score, distance and coin count, as ints.
/// </summary>
public class ResultData
{
	public int score;

	public int distance;

	public int coin;
}
