/// <summary>
/// A Task table row with only its inherited Id.
/// </summary>
public class TaskConfig : ConfigBase
{
}
