/// <summary>
/// Reads the Chengjiu file's JSON into its table and finds rows by Id.
/// </summary>
public class ChengjiuDataBase : ConfigDataBase<ChengjiuConfigTable, ChengjiuConfig>
{
}
