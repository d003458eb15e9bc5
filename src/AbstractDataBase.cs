/// <summary>
/// One config table: it is filled from the bytes of its file.
/// </summary>
public abstract class AbstractDataBase
{
    public abstract void ParseData(byte[] bytes);
}
