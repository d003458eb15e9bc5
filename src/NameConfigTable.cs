/// <summary>
/// The rows of the Name file, read from its Data list.
/// </summary>
public class NameConfigTable : ConfigTable<NameConfig>
{
}
