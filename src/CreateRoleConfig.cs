/// <summary>
/// A CreateRole table row with only its inherited Id.
/// </summary>
public class CreateRoleConfig : ConfigBase
{
}
