/*
 * Pop stores the text and colour first. If the panel already exists, the text shows at once;
 * otherwise the panel's Awake shows it once PanelManager has built the view. Each show ends with a
 * one-shot timer that closes the panel after showTime seconds.
 */
using UnityEngine;

/// <summary>
/// Shows a short text in a colour on its tip panel for a moment.
/// </summary>
public class PopWordUI : UILogicBase
{
    private static PopWordUI _instance;
    public static PopWordUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PopWordUI();
            }
            return _instance;
        }
    }

    public float showTime = 1.5f;
    private string m_text;
    private Color m_color;

    public void Pop(string text, Color color)
    {
        m_text = text;
        m_color = color;
        if (PanelManager.Instance.GetPanel(EUILogicType.PopWordUI) != null)
        {
            Show();
            return;
        }
        PanelManager.Instance.CreateTipPanel(EUILogicType.PopWordUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        Show();
    }

    private void Show()
    {
        UILabel label = transform.Find("label").gameObject.GetComponent<UILabel>();
        label.text = m_text;
        label.color = m_color;
        // Disposing any pending Hide before scheduling a new one leaves a single close. A pop
        // during a pop restarts the 1.5-second count instead of closing early.
        Singleton<TimerManager>.Instance.Dispose(Hide);
        Singleton<TimerManager>.Instance.Schedule(showTime, Hide, true);
    }

    private void Hide(Timer timer)
    {
        Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);
        CloseUI();
    }
}
