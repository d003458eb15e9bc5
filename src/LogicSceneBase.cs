/*
 * Base class for one step of the app's flow. A subclass's Active calls LoadScene, which registers
 * the scene with SceneManager and keeps its id, and Deactive runs OnDestroy to release that id.
 * Progress and finish from SceneManager arrive through the virtual callbacks.
 */
using UnityEngine;
//为了支持我们的资源管理机制，需要为场景创建一个界
//面，用来载入场景，卸载场景，以及为应用程序的某一个
//过程指定母版和具体的场景。
//场景基础类
public class LogicSceneBase
{
    protected int m_nSceneId = -1;  //default is -1 ,not use scene.
    protected int m_nUIResId = -1;
    public bool isInit = false;

    public virtual void OnInit()
    {
        isInit = true;
    }

    public virtual void OnDestroy()
    {
        Singleton<SceneManager>.Instance.ReleaseScene(m_nSceneId);
        isInit = false;
    }
    public virtual void Active()
    {
        
    }

    public virtual void Deactive()
    {
        OnDestroy();
        isInit = false;
    }

    public virtual void Update()
    {

    }
    protected void LoadScene( string name)
    {

        SceneInfo info = new SceneInfo(name, new SceneLoadFinish(LoadSceneFinish), new ObjectLoadProgress(LoadSceneProgress));


        // Keeps the id so OnDestroy can release this scene.
        m_nSceneId = Singleton<SceneManager>.Instance.CreateScene(info);
    }
    
    protected virtual void OnLevelLoadProgress(float fProgress)
    {
    }

    public void OnLevelLoadEnd(int level)
    {
        OnInit();
    }
    public virtual void LoadSceneProgress(float fProgress)
    {
        OnLevelLoadProgress(fProgress);
    }

    public virtual void LoadSceneFinish()
    {
    }

}
