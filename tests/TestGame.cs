using UnityEngine;

/// <summary>
/// Starts the game once for all tests, as the player does, and runs frames until the match panel
/// and the menu are open. The game's managers are singletons, so every test shares this one run.
/// </summary>
public static class TestGame
{
    private static bool started;

    /// <summary>The match state at the frame the start opened the panels, before other tests ran frames.</summary>
    public static EGameState StartState { get; private set; }

    /// <summary>The players on the pitch at that frame.</summary>
    public static int StartPlayers { get; private set; }

    public static void Start()
    {
        bool first = !started;
        if (first)
        {
            started = true;
            new GameObject("GlobalScripts").AddComponent<GlobalScripts>();
        }
        for (int i = 0; i < 600 && (PanelManager.Instance.GetPanel(EUILogicType.BallUI) == null || PanelManager.Instance.GetPanel(EUILogicType.MenuUI) == null); i++)
        {
            EngineLoop.RunFrame();
        }
        if (first && PanelManager.Instance.GetPanel(EUILogicType.BallUI) != null)
        {
            StartState = Singleton<BallLogic>.Instance.gameState;
            foreach (Transform node in BallUI.Instance.transform.Find("game"))
            {
                if (node.name == "player(Clone)" && node.gameObject.activeSelf)
                {
                    StartPlayers++;
                }
            }
        }
    }

    /// <summary>Sends a click to the object, as NGUI's UICamera does.</summary>
    public static void Click(GameObject go)
    {
        UICamera.Notify(go, "OnClick", null);
    }
}
