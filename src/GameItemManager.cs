public class GameItemManager 
{
    /// <summary>
    /// Clones the item prefab for saveid under the element layer and stamps the new item with the
    /// id registered for that order.
    /// </summary>
    public static ItemBase CtreateItemFromRuntime(MGameMain gameMain, int saveid)
    {
        ItemBase gizmo = gameMain.resourcesLoader.GetItemPrefab( saveid);
        ItemBase item = (ItemBase)ObjectFactory.CreateObject(gizmo, gameMain.elementLayer);
        item.itemID = GameIdManager.itemOrderToID[saveid];
        gizmo = null;

        return item;
    }
}
