using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the engine scene of each SceneInfo; once it is loaded, the loader hears progress 1 and
/// the finish, and GameManager hands the level to the current logic step.
/// </summary>
public class SceneManager : Singleton<SceneManager>
{
    private int m_nNextId = 0;
    private Dictionary<int, SceneInfo> m_mapScene = new Dictionary<int, SceneInfo>();
    private Dictionary<int, AsyncOperation> m_mapLoading = new Dictionary<int, AsyncOperation>();

    public int CreateScene(SceneInfo info)
    {
        int id = ++m_nNextId;
        m_mapScene.Add(id, info);
        m_mapLoading.Add(id, UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(info.name));
        return id;
    }

    public void ReleaseScene(int id)
    {
        m_mapScene.Remove(id);
        m_mapLoading.Remove(id);
    }

    public void Update()
    {
        foreach (KeyValuePair<int, AsyncOperation> kvp in new List<KeyValuePair<int, AsyncOperation>>(m_mapLoading))
        {
            if (!kvp.Value.isDone || !m_mapLoading.ContainsKey(kvp.Key))
            {
                continue;
            }
            m_mapLoading.Remove(kvp.Key);
            SceneInfo info = m_mapScene[kvp.Key];
            if (info.loadProgress != null)
            {
                info.loadProgress(1f);
            }
            if (info.loadFinish != null)
            {
                info.loadFinish();
            }
            Singleton<GameManager>.Instance.OnLevelWasLoaded(kvp.Key);
        }
    }
}
