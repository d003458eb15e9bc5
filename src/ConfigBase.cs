/// <summary>
/// A row of a config table, found by its Id.
/// </summary>
public class ConfigBase
{
    public int Id;
}
