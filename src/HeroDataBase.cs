/// <summary>
/// Reads the Hero file's JSON into its table and finds rows by Id.
/// </summary>
public class HeroDataBase : ConfigDataBase<HeroConfigTable, HeroConfig>
{
}
