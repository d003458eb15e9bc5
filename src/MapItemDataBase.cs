/// <summary>
/// Reads the MapItem file's JSON into its table and finds rows by Id.
/// </summary>
public class MapItemDataBase : ConfigDataBase<MapItemConfigTable, MapItemConfig>
{
}
