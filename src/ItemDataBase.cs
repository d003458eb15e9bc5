/// <summary>
/// Reads the item file's JSON into an ItemConfigTable and finds rows by Id.
/// </summary>
public class ItemDataBase : ConfigDataBase<ItemConfigTable, ItemConfig>
{
}
