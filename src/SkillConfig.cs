/// <summary>
/// A Skill table row with only its inherited Id.
/// </summary>
public class SkillConfig : ConfigBase
{
}
