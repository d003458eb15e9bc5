/// <summary>
/// The rows of the buff file, read from its Data list.
/// </summary>
public class BuffConfigTable : ConfigTable<BuffConfig>
{
}
