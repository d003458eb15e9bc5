/// <summary>
/// Closes ConfigDataBase over WeaponSuitConfigTable and WeaponSuitConfig, adding no members.
/// </summary>
public class WeaponSuitDataBase : ConfigDataBase<WeaponSuitConfigTable, WeaponSuitConfig>
{
}
