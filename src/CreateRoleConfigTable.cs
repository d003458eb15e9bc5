/// <summary>
/// The rows of the CreateRole file, read from its Data list.
/// </summary>
public class CreateRoleConfigTable : ConfigTable<CreateRoleConfig>
{
}
