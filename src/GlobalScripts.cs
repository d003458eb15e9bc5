using UnityEngine;

/// <summary>
/// The start: it reads the bundle dependencies in bundle mode, loads the tables, enters the main
/// step when they are in, and runs the managers each frame.
/// </summary>
public class GlobalScripts : MonoBehaviour
{
    /// <summary>
    /// The UI's design height over the screen's height.
    /// </summary>
    public static float UIpixelAdjustment = 1f;

    void Start()
    {
        UIpixelAdjustment = 720f / Screen.height;
        if (ResourceManager.isUseBundle)
        {
            DependResourceManager.Instance.InitDependInfo();
        }
        DataManager.Instance.LoadAllData(DataLoadBack);
    }

    private void DataLoadBack(object param)
    {
        Debug.Log("Tables loaded");
        Singleton<GameManager>.Instance.ChangeLogicStep(eLogicStep.Logic_Main);
    }

    void Update()
    {
        TimerManager.Instance.Update();
        AssetManager.Instance.Update();
        Singleton<SceneManager>.Instance.Update();
        Singleton<GameManager>.Instance.Update();
    }
}
