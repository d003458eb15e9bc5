using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the scheduled timers once a frame; a callback may dispose timers and schedule new ones
/// while it ticks.
/// </summary>
public class TimerManager : Singleton<TimerManager>
{
    private List<Timer> m_listTimer = new List<Timer>();
    private Timer m_curTimer;

    public Timer Schedule(float interval, TimerTickCallback callback, bool bIgnoreTimeScale = false)
    {
        Timer timer = new Timer();
        timer.interval = interval;
        timer.onTimerTick = callback;
        m_listTimer.Add(timer);
        return timer;
    }

    /// <summary>
    /// Removes one timer with this callback, the ticking one first: a callback made twice from one
    /// lambda is equal to the other, and each of its timers disposes only itself.
    /// </summary>
    public void Dispose(TimerTickCallback callback)
    {
        Timer timer = (m_curTimer != null && m_curTimer.onTimerTick == callback) ? m_curTimer : m_listTimer.Find(t => t.onTimerTick == callback);
        if (timer != null)
        {
            timer.disposed = true;
            m_listTimer.Remove(timer);
        }
    }

    public void Update()
    {
        foreach (Timer timer in m_listTimer.ToArray())
        {
            if (timer.disposed)
            {
                continue;
            }
            timer.elapsed += Time.deltaTime;
            if (timer.elapsed >= timer.interval)
            {
                timer.elapsed -= timer.interval;
                m_curTimer = timer;
                timer.onTimerTick(timer);
                m_curTimer = null;
            }
        }
    }
}
