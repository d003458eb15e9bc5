/// <summary>
/// Reads the Level file's JSON into its table and finds rows by Id.
/// </summary>
public class LevelDataBase : ConfigDataBase<LevelConfigTable, LevelConfig>
{
}
