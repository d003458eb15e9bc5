using System.Text;
using LitJson;

/// <summary>
/// The one parsing path of every table: the file's JSON is read into its table class.
/// </summary>
public class ConfigDataBase<TTable, TConfig> : AbstractDataBase
    where TTable : ConfigTable<TConfig>, new()
    where TConfig : ConfigBase
{
    private TTable m_table = new TTable();

    public override void ParseData(byte[] bytes)
    {
        m_table = JsonMapper.ToObject<TTable>(Encoding.UTF8.GetString(bytes));
    }

    public TTable GetData()
    {
        return m_table;
    }

    public TConfig GetData(int id)
    {
        return m_table.Data.Find(config => config.Id == id);
    }
}
