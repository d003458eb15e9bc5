/*
 * Holds the selection mode for a choice panel. Each entry point sets the equipment flag and the
 * card type or equipment type, then asks PanelManager to create the panel, so these fields are set
 * before the panel exists.
 */
using UnityEngine;

public class ChoiceItemUI : UILogicBase
{

    private static ChoiceItemUI _instance;
    public static ChoiceItemUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ChoiceItemUI();
            }
            return _instance;
        }
    }

    EEquipType equipOpenType;

    public ChoiceItemUI()
    {
    }

    int cardType = 1;
    bool bEquip = true;//ture装备 false技能卡
    public void Open()
    {
        // Open behaves like CardOpen(1): card mode with card type 1.
        bEquip = false;
        cardType = 1;
        PanelManager.Instance.CreatePanel(EUILogicType.ChoiceItemUI);

    } 
    public void CardOpen(int type)
    {
        cardType = type;
        bEquip = false;
        PanelManager.Instance.CreatePanel(EUILogicType.ChoiceItemUI);
    }

    public void OpenEquip(EEquipType eType)
    {
        // Only equipment mode sets equipOpenType; the card entry points leave whatever value it
        // last held.
        equipOpenType = eType;
        bEquip = true;
        PanelManager.Instance.CreatePanel(EUILogicType.ChoiceItemUI);
    }


    public override void Awake(UIMonoBehaviourBase uibase)
    {
    } 

    /// <summary>
    /// 已装备
    /// </summary>
    bool bHeroEquiped(int id)
    {
        return false;
    }

    void OnCardClick(GameObject go)
    {
    }

    void OnItemClick(GameObject go)
    {
    }

    void Back(GameObject go)
    {
        CloseUI();
    }



}
