/*
 * Tests of start-up, the timer manager and changes of logic step, all on the game that
 * TestGame.Start runs once. The two step tests always leave through BackToMain in a finally block,
 * so later tests find the main step, its panels and its music again. LoginTimers reads
 * TimerManager's private m_listTimer by reflection to count the timers still scheduled from
 * LoginSceneLogic.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartReachesTheMatchAndTheIdentifierCheckAsksToQuit()
    {
        TestGame.Start();

        Assert.Equal(eLogicStep.Logic_Main, GameManager.Instance.CurStep);
        Assert.NotNull(PanelManager.Instance.GetPanel(EUILogicType.BallUI));
        // BallUI.Awake built the AI vs AI roster and readied the match in the frame it asked to quit.
        Assert.Equal(EGameState.EGameState_ready, TestGame.StartState);
        // TestGame.Start counted two active player(Clone) nodes under BallUI's game node, in the
        // first frame the panels were open.
        Assert.Equal(2, TestGame.StartPlayers);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ATimerRepeatsUntilItDisposesItselfAndMayScheduleAnother()
    {
        TestGame.Start();
        int ticks = 0;
        int next = 0;
        // The 0.1 s timer keeps repeating until its own third tick disposes it. That tick also
        // schedules a second timer, which fires once and then disposes itself.
        TimerManager.Instance.Schedule(0.1f, (Timer timer) =>
        {
            if (++ticks == 3)
            {
                TimerManager.Instance.Dispose(timer.onTimerTick);
                TimerManager.Instance.Schedule(0.1f, (Timer other) =>
                {
                    next++;
                    TimerManager.Instance.Dispose(other.onTimerTick);
                });
            }
        });

        // After 0.25 s only the ticks at 0.1 s and 0.2 s have run. After another second the third
        // tick has stopped the timer, and the follow-up has fired exactly once.
        EngineLoop.RunSeconds(0.25f);
        Assert.Equal(2, ticks);
        EngineLoop.RunSeconds(1f);
        Assert.Equal(3, ticks);
        Assert.Equal(1, next);
    }

    [Fact]
    public void TheBattleStepLoadsItsSceneAndCountsItsLoadingTo1()
    {
        TestGame.Start();
        // The scene object is fetched before the step change, so its loading fields can be read
        // while the change runs.
        LogicBattleScene battle = (LogicBattleScene)GameManager.Instance.GetLogicScene(eLogicStep.Logic_Battle);
        try
        {
            GameManager.Instance.ChangeLogicStep(eLogicStep.Logic_Battle);
            int frames = 0;
            // Frames run until isLoading clears, capped at 100. The asserts then require exactly
            // 40 frames and a count that has reached AllCount.
            do
            {
                EngineLoop.RunFrame();
                frames++;
            }
            while (battle.isLoading && frames < 100);

            Assert.Equal("BattleScene", UnityEngine.SceneManagement.SceneManager.activeSceneName);
            Assert.True(battle.isInit);
            Assert.Equal(40, frames);
            Assert.Equal(battle.AllCount, battle.count);
            // Ten further frames must not start loading again; the count stays at 40.
            EngineLoop.RunFrames(10);
            Assert.False(battle.isLoading);
            Assert.Equal(40, battle.count);
        }
        finally
        {
            BackToMain();
        }
    }

    [Fact]
    public void TheLoginStepLoadsItsSceneAndItsTimerDisposesItself()
    {
        TestGame.Start();
        try
        {
            GameManager.Instance.ChangeLogicStep(eLogicStep.Logic_Login);
            EngineLoop.RunFrame();

            Assert.Equal("LoginScene", UnityEngine.SceneManagement.SceneManager.activeSceneName);
            Assert.True(GameManager.Instance.GetLogicScene(eLogicStep.Logic_Login).isInit);
            // One login timer is live right after the step begins, and it has disposed itself
            // within 0.6 s.
            Assert.Equal(1, LoginTimers());
            EngineLoop.RunSeconds(0.6f);
            Assert.Equal(0, LoginTimers());
        }
        finally
        {
            BackToMain();
        }
    }

    /// <summary>The timers that LoginSceneLogic scheduled and that still run.</summary>
    private static int LoginTimers()
    {
        FieldInfo field = typeof(TimerManager).GetField("m_listTimer", BindingFlags.NonPublic | BindingFlags.Instance);
        List<Timer> timers = (List<Timer>)field.GetValue(TimerManager.Instance);
        // StartsWith, not equality, so handlers declared in types nested inside LoginSceneLogic
        // are counted as well, since their full names begin with its name.
        return timers.FindAll(t => t.onTimerTick.Method.DeclaringType.FullName.StartsWith("LoginSceneLogic")).Count;
    }

    /// <summary>
    /// Puts the game back in the main step: the main scene loads again, DataLoadBack's cover fades
    /// and closes (BallUI and MenuUI are open already), and the match music that leaving the main
    /// step stopped plays again.
    /// </summary>
    private static void BackToMain()
    {
        GameManager.Instance.ChangeLogicStep(eLogicStep.Logic_Main);
        // 1.5 s covers the main scene reload and the cover's fade and close before the match music
        // is started again.
        EngineLoop.RunSeconds(1.5f);
        AudioTools.PlayMusic("theme_game_soundpkg", 0.6f, true);
    }
}
