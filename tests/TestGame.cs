using UnityEngine;

/// <summary>
/// Starts the game once for all tests, as the player does, and runs frames until the match panel
/// and the menu are open. The game's managers are singletons, so every test shares this one run.
/// </summary>
public static class TestGame
{
    private static bool started;

    public static void Start()
    {
        if (!started)
        {
            started = true;
            new GameObject("GlobalScripts").AddComponent<GlobalScripts>();
        }
        for (int i = 0; i < 600 && (PanelManager.Instance.GetPanel(EUILogicType.BallUI) == null || PanelManager.Instance.GetPanel(EUILogicType.MenuUI) == null); i++)
        {
            EngineLoop.RunFrame();
        }
    }

    /// <summary>Sends a click to the object, as NGUI's UICamera does.</summary>
    public static void Click(GameObject go)
    {
        UICamera.Notify(go, "OnClick", null);
    }
}
