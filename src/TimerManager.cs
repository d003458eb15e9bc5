using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the scheduled timers once a frame; a callback may dispose timers and schedule new ones
/// while it ticks.
/// </summary>
public class TimerManager : Singleton<TimerManager>
{
    private List<Timer> m_listTimer = new List<Timer>();

    public Timer Schedule(float interval, TimerTickCallback callback, bool bIgnoreTimeScale = false)
    {
        Timer timer = new Timer();
        timer.interval = interval;
        timer.onTimerTick = callback;
        m_listTimer.Add(timer);
        return timer;
    }

    public void Dispose(TimerTickCallback callback)
    {
        for (int i = m_listTimer.Count - 1; i >= 0; i--)
        {
            if (m_listTimer[i].onTimerTick == callback)
            {
                m_listTimer[i].disposed = true;
                m_listTimer.RemoveAt(i);
            }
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
                timer.onTimerTick(timer);
            }
        }
    }
}
