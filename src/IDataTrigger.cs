/// <summary>
/// Told by DataRWiter.SetData of each change to the saved data.
/// </summary>
public interface IDataTrigger
{
	void onDataChange(string key, object before, object after);
}
