/// <summary>
/// Reads the Name file's JSON into its table and finds rows by Id.
/// </summary>
public class NameDataBase : ConfigDataBase<NameConfigTable, NameConfig>
{
}
