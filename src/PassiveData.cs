/// <summary>
/// One passive of AuraManager's tables, set in the inspector.
/// </summary>
[System.Serializable]
public class PassiveData
{
}
