/*
 * The asset type comes from the name's suffix through FilePath.GetAssetType. In each mode the
 * loader's callback stores the object under its name before the caller's AssetLoadFinish runs, so
 * that callback can read it with GetObjectResource. ReleaseResource forgets the stored object only
 * when AssetManager.DeleteAsset returns true.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads assets by name through AssetManager, from Resources or, in bundle mode, from bundle
/// files, and keeps what each loaded name holds.
/// </summary>
public class ResourceManager : Singleton<ResourceManager>
{
    public static bool isUseBundle = false;

    private Dictionary<string, UnityEngine.Object> m_mapResObject = new Dictionary<string, UnityEngine.Object>();

    public AssetLoadRet CreateResource(string name, AssetLoadFinish callback, object param = null)
    {
        // For example, "MenuUI_uipkg" gives UI, and a name without such a suffix gives Other.
        EAssetType eType = FilePath.GetAssetType(name);
        if (isUseBundle)
        {
            return AssetManager.Instance.LoadLocalAsset(eType, name, (EAssetType type, string resName, WWW www, int resid, object p) =>
            {
                // In bundle mode the stored object is the bundle's mainAsset.
                m_mapResObject[resName] = www.assetBundle.mainAsset;
                if (callback != null)
                {
                    callback(resid, p);
                }
            }, null, param);
        }
        return AssetManager.Instance.LoadLocalResource(eType, name, (EAssetType type, string resName, UnityEngine.Object obj, int resid, object p) =>
        {
            m_mapResObject[resName] = obj;
            if (callback != null)
            {
                callback(resid, p);
            }
        }, null, param);
    }

    public UnityEngine.Object GetObjectResource(string name)
    {
        UnityEngine.Object obj = null;
        m_mapResObject.TryGetValue(name, out obj);
        return obj;
    }

    public byte[] GetBytesResource(string name)
    {
        // A missing name and a non-text object both give null.
        TextAsset text = GetObjectResource(name) as TextAsset;
        return text == null ? null : text.bytes;
    }

    public void ReleaseResource(string name)
    {
        if (AssetManager.Instance.DeleteAsset(name))
        {
            m_mapResObject.Remove(name);
        }
    }
}
