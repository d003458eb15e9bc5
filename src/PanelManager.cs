using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Opens each panel from its view under the UI root and hands it to the panel class named like
/// its type; tip panels stand above the others.
/// </summary>
public class PanelManager : Singleton<PanelManager>
{
    private Dictionary<EUILogicType, GameObject> m_mapPanel = new Dictionary<EUILogicType, GameObject>();

    public void CreatePanel(EUILogicType type)
    {
        Create(type, "UIRoot/Panel");
    }

    public void CreateTipPanel(EUILogicType type)
    {
        Create(type, "UIRoot/TipPanel");
    }

    public GameObject GetPanel(EUILogicType type)
    {
        GameObject panel = null;
        m_mapPanel.TryGetValue(type, out panel);
        return panel;
    }

    private void Create(EUILogicType type, string layer)
    {
        if (m_mapPanel.ContainsKey(type))
        {
            return;
        }
        // The type is held from the request on, so a second request while it loads opens nothing.
        m_mapPanel[type] = null;
        string resName = type + "_uipkg";
        // In bundle mode the view's dependencies load first.
        DependResourceManager.Instance.CreateResource(resName, () =>
        {
            GameObject opened;
            if (!m_mapPanel.TryGetValue(type, out opened) || opened != null)
            {
                return;
            }
            GameObject template = ResourceManager.Instance.GetObjectResource(resName) as GameObject;
            GameObject panel = GameObject.Instantiate(template);
            panel.name = type.ToString();
            panel.transform.parent = GetLayer(layer);
            panel.transform.localPosition = Vector3.zero;
            panel.transform.localScale = Vector3.one;
            m_mapPanel[type] = panel;

            UIMonoBehaviourBase mono = panel.AddComponent<UIMonoBehaviourBase>();
            PropertyInfo instance = Type.GetType(type.ToString()).GetProperty("Instance", BindingFlags.Public | BindingFlags.Static);
            ((UILogicBase)instance.GetValue(null)).Awake(mono);
            Debug.Log("Panel opened: " + type);
        });
    }

    private Transform GetLayer(string path)
    {
        GameObject root = GameObject.Find("UIRoot");
        if (root == null)
        {
            root = new GameObject("UIRoot");
            new GameObject("Panel").transform.parent = root.transform;
            new GameObject("TipPanel").transform.parent = root.transform;
            // As NGUI's UIRoot: the UI's 720 units fill the camera's 2 world units, so a move in
            // world units (Translate) covers 360 UI units.
            root.transform.localScale = Vector3.one * (2f / 720f);
        }
        return GameObject.Find(path).transform;
    }

    /// <summary>
    /// Closes the panel; a panel that is not open is left alone.
    /// </summary>
    public void ClosePanel(EUILogicType type)
    {
        GameObject panel;
        if (!m_mapPanel.TryGetValue(type, out panel))
        {
            return;
        }
        m_mapPanel.Remove(type);
        if (panel != null)
        {
            GameObject.Destroy(panel);
        }
        DependResourceManager.Instance.ReleaseResource(type + "_uipkg");
    }
}
