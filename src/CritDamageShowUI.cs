/*
 * Shows floating damage text. Awake hides a template label, and each ShowDamage call clones it
 * under the panel, writes the text, places it over the target's screen position and destroys it
 * after one second.
 */
using UnityEngine;

public class CritDamageShowUI:UILogicBase
{
    private static CritDamageShowUI _instance;
    public static CritDamageShowUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CritDamageShowUI();
            }
            return _instance;
        }
    }

    public void Open()
    {
        PanelManager.Instance.CreateTipPanel(EUILogicType.CritDamageShowUI);
    }

    GameObject item;

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        item = transform.Find("item").gameObject;
        item.SetActive(false);
    }


    public void ShowDamage(GameObject target, string value)
    {
        // This relies on Awake having stored the template. Each call makes its own copy, so
        // several numbers can be on screen at once.
        var obj = GameObject.Instantiate(item);
        obj.transform.parent = transform;
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<UILabel>().text = value;
        obj.SetActive(true);
        GlobalFunction.WorldObjPositionToScreenObjPosition(target, obj);
        GameObject.Destroy(obj, 1);
    }
}
