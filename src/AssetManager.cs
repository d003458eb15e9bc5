using System;
using System.IO;
using System.Collections;using System.Collections.Generic;using com.nucleus.h1; 
using UnityEngine;

//管理所有资源加载系统
public class AssetManager : Singleton<AssetManager>
{
    /// <summary>
    /// Seconds of Time.deltaTime summed since the last unload sweep; reset to 0 each time it passes
    /// 2.
    /// </summary>
    private float UpdateTime;
    /// <summary>
    /// Entries whose load has ended: Resources loads are added directly, and bundle loads are moved
    /// here once their WWW succeeds. Entries in Delete state stay here until UpdateNullRefAsset or
    /// ForceRemoveResource removes them.
    /// </summary>
    private Dictionary<string, LoadAssetInfo> m_mapLocalAssetLoadFinish
        = new Dictionary<string, LoadAssetInfo>();
    /// <summary>
    /// Bundle loads whose WWW is still running, keyed by asset name; a second request for the same
    /// name joins the existing entry instead of starting another download.
    /// </summary>
    private Dictionary<string, LoadAssetInfo> m_mapLocalAssetLoading
         = new Dictionary<string, LoadAssetInfo>();
    /// <summary>
    /// Names whose finished entry has callbacks to fire on the next Update; emptied after each
    /// UpdateFinishCallback pass, and it can hold the same name more than once.
    /// </summary>
    private List<string> m_listLoadFinishCallback = new List<string>();

    /// <summary>
    /// Serves only assets already in the finished map. On a hit it adds a reference and calls
    /// loadCallBack right away with the cached object. On a miss it loads nothing and returns an
    /// AssetLoadRet with no name set.
    /// </summary>
    public AssetLoadRet LoadResourceSynchro(string name, LoadLocalResourceCallback loadCallBack, LoadLocalAssetCallback assetloadCallBack)//Resource
    {
        EAssetType eType = FilePath.GetAssetType(name);

        AssetLoadRet Ret = new AssetLoadRet();
        LoadAssetInfo localInfo = GetLocalAssetFinishInfo(name);

        if (localInfo != null)
        {
            localInfo.AddRef();  //add 
            Ret.name = name;

            loadCallBack(eType, name, localInfo.resObject, 1, null);

            return Ret;
        }
        return Ret;
    }
    //Resources下资源加载
    public AssetLoadRet LoadLocalResource(EAssetType eType, string strAssetName, LoadLocalResourceCallback loadCallBack, LoadLocalProgress loadProgress, object callBackParam)
    {
        // Returns null for an empty name and for a path Resources cannot find; otherwise the
        // callback fires on the next Update, not during this call.
        if (string.IsNullOrEmpty(strAssetName))
        {
            Debug.LogError("LoadLocalResource failed asset name is null");
            return null;
        }

        AssetLoadRet Ret = new AssetLoadRet();

        LoadResourceCallback callBack = new LoadResourceCallback(loadCallBack,
                                                                 loadProgress,
                                                                 callBackParam);
        //如果加载过则添加回调
        LoadAssetInfo localInfo = GetLocalAssetFinishInfo(strAssetName);

        // A cached entry gets the new callback queued for the next Update; an entry marked Delete
        // is Reset first, so the same object is reused instead of reloaded.
        if (localInfo != null)
        {
            if (localInfo.LoadStatus == ELoadStatus.Delete)
            {
                localInfo.Reset();
            }
            Ret.id = localInfo.AddCallbackParam(callBack);
            Ret.name = strAssetName;
            m_listLoadFinishCallback.Add(strAssetName);
            return Ret;
        }
        // Builds the Resources path from the type folder; the types listed below sit under an
        // extra BuildResData folder, so a Model named Hero becomes BuildResData/, then the Model
        // folder, then /Hero, while other types drop that prefix.
        string strResourcesPath = GlobalFunction.GetResourcePath(eType) + "/" + strAssetName;
        if ((eType == EAssetType.Model)
          || (eType == EAssetType.Effect)
          || (eType == EAssetType.Atlas)
          || (eType == EAssetType.UI)||
          (eType == EAssetType.Font)||
             (eType == EAssetType.Texture))
        {
            strResourcesPath = "BuildResData/" + GlobalFunction.GetResourcePath(eType) + "/" + strAssetName;
        }
        // Resources.Load is synchronous, so the entry is created already in Finish state and goes
        // straight into the finished map; only the callback waits for Update.
        UnityEngine.Object objRes = Resources.Load(strResourcesPath);
        if (objRes != null)
        {
            localInfo = new LoadAssetInfo();
            localInfo.Name = strAssetName;
            localInfo.AssetType = eType;
            localInfo.LoadStatus = ELoadStatus.Finish;
            localInfo.resObject = objRes;
            localInfo.BundleRes = false;
            Ret.id = localInfo.AddCallbackParam(callBack);
            Ret.name = strAssetName;

            //process repeat
            if (!m_listLoadFinishCallback.Contains(strAssetName))
            {
                // Keeps the name from being queued twice in the same frame.
                m_listLoadFinishCallback.Add(strAssetName);
            }
            // Add cannot meet a duplicate key here, since the finished-map lookup above came back
            // empty.
            m_mapLocalAssetLoadFinish.Add(strAssetName, localInfo);
            return Ret;
        }
        else
        {
            // Nothing is cached on failure, so a later call tries Resources.Load again.
            Debug.LogError(strResourcesPath + ": Load resource error!!!");
        }

        return null;
    }
    //镜像文件加载
    public AssetLoadRet LoadLocalAsset(EAssetType eType, string strAssetName, LoadLocalAssetCallback loadCallBack, LoadLocalProgress loadProgress, object callBackParam)//AssetBundle
    {
        // Returns null only for an empty name. A finished entry gets the callback queued the same
        // way as in LoadLocalResource; otherwise the request joins or starts a WWW download, and
        // its callback waits for UpdateLoadAsset.
        if (string.IsNullOrEmpty(strAssetName))
        {
            Debug.LogError("LoadlocalAsset failed asset name is null");
            return null;
        }

        AssetLoadRet Ret = new AssetLoadRet();

        LoadAssetCallback callBack = new LoadAssetCallback(loadCallBack,
                                                                 loadProgress,
                                                                 callBackParam);

        //如果加载过则添加回调
        LoadAssetInfo localInfo = GetLocalAssetFinishInfo(strAssetName);
        if (localInfo != null)
        {
            if (localInfo.LoadStatus == ELoadStatus.Delete)
            {
                localInfo.Reset();
            }
            Ret.id = localInfo.AddCallbackParam(callBack);
            Ret.name = strAssetName;

            //process repeat
            m_listLoadFinishCallback.Add(strAssetName);

            return Ret;
        }


        localInfo = GetLocalAssetLoadingInfo(strAssetName);
        if (localInfo == null)
        {
            localInfo = new LoadAssetInfo();
            localInfo.Name = strAssetName;
            localInfo.AssetType = eType;
            localInfo.LoadStatus = ELoadStatus.Start;
            localInfo.BundleRes = true;


            // Picks StreamingAssets or the data folder. Lua bundles and LoadingUI_uipkg start from
            // StreamingAssets, but a Lua bundle found at the ResLua/ path from GetDataFilePath
            // takes precedence.
            bool loadStreamingAssets = false;
            if (eType == EAssetType.Lua || strAssetName == "LoadingUI_uipkg")
            {
                loadStreamingAssets = true;
            }

            if (eType == EAssetType.Lua)
            {
                string pathluaD = FilePath.GetDataFilePath("ResLua/" + strAssetName + ".assetBundle");

                if (System.IO.File.Exists(pathluaD))
                {
                    loadStreamingAssets = false;

                }
            }
            string strPath = "file:///" + FilePath.GetDataFilePath(GlobalFunction.GetAssetDocumentPath(eType) + strAssetName
                                                                      + GlobalFunction.GetResourceSuffix(eType), loadStreamingAssets);

            if (loadStreamingAssets)
            {
                strPath = FilePath.GetDataFilePath(GlobalFunction.GetAssetDocumentPath(eType) + strAssetName
                                                                      + GlobalFunction.GetResourceSuffix(eType), loadStreamingAssets);
                Debug.Log("LoadFromStreaming  strPath=" + strPath);
            }


            // A UI bundle whose file is missing at the chosen path falls back to StreamingAssets,
            // following the same path rules as above.
            if (eType == EAssetType.UI)
            {

                string stUrl = FilePath.GetDataFilePath(GlobalFunction.GetAssetDocumentPath(eType) + strAssetName
                                                             + GlobalFunction.GetResourceSuffix(eType), loadStreamingAssets);


                if (!FileUtils.FileExists(stUrl))
                {

                    loadStreamingAssets = true;
                    strPath = "file:///" + FilePath.GetDataFilePath(GlobalFunction.GetAssetDocumentPath(eType) + strAssetName
                                                                          + GlobalFunction.GetResourceSuffix(eType), loadStreamingAssets);

                    if (loadStreamingAssets)
                    {
                        strPath = FilePath.GetDataFilePath(GlobalFunction.GetAssetDocumentPath(eType) + strAssetName
                                                                              + GlobalFunction.GetResourceSuffix(eType), loadStreamingAssets);
                        Debug.Log("LoadFromStreaming  strPath=" + strPath);
                    }
                }
            }
            // The download starts here; UpdateLoadAsset polls it every frame.
            localInfo.www = new WWW(strPath);
            m_mapLocalAssetLoading.Add(strAssetName, localInfo);
        }

        // The id returned here names this callback for DeleteAsset(name, id).
        Ret.id = localInfo.AddCallbackParam(callBack);
        Ret.name = strAssetName;

        return Ret;
    }

    //Delete assets
    public bool DeleteAsset(string sResName, int nId)
    {
        // Looks in the finished map first and then in the loading map, and removes the callback
        // with this id. Returns true only when LoadAssetInfo.Delete reports 0; an unknown name is
        // logged but still returns true.
        LoadAssetInfo localInfo = GetLocalAssetFinishInfo(sResName);
        if (localInfo != null)
        {
            int nRet = localInfo.Delete(nId);

            if (nRet == 0)
            {
                return true;
            }

            return false;
        }

        localInfo = GetLocalAssetLoadingInfo(sResName);
        if (localInfo != null)
        {
            int nRet = localInfo.Delete(nId);

            if (nRet == 0)
            {
                return true;
            }

            return false;
        }

        Debug.LogError("Delete not exist asset : " + sResName);
        return true;
    }


    /// <summary>
    /// Same lookup order as the id overload, but calls Delete with no id; an unknown name returns
    /// true without logging.
    /// </summary>
    public bool DeleteAsset(string sResName)
    {
        LoadAssetInfo localInfo = GetLocalAssetFinishInfo(sResName);
        if (localInfo != null)
        {
            int nRet = localInfo.Delete();

            if (nRet == 0)
            {
                return true;
            }

            return false;
        }
        localInfo = GetLocalAssetLoadingInfo(sResName);
        if (localInfo != null)
        {
            int nRet = localInfo.Delete();

            if (nRet == 0)
            {
                return true;
            }

            return false;
        }
        return true;
    }

 

    //Update
    public void Update()
    {
        // Callbacks queued for assets that have already finished fire first, then one completed
        // download is handled, then the timed unload sweep runs.
        UpdateFinishCallback();
        UpdateLoadAsset();
        UpdateNullRefAsset();

    }

    //回调方式开始load
    private void UpdateFinishCallback()
    {
        // Count is read again on every pass, so names that a callback queues during this loop are
        // also handled in this pass before the list is cleared. Names no longer in the finished
        // map are skipped.
        for (int i = 0; i < m_listLoadFinishCallback.Count; ++i)
        {
            LoadAssetInfo localInfo = GetLocalAssetFinishInfo(m_listLoadFinishCallback[i]);
            if (localInfo != null)
            {
                //updata progress
                localInfo.HandleProgress();
                //load finish
                localInfo.HandleFinish();
            }
        }

        m_listLoadFinishCallback.Clear();
    }

    private void UpdateLoadAsset()
    {
        if (m_mapLocalAssetLoading.Count > 0)
        {
            // Each pass moves at most one entry out of the map. After any Remove the loop breaks,
            // because continuing a foreach over a modified Dictionary throws
            // InvalidOperationException. Entries ahead of it that are still running only get
            // progress updates.
            foreach (KeyValuePair<string, LoadAssetInfo> kvp in m_mapLocalAssetLoading)
            {
                LoadAssetInfo localAssetInfo = kvp.Value;

                if (localAssetInfo == null || localAssetInfo.www == null)
                {
                    Debug.LogError("Update LoadAssetInfo is null name is " + kvp.Key);

                    m_mapLocalAssetLoading.Remove(kvp.Key);

                    break;
                }

                localAssetInfo.HandleProgress();

                // On success the entry moves to the finished map. If it was deleted while loading,
                // it moves without firing callbacks and keeps its Delete state, so the unload
                // sweep can pick it up.
                if (localAssetInfo.www.isDone)
                {
                    if (localAssetInfo.www.error == null)
                    {
                        //has delete
                        if (localAssetInfo.LoadStatus != ELoadStatus.Delete)
                        {
                            localAssetInfo.HandleFinish();
                            localAssetInfo.LoadStatus = ELoadStatus.Finish;
                        }

                        m_mapLocalAssetLoadFinish.Add(kvp.Key, localAssetInfo);
                        m_mapLocalAssetLoading.Remove(kvp.Key);
                    }
                    else
                    {
                        // A failed download is logged and dropped from the loading map.
                        Debug.LogError("load asset error name is " + kvp.Key + "  error : " + localAssetInfo.www.error);
                        m_mapLocalAssetLoading.Remove(kvp.Key);
                    }

                    break;
                }
            }
        }

    }
    //状态为null的资源，经过2s后才释放，避免资源释放时可能还没有清空
    private void UpdateNullRefAsset()
    {
        // The sweep runs only once more than 2 seconds of frame time have built up, roughly every
        // 120 frames at 60 fps.
        if (m_mapLocalAssetLoadFinish.Count > 0)
        {
            UpdateTime += Time.deltaTime;
            if (UpdateTime > 2.0f)
            {
                UpdateTime = 0;
                //有资源写过程中去处理，因此这里还是用迭代器
                foreach (KeyValuePair<string, LoadAssetInfo> kvp in m_mapLocalAssetLoadFinish)
                {
                    LoadAssetInfo localAssetInfo = kvp.Value;

                    // Unloads the first deleted entry whose NullRefTime lies at least
                    // GlobalVariable.g_fAssetKeepTime seconds back. It breaks after Remove for the
                    // same foreach reason as UpdateLoadAsset, so one asset goes per sweep.
                    if (localAssetInfo.LoadStatus == ELoadStatus.Delete
                        && (Time.time - localAssetInfo.NullRefTime >= GlobalVariable.g_fAssetKeepTime))
                    {
                        localAssetInfo.UnloadAssetBundle();
                        m_mapLocalAssetLoadFinish.Remove(kvp.Key);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Unloads a named finished entry at once, without the keep-time wait, but only if it is
    /// already in Delete state. It then unloads unused Resources assets and runs a full garbage
    /// collection.
    /// </summary>
    public void ForceRemoveResource(string name)
    {
        if (m_mapLocalAssetLoadFinish.Count > 0)
        {
            foreach (KeyValuePair<string, LoadAssetInfo> kvp in m_mapLocalAssetLoadFinish)
            {
                LoadAssetInfo localAssetInfo = kvp.Value;

                if (localAssetInfo.LoadStatus == ELoadStatus.Delete&&localAssetInfo.Name==name)
                {
                    localAssetInfo.UnloadAssetBundle();
                    m_mapLocalAssetLoadFinish.Remove(kvp.Key);
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Null or empty names return null before reaching TryGetValue, which throws on a null key.
    /// </summary>
    public LoadAssetInfo GetLocalAssetFinishInfo(string strName)
    {
        if (string.IsNullOrEmpty(strName))
        {
            return null;
        }

        LoadAssetInfo info = null;
        if (m_mapLocalAssetLoadFinish.TryGetValue(strName, out info))
        {
            return info;
        }
        return null;
    }

    /// <summary>
    /// Same as GetLocalAssetFinishInfo, but for downloads still in progress.
    /// </summary>
    public LoadAssetInfo GetLocalAssetLoadingInfo(string strName)
    {
        if (string.IsNullOrEmpty(strName))
        {
            return null;
        }

        LoadAssetInfo info = null;
        if (m_mapLocalAssetLoading.TryGetValue(strName, out info))
        {
            return info;
        }

        return null;
    }
}
