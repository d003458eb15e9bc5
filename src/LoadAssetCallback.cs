/// <summary>
/// A request for a bundle file; it is called back with the finished WWW.
/// </summary>
public class LoadAssetCallback : LoadCallbackBase
{
    public LoadLocalAssetCallback callback;

    public LoadAssetCallback(LoadLocalAssetCallback loadCallBack, LoadLocalProgress loadProgress, object callBackParam)
        : base(loadProgress, callBackParam)
    {
        callback = loadCallBack;
    }

    public override void Finish(LoadAssetInfo info, int id)
    {
        if (callback != null)
        {
            callback(info.AssetType, info.Name, info.www, id, param);
        }
    }
}
