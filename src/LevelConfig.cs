/// <summary>
/// A Level table row with only its inherited Id.
/// </summary>
public class LevelConfig : ConfigBase
{
}
