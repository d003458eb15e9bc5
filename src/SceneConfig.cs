/// <summary>
/// A Scene table row with only its inherited Id.
/// </summary>
public class SceneConfig : ConfigBase
{
}
