/*
 * Login-scene logic that loads LoginScene when activated; its init only schedules a 0.5-second
 * timer that disposes itself when it fires.
 */
using UnityEngine;
public class LoginSceneLogic : LogicSceneBase
{
    private static TimerTickCallback fg;
    public override void OnInit()
    {
        base.OnInit();
        Singleton<TimerManager>.Instance.Schedule(0.5f,(timer)=>{ Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick); }, true);
        


    }
  


    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void Active()
    {
        base.Active();
  
        LoadScene("LoginScene");

    }
    public override void Deactive()
    {
        base.Deactive();
    }

    public override void Update()
    {
        base.Update();
    }
}
