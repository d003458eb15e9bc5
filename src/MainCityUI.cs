/*
 * Lazily created singleton UI logic for the main city panel. Open has PanelManager build the panel
 * by its EUILogicType, and Awake only forwards to the base setup.
 */
using UnityEngine;
using LuaxModule;
using XLua;
using GameProtocol;
using GameLogic.Logic;

public class MainCityUI:UILogicBase
{
    #region 单例
    static MainCityUI _instance;
    public static MainCityUI Instance
    {
        get
        {
            if (_instance == null)
            {
                // First access builds the instance; later accesses reuse it, with no locking.
                _instance = new MainCityUI();
            }
            return _instance;
        }
    }
    #endregion

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.MainCityUI);
    }
    public override void Awake(UIMonoBehaviourBase uibase)
     {
        base.Awake(uibase);
     }
    public void CheckRedPoint()
    {
        
    }

    private void OpenRole(GameObject go)
    {      
    }
}
