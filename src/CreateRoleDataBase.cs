/// <summary>
/// Reads the CreateRole file's JSON into its table and finds rows by Id.
/// </summary>
public class CreateRoleDataBase : ConfigDataBase<CreateRoleConfigTable, CreateRoleConfig>
{
}
