/// <summary>
/// 计时器回调方法
/// </summary>
public delegate void TimerTickCallback(Timer timer); 
