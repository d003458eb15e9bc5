/// <summary>
/// A Chengjiu table row with only its inherited Id.
/// </summary>
public class ChengjiuConfig : ConfigBase
{
}
