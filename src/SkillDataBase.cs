/// <summary>
/// Reads the Skill file's JSON into its table and finds rows by Id.
/// </summary>
public class SkillDataBase : ConfigDataBase<SkillConfigTable, SkillConfig>
{
}
