using System.Collections.Generic;

/// <summary>
/// The rows of a table file, which holds them as {"Data":[...]}.
/// </summary>
public class ConfigTable<TConfig>
{
    public List<TConfig> Data = new List<TConfig>();
}
