/*
 * Main-scene logic: activating it loads MainScene, and initialising it shows a day-change effect,
 * then after 0.7 seconds closes the loading panel and opens the ball and menu UIs. A static
 * property fetches the scene instance from GameManager and caches it.
 */
using System;
using UnityEngine;


public class LogicMainScene : LogicSceneBase
{


    private float loadingValue = 0;
    private bool bshowLoading;
    private bool bShowMain = false;
    private static LogicMainScene _MainScene = null;
    private GameObject cameraTarget;
    private float maxLoading = 0.1f;
    public static LogicMainScene MainScene
    {
        get
        {

            if (_MainScene == null)
            {
                // Looked up once from GameManager under Logic_Main and cached; the cast throws if
                // that step holds a different scene type.
                _MainScene = (LogicMainScene)(Singleton<GameManager>.Instance.GetLogicScene(eLogicStep.Logic_Main));
            }
            return _MainScene;
        }
    }

    public override void OnInit()
    {

        base.OnInit();
        bshowLoading = true;
        maxLoading = 1f;
        // Runs the data callback directly instead of waiting for a load.
        DataLoadBack(null);

      }

    public void DataLoadBack(System.Object para)
    {
        Language.ChangeConfigString();  //updata language

        ChangeDayEffectUI.Instance.Open(1.0f, 0.25f);
        // The timer disposes itself on its first tick, then clears the loading flag so Update
        // stops calling updateLoading.
        TimerManager.Instance.Schedule(0.7f, (timer) =>
        {
            TimerManager.Instance.Dispose(timer.onTimerTick);
            bshowLoading = false;

            PanelManager.Instance.ClosePanel(EUILogicType.LoadingUI);

            BallUI.Instance.Open();

            MenuUI.Instance.Open();

        }, true);

    }

    public void StartGame(int index)
    {
        CleanGame();
    }

    public void CleanGame()
    {

    }

    public override void Active()
    {
        base.Active();
        LoadScene("MainScene");
        bShowMain = false;
    }
    public override void Deactive()
    {
        base.Deactive();
        // base.Deactive releases the scene before the music stops.
        AudioTools.StopMusic();
    }
    public override void Update()
    {
        base.Update();
        if (bshowLoading)
        {

            updateLoading();

        }
        else
        {

        }
    }

    public void updateLoading()
    {
    }
    //---------------------------
    private void CheckClick()
    {
        if (UICamera.isUISelected)
        {
            return;
        }
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

}
