/// <summary>
/// The StageData assets that can fill one stage slot; ABManager loads one of them at random.
/// </summary>
[System.Serializable]
public class StageDataPrefab
{
	public string[] Paths;
}
