/// <summary>
/// 计时器回调方法
/// </summary>
public delegate void TimerTickCallback(Timer timer); 

/// <summary>
/// One scheduled callback: it ticks every interval seconds until it is disposed.
/// </summary>
public class Timer
{
    public float interval;
    public float elapsed;
    public bool disposed;
    public TimerTickCallback onTimerTick;
}
