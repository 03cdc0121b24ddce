/// <summary>
/// Stage items by their index in SourcesManager.stage_item_name.
/// </summary>
public enum SourcesManager_Stage_Data_Id
{
	copt = 6 // 竹蜻蜓
}
