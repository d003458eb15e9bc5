/// <summary>
/// An item row with Type, Func_type, Icon, Width and Height beside its Id.
/// </summary>
public class ItemConfig : ConfigBase
{
    public int Type;
    public int Func_type;
    public string Icon;
    public int Width;
    public int Height;
}
