/// <summary>
/// The rows of the Chengjiu file, read from its Data list.
/// </summary>
public class ChengjiuConfigTable : ConfigTable<ChengjiuConfig>
{
}
