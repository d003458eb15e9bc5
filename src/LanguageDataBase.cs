/// <summary>
/// Reads the language file's JSON into its table and finds rows by Id.
/// </summary>
public class LanguageDataBase : ConfigDataBase<LanguageConfigTable, LanguageConfig>
{
}
