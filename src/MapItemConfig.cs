/// <summary>
/// A MapItem table row with only its inherited Id.
/// </summary>
public class MapItemConfig : ConfigBase
{
}
