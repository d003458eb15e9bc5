using System;
using UnityEngine;

/// <summary>
/// The logic of one panel; Awake hands it the panel's root.
/// </summary>
public class UILogicBase
{
    public UIMonoBehaviourBase mono;
    public Transform transform;
    public GameObject gameObject;

    public virtual void Awake(UIMonoBehaviourBase uibase)
    {
        mono = uibase;
        transform = uibase.transform;
        gameObject = uibase.gameObject;
    }

    /// <summary>
    /// Closes the panel that this class is named for.
    /// </summary>
    public void CloseUI()
    {
        PanelManager.Instance.ClosePanel((EUILogicType)Enum.Parse(typeof(EUILogicType), GetType().Name));
    }
}
