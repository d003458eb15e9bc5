/*
 * Opens a scrolling text panel whose label is filled from language entry 1999, and a tap on the
 * background closes it.
 */
using UnityEngine;

public class GushiUI : UILogicBase
{
    private static GushiUI _instance;
    public static GushiUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GushiUI();
            }
            return _instance;
        }
    }

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.GushiUI);
    }


    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);

        mono.AddClick(transform.Find("bg").gameObject, (GameObject obj) =>
        {
            CloseUI();
        });
        transform.Find("info/ScrollView/desc").gameObject.GetComponent<UILabel>().text = Language.GetLanguage(1999);
    }
}
