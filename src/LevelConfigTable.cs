/// <summary>
/// The rows of the Level file, read from its Data list.
/// </summary>
public class LevelConfigTable : ConfigTable<LevelConfig>
{
}
