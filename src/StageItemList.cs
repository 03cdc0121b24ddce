/// <summary>
/// List of 8 stage item rows showing up to 10 lines; each row's index becomes its StageItemItem id.
/// </summary>
public class StageItemList : UIList
{
    void Start()
    {
        list_showline_max = 10;
        total = 8;
        Init();
        InitData();
    }

    public void InitData()
    {
        base.InitData();
    }

    public override void ResetItem(UIListitem item, int index)
    {
        ((StageItemItem)item).ResetData(index);
    }

}
