/// <summary>
/// The rows of the Skill file, read from its Data list.
/// </summary>
public class SkillConfigTable : ConfigTable<SkillConfig>
{
}
