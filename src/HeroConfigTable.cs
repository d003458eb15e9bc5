/// <summary>
/// The rows of the Hero file, read from its Data list.
/// </summary>
public class HeroConfigTable : ConfigTable<HeroConfig>
{
}
