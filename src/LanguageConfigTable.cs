/// <summary>
/// The rows of the language file, read from its Data list.
/// </summary>
public class LanguageConfigTable : ConfigTable<LanguageConfig>
{
}
