/// <summary>
/// A buff row with Name, Desc and Icon strings beside its Id.
/// </summary>
public class BuffConfig : ConfigBase
{
    public string Name;
    public string Desc;
    public string Icon;
}
