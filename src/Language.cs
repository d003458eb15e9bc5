using System.Collections.Generic;

/// <summary>
/// The program's texts, by their id in the language table.
/// </summary>
public class Language
{
    public const int jinbi = 1;
    public const int qingtianxiezhuti = 2;
    public const int qingtianxieneirong = 3;
    public const int youjianfasongchenggong = 4;

    private static Dictionary<int, string> m_mapText = new Dictionary<int, string>();

    /// <summary>
    /// Reloads every text from the language table.
    /// </summary>
    public static void ChangeConfigString()
    {
        m_mapText.Clear();
        foreach (LanguageConfig config in Singleton<DataManager>.Instance.GetLanguageTable().Data)
        {
            m_mapText[config.Id] = config.Text;
        }
    }

    public static string GetLanguage(int id)
    {
        string text;
        return m_mapText.TryGetValue(id, out text) ? text : "";
    }
}
