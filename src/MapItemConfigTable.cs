/// <summary>
/// The rows of the MapItem file, read from its Data list.
/// </summary>
public class MapItemConfigTable : ConfigTable<MapItemConfig>
{
}
