/*
 * Runs a tip panel that stays opaque for showTime seconds, fades its alpha from 1 to 0 over
 * fadeTime seconds, then closes itself. Open stores both times before it requests the panel,
 * because Awake reads them when PanelManager builds the view. Awake then chains two one-shot
 * timers: the first starts the fade and the second closes the panel. For example, Open(2, 1) fades
 * from 2 to 3 seconds and then closes.
 */
using UnityEngine;

/// <summary>
/// A full-screen cover that stays for a while, fades away and closes itself.
/// </summary>
public class ChangeDayEffectUI : UILogicBase
{
    private static ChangeDayEffectUI _instance;
    public static ChangeDayEffectUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ChangeDayEffectUI();
            }
            return _instance;
        }
    }

    private float m_fShowTime;
    private float m_fFadeTime;

    public void Open(float showTime, float fadeTime)
    {
        m_fShowTime = showTime;
        m_fFadeTime = fadeTime;
        PanelManager.Instance.CreateTipPanel(EUILogicType.ChangeDayEffectUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        // The tween stays disabled so it does not play until the first timer restarts it.
        TweenAlpha ta = gameObject.GetComponent<TweenAlpha>();
        ta.enabled = false;
        ta.from = 1f;
        ta.to = 0f;
        ta.duration = m_fFadeTime;
        Singleton<TimerManager>.Instance.Schedule(m_fShowTime, (Timer timer) =>
        {
            // Each timer disposes itself on its first tick, so the fade and the close each run
            // only once.
            Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);
            ta.ResetToBeginning();
            ta.PlayForward();
            Singleton<TimerManager>.Instance.Schedule(m_fFadeTime, (Timer fade) =>
            {
                Singleton<TimerManager>.Instance.Dispose(fade.onTimerTick);
                CloseUI();
            }, true);
        }, true);
    }
}
