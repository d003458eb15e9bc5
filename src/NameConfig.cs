/// <summary>
/// A Name table row with only its inherited Id.
/// </summary>
public class NameConfig : ConfigBase
{
}
