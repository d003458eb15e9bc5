/*
 * Lazily created singleton UI logic for the stage panel. Open has PanelManager build it by its
 * EUILogicType; Awake, checkUnlock, stageClick and Back have empty bodies.
 */
using GameClient;
using UnityEngine;

public class StageUI:UILogicBase
{
    #region 单例
    static StageUI _instance;
    public static StageUI Instance
    {
        get
        {
            // Built on first access and reused afterwards, with no locking.
            if (_instance == null)
            {
                _instance = new StageUI();
            }
            return _instance;
        }
    }
    #endregion

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.StageUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
    }

    private void checkUnlock()
    {
    }

    private void stageClick(GameObject obj)
    {

    }
    public void Back(GameObject obj)
    {
    }
}
