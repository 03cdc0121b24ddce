public class GameItemManager 
{
    /// <summary>
    /// Clones the item prefab for saveid under the element layer and stamps the new item with that
    /// id.
    /// </summary>
    public static ItemBase CtreateItemFromRuntime(MGameMain gameMain, int saveid)
    {
        ItemBase gizmo = gameMain.resourcesLoader.GetItemPrefab( saveid);
        ItemBase item = (ItemBase)ObjectFactory.CreateObject(gizmo, gameMain.elementLayer);
        item.itemIndex = saveid;
        gizmo = null;

        return item;
    }
}
