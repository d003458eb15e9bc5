/// <summary>
/// Local-load callback shapes: asset type, name, resource id and caller param, plus a WWW, object
/// or progress.
/// </summary>
public delegate void LoadLocalAssetCallback(EAssetType type, string name, UnityEngine.WWW www, int resid,object  param);
public delegate void LoadLocalResourceCallback(EAssetType type, string name, UnityEngine.Object obj, int resid,object  param);
public delegate void LoadLocalProgress(EAssetType type, string name, float progress, int resid, object param);
