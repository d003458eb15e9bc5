/// <summary>
/// Closes ConfigTable over WeaponSuitConfig, adding no members of its own.
/// </summary>
public class WeaponSuitConfigTable : ConfigTable<WeaponSuitConfig>
{
}
