using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One asset that AssetManager holds: its load state, what was loaded, the requests still
/// waiting for their callback, and how many references it has.
/// </summary>
public class LoadAssetInfo
{
    public string Name;
    public EAssetType AssetType;
    public ELoadStatus LoadStatus = ELoadStatus.Start;
    public UnityEngine.Object resObject;
    public bool BundleRes;
    public WWW www;
    public float NullRefTime;

    private int m_nRefCount = 0;
    private int m_nNextId = 0;
    private List<KeyValuePair<int, LoadCallbackBase>> m_listCallback = new List<KeyValuePair<int, LoadCallbackBase>>();

    public int RefCount
    {
        get { return m_nRefCount; }
    }

    public void AddRef()
    {
        m_nRefCount++;
    }

    /// <summary>
    /// Brings back an asset that was waiting to be unloaded.
    /// </summary>
    public void Reset()
    {
        LoadStatus = ELoadStatus.Finish;
        NullRefTime = 0;
    }

    public int AddCallbackParam(LoadCallbackBase callBack)
    {
        int id = ++m_nNextId;
        m_listCallback.Add(new KeyValuePair<int, LoadCallbackBase>(id, callBack));
        AddRef();
        return id;
    }

    /// <summary>
    /// Drops the request with this id and one reference; returns the references left.
    /// </summary>
    public int Delete(int id)
    {
        m_listCallback.RemoveAll(kvp => kvp.Key == id);
        return Delete();
    }

    public int Delete()
    {
        if (m_nRefCount > 0)
        {
            m_nRefCount--;
        }
        if (m_nRefCount == 0)
        {
            LoadStatus = ELoadStatus.Delete;
            NullRefTime = Time.time;
        }
        return m_nRefCount;
    }

    public void HandleProgress()
    {
        float progress = (www == null || www.isDone) ? 1f : 0f;
        foreach (KeyValuePair<int, LoadCallbackBase> kvp in m_listCallback.ToArray())
        {
            if (kvp.Value.progress != null)
            {
                kvp.Value.progress(AssetType, Name, progress, kvp.Key, kvp.Value.param);
            }
        }
    }

    /// <summary>
    /// Each waiting request is called back once.
    /// </summary>
    public void HandleFinish()
    {
        KeyValuePair<int, LoadCallbackBase>[] waiting = m_listCallback.ToArray();
        m_listCallback.Clear();
        foreach (KeyValuePair<int, LoadCallbackBase> kvp in waiting)
        {
            kvp.Value.Finish(this, kvp.Key);
        }
    }

    public void UnloadAssetBundle()
    {
        if (BundleRes && www != null)
        {
            www.assetBundle.Unload(false);
        }
        www = null;
        resObject = null;
        LoadStatus = ELoadStatus.Delete;
    }
}
