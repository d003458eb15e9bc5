/// <summary>
/// A language row whose Text the Language class maps under its Id.
/// </summary>
public class LanguageConfig : ConfigBase
{
    public string Text;
}
