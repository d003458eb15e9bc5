/*
 * Lazily created singleton UI logic for the tip panel. Open has PanelManager build it, and Awake
 * makes a click on the background close the panel.
 */
using UnityEngine;
using LuaxModule;
using XLua;
using GameProtocol;
using GameLogic.Logic;

public class TipUI : UILogicBase
{
    #region 单例
    static TipUI _instance;
    public static TipUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TipUI();
            }
            return _instance;
        }
    }
    #endregion

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.TipUI);
    }
    public override void Awake(UIMonoBehaviourBase uibase)
     {
        base.Awake(uibase);
        // The click is bound to the "bg" child, so tapping the background dismisses the tip; Find
        // throws through .gameObject if that child is absent.
        mono.AddClick(transform.Find("bg").gameObject, delegate
        {
            CloseUI();
        });

     }

   

}
