/// <summary>
/// What a load request returns: the id of its callback and the asset's name.
/// </summary>
public class AssetLoadRet
{
    public int id;
    public string name;
}
