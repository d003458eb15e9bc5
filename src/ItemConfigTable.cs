/// <summary>
/// The rows of the item file, read from its Data list.
/// </summary>
public class ItemConfigTable : ConfigTable<ItemConfig>
{
}
