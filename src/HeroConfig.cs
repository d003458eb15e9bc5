/// <summary>
/// A Hero table row with only its inherited Id.
/// </summary>
public class HeroConfig : ConfigBase
{
}
