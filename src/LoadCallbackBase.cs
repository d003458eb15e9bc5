/// <summary>
/// A waiting load request: its progress callback and the parameter handed back with each call.
/// </summary>
public abstract class LoadCallbackBase
{
    public LoadLocalProgress progress;
    public object param;

    protected LoadCallbackBase(LoadLocalProgress loadProgress, object callBackParam)
    {
        progress = loadProgress;
        param = callBackParam;
    }

    public abstract void Finish(LoadAssetInfo info, int id);
}
