/// <summary>
/// A request for an asset from Resources; it is called back with the loaded object.
/// </summary>
public class LoadResourceCallback : LoadCallbackBase
{
    public LoadLocalResourceCallback callback;

    public LoadResourceCallback(LoadLocalResourceCallback loadCallBack, LoadLocalProgress loadProgress, object callBackParam)
        : base(loadProgress, callBackParam)
    {
        callback = loadCallBack;
    }

    public override void Finish(LoadAssetInfo info, int id)
    {
        if (callback != null)
        {
            callback(info.AssetType, info.Name, info.resObject, id, param);
        }
    }
}
