/// <summary>
/// WeaponSuitConfig declares no members beyond what ConfigBase gives.
/// </summary>
public class WeaponSuitConfig : ConfigBase
{
}
