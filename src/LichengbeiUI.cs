/*
 * Lazily created singleton UI logic for the Lichengbei panel. Open asks PanelManager to build the
 * panel by its EUILogicType. Awake runs the base setup and then binds two buttons: one closes this
 * UI, the other opens the email UI.
 */
using UnityEngine;
using LuaxModule;
using XLua;
using GameProtocol;
using GameLogic.Logic;

public class LichengbeiUI : UILogicBase
{
    #region 单例
    static LichengbeiUI _instance;
    public static LichengbeiUI Instance
    {
        get
        {
            // Created on first access with no locking, so only the first caller constructs the
            // instance.
            if (_instance == null)
            {
                _instance = new LichengbeiUI();
            }
            return _instance;
        }
    }
    #endregion

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.LichengbeiUI);
    }
    public override void Awake(UIMonoBehaviourBase uibase)
    {
        // The base call comes before the click bindings, which rely on mono and transform.
        base.Awake(uibase);
        
        // Transform.Find returns null when the child path is absent, and .gameObject on null then
        // throws, so these paths must match the panel hierarchy.
        mono.AddClick(transform.Find("AB/Button").gameObject, delegate
        {
           CloseUI();
        });
        mono.AddClick(transform.Find("info/Panel/Button").gameObject, delegate
        {
            EmailUI.Instance.Open();
        });
     }


}
