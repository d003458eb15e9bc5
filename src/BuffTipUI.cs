/*
 * Shows a tooltip panel for one buff. Open records the buff id and asks PanelManager to build the
 * panel. Awake then looks that id up in DataManager and fills in the name, description and icon,
 * and a tap on the background closes it.
 */
using UnityEngine;
using System;

public class BuffTipUI : UILogicBase
{

    private static BuffTipUI _instance;
    public static BuffTipUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BuffTipUI();
            }
            return _instance;
        }
    }

    int bID = 0;

    public BuffTipUI()
    {
    }

    public void Open(int id)
    {
        // Awake reads bID, so it has to be set before CreatePanel runs.
        this.bID = id;
        PanelManager.Instance.CreatePanel(EUILogicType.BuffTipUI);
    }


    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);

        mono.AddClick(transform.Find("bg").gameObject, (GameObject o) =>
        {
            CloseUI();
        });

        var data = Singleton<DataManager>.Instance.GetBuffData(bID);
        transform.Find("name").gameObject.GetComponent<UILabel>().text = data.Name;
        string desc = data.Desc;
        // Turns literal backslash-n pairs in the data text into real line breaks.
        desc = desc.Replace("\\n", "\n");
        transform.Find("infoLabel").gameObject.GetComponent<UILabel>().text = desc;
        mono.SetUITexture(transform.Find("Texture").gameObject.GetComponent<UITexture>(), data.Icon);
    }


}
