/// <summary>
/// Reads the buff file's JSON into a BuffConfigTable and finds rows by Id.
/// </summary>
public class BuffDataBase : ConfigDataBase<BuffConfigTable, BuffConfig>
{
}
