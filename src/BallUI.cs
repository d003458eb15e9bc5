/// <summary>
/// Drives the in-game panel of a two-sided ball match, which is Blue against Red. Awake hides the
/// pieces, starts an AI-vs-AI match on BallLogic, routes LateUpdate to BallLogic, and wires the two
/// on-screen pads to BallLogic press flags. PlayGoalR and PlayGoalB keep the score, which MenuUI
/// mirrors, and play the goal tweens. Both then call changeEffect, which uses timers to either
/// declare a winner at five goals or fade the mask and restart play. modelEffect and
/// ShowChangeEffect reset the panel for a new mode, and ShowChangeEffect stamps changeEffectTime,
/// which a pending win banner reads.
/// </summary>
public class BallUI : UILogicBase
{
    private static BallUI _instance;

    public static BallUI Instance
    {
        get
        {
            // Created on first access; Awake later receives the behaviour that supplies transform
            // and mono.
            if (_instance == null)
            {
                _instance = new BallUI();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Goal counts for each side, both reset to zero only by modelEffect; either reaching 5 ends
    /// the match in changeEffect.
    /// </summary>
    public int scoreBlue;

    public int scoreRed;

    /// <summary>
    /// Time.time of the last ShowChangeEffect call; a win banner due within one second after it is
    /// skipped.
    /// </summary>
    private float changeEffectTime;

    /// <summary>
    /// Each channel is a 0-255 value divided by 255 to fit Unity's 0-1 colour range.
    /// </summary>
    public UnityEngine.Color[] bgColor = new UnityEngine.Color[]
    {
        new UnityEngine.Color(241/255.0F, 169/255.0F, 160/255.0F),
		new UnityEngine.Color(117/255.0F, 199/255.0F, 92/255.0F),
		new UnityEngine.Color(233/255.0F, 212/255.0F, 96/255.0F),
		new UnityEngine.Color(149/255.0F, 165/255.0F, 166/255.0F),
		new UnityEngine.Color(129/255.0F, 207/255.0F, 224/255.0F),
		new UnityEngine.Color(241/255.0F, 169/255.0F, 160/255.0F),
    };

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.BallUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);

        // Hides the player, shadow and team objects until BallLogic sets up the match.
        transform.Find("game/player").gameObject.SetActive(false);
        transform.Find("game/playershadow").gameObject.SetActive(false);
        transform.Find("game/team").gameObject.SetActive(false);
        Singleton<BallLogic>.Instance.Model_AIvsAI();
        // BallLogic does its per-frame work through this hook rather than a MonoBehaviour of its
        // own.
        mono.LateUpdateAction = this.LateUpdate;

        transform.Find("tip/goalr").gameObject.SetActive(false);
        transform.Find("tip/goalb").gameObject.SetActive(false);

        // Whole-panel tweens stay disabled so the panel does not move until a goal enables them.
        var tp = gameObject.GetComponent<TweenPosition>();
        tp.enabled = false;

        var ts = gameObject.GetComponent<TweenScale>();

        ts.enabled = false;

        transform.Find("mask").gameObject.SetActive(false);

        // Left pad buttons set BallLogic's unprefixed press flags, true while held and false on
        // release.
        mono.AddPress(transform.Find("control/left/up").gameObject, (UnityEngine.GameObject o, bool state) =>
        {
            Singleton<BallLogic>.Instance.bPressUp = state;
        });

        mono.AddPress(transform.Find("control/left/down").gameObject, (UnityEngine.GameObject o, bool state) =>
        {
            Singleton<BallLogic>.Instance.bPressdown = state;
        });

        mono.AddPress(transform.Find("control/left/left").gameObject, (UnityEngine.GameObject o, bool state) =>
        {
            Singleton<BallLogic>.Instance.bPressleft = state;
        });

        mono.AddPress(transform.Find("control/left/right").gameObject, (UnityEngine.GameObject o, bool state) =>
        {
            Singleton<BallLogic>.Instance.bPressright = state;
        });


        // Both pads are hidden right after wiring; their handlers stay registered for when they
        // are shown.
        transform.Find("control/left").gameObject.SetActive(false);
        transform.Find("control/right").gameObject.SetActive(false);


        // Right pad buttons set the Red-prefixed press flags in the same way.
        mono.AddPress(transform.Find("control/right/up").gameObject, (UnityEngine.GameObject o, bool state) =>
        {
            Singleton<BallLogic>.Instance.bPressRedUp = state;
        });

        mono.AddPress(transform.Find("control/right/down").gameObject, (UnityEngine.GameObject o, bool state) =>
        {
            Singleton<BallLogic>.Instance.bPressReddown = state;
        });

        mono.AddPress(transform.Find("control/right/left").gameObject, (UnityEngine.GameObject o, bool state) =>
        {
            Singleton<BallLogic>.Instance.bPressRedleft = state;
        });

        mono.AddPress(transform.Find("control/right/right").gameObject, (UnityEngine.GameObject o, bool state) =>
        {
            Singleton<BallLogic>.Instance.bPressRedright = state;
        });


        transform.Find("tip/bwin").gameObject.SetActive(false);
        transform.Find("tip/rwin").gameObject.SetActive(false);

        AudioTools.PlayMusic("theme_game_soundpkg", 0.6f, true);
        // Quits unless the running application identifier equals this exact package string.
        if ("com.pelnotix.football" != UnityEngine.Application.identifier)
        {
            UnityEngine.Application.Quit();
        }
    }

    public void LateUpdate()
    {
        Singleton<BallLogic>.Instance.LateUpdate();
    }

    /// <summary>
    /// Red scored, so the total rises, the red goal tip fades and slides in, and the panel slides
    /// to x=850 while scaling.
    /// </summary>
    public void PlayGoalR()
    {
        scoreRed++;
        transform.Find("tip/goalr").gameObject.SetActive(true);

        var ta = transform.Find("tip/goalr").gameObject.GetComponent<TweenAlpha>();
        ta.ResetToBeginning();
        ta.PlayForward();

        var tp = transform.Find("tip/goalr").gameObject.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.PlayForward();

        // The callback removes its own timer, so the tip hides once, 2 seconds after the goal.
        Singleton<TimerManager>.Instance.Schedule(2f, delegate (Timer timer)
        {
            Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);
            transform.Find("tip/goalr").gameObject.SetActive(false);
        }, true);


        var tp1 = gameObject.GetComponent<TweenPosition>();
        tp1.enabled = true;
        // Restarting from zero each goal means repeated goals replay the same slide; reinit later
        // snaps it back.
        tp1.from = UnityEngine.Vector3.zero;
        tp1.to = new UnityEngine.Vector3(850, 0, 0);
        tp1.ResetToBeginning();
        tp1.PlayForward();

        var ts = gameObject.GetComponent<TweenScale>();
        ts.enabled = true;

        ts.ResetToBeginning();
        ts.PlayForward();

        // Passes Blue first and then Red, so MenuUI shows the new score before the round ends.
        MenuUI.Instance.ScoreSet(scoreBlue, scoreRed);

        changeEffect();
    }

    /// <summary>
    /// Mirror of PlayGoalR for Blue, with the panel sliding the other way, to x=-850.
    /// </summary>
    public void PlayGoalB()
    {
        scoreBlue++;
        transform.Find("tip/goalb").gameObject.SetActive(true);

        var ta = transform.Find("tip/goalb").gameObject.GetComponent<TweenAlpha>();
        ta.ResetToBeginning();
        ta.PlayForward();

        var tp = transform.Find("tip/goalb").gameObject.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.PlayForward();

        Singleton<TimerManager>.Instance.Schedule(2f, delegate (Timer timer)
        {
            Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);
            transform.Find("tip/goalb").gameObject.SetActive(false);
        }, true);


        var tp1 = gameObject.GetComponent<TweenPosition>();
        tp1.enabled = true;
        tp1.from = UnityEngine.Vector3.zero;
        tp1.to = new UnityEngine.Vector3(-850, 0, 0);
        tp1.ResetToBeginning();
        tp1.PlayForward();


        var ts = gameObject.GetComponent<TweenScale>();
        ts.enabled = true;

        ts.ResetToBeginning();
        ts.PlayForward();

        MenuUI.Instance.ScoreSet(scoreBlue, scoreRed);

        changeEffect();
    }

    private void changeEffect()
    {
        //==win
        if (scoreBlue >= 5 || scoreRed >= 5)
        {
            Singleton<TimerManager>.Instance.Schedule(2f, delegate (Timer timer)
            {
                Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);
                // The panel is reset before the timing check, so it returns to its origin even
                // when the banner is skipped.
                reinit();

                if (UnityEngine.Time.time - changeEffectTime < 1f)
                {
                    return;
                }

                // Any score not strictly in Blue's favour shows the Red banner.
                if (scoreBlue > scoreRed)
                {
                    transform.Find("tip/bwin").gameObject.SetActive(true);
                }
                else
                {
                    transform.Find("tip/rwin").gameObject.SetActive(true);
                }

                transform.Find("control/left").gameObject.SetActive(false);
                transform.Find("control/right").gameObject.SetActive(false);
            }, true);
        }
        else
        {
            // At 1.8 s the mask fades in tinted with the background colour, hiding the reset that
            // follows.
            Singleton<TimerManager>.Instance.Schedule(1.8f, delegate (Timer timer)
            {
                Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);

                transform.Find("mask").gameObject.SetActive(true);

                var ta = transform.Find("mask").gameObject.GetComponent<TweenAlpha>();
                ta.ResetToBeginning();
                ta.PlayForward();

                transform.Find("mask/Sprite").gameObject.GetComponent<UISprite>().color = transform.Find("bg").gameObject.GetComponent<UISprite>().color;

            }, true);


            // At 2.3 s, after the mask is up, BallLogic restarts in its current mode and the panel
            // tweens are cleared.
            Singleton<TimerManager>.Instance.Schedule(2.3f, delegate (Timer timer)
            {
                Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);

                Singleton<BallLogic>.Instance.ReInit(Singleton<BallLogic>.Instance.playModel);

                reinit();

            }, true);
        }
    }

    /// <summary>
    /// Starts a fresh match in the given mode, with scores zeroed at once so the delayed ScoreSet
    /// shows 0-0.
    /// </summary>
    public void modelEffect(EPlayModel model)
    {
        scoreBlue = 0;
        scoreRed = 0;

        transform.Find("mask").gameObject.SetActive(true);

        var ta = transform.Find("mask").gameObject.GetComponent<TweenAlpha>();
        ta.ResetToBeginning();
        ta.PlayForward();

        // Half a second lets the mask fade cover the panel before MenuUI and BallLogic switch to
        // the new mode.
        Singleton<TimerManager>.Instance.Schedule(0.5f, delegate (Timer timer)
        {
            Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);
            MenuUI.Instance.PlayModel();
            MenuUI.Instance.ScoreSet(scoreBlue, scoreRed);

            Singleton<BallLogic>.Instance.ReInit(model);

        }, true);


        // Win banners are cleared right away, not after the delay.
        transform.Find("tip/bwin").gameObject.SetActive(false);
        transform.Find("tip/rwin").gameObject.SetActive(false);
    }

    /// <summary>
    /// Tweens are disabled before the transform is reset so they cannot overwrite the origin
    /// position and unit scale.
    /// </summary>
    private void reinit()
    {
        var tp1 = gameObject.GetComponent<TweenPosition>();
        tp1.enabled = false;

        var ts = gameObject.GetComponent<TweenScale>();
        ts.enabled = false;

        transform.localPosition = UnityEngine.Vector3.zero;
        transform.localScale = UnityEngine.Vector3.one;
    }

    /// <summary>
    /// Fades in the mask with the background colour and hides every tip and both pads.
    /// </summary>
    public void ShowChangeEffect()
    {
        transform.Find("mask").gameObject.SetActive(true);

        var ta = transform.Find("mask").gameObject.GetComponent<TweenAlpha>();
        ta.ResetToBeginning();
        ta.PlayForward();

        transform.Find("mask/Sprite").gameObject.GetComponent<UISprite>().color = transform.Find("bg").gameObject.GetComponent<UISprite>().color;

        // Recording the time here makes a win banner that comes due in the next second skip
        // itself.
        changeEffectTime = UnityEngine.Time.time;

        transform.Find("tip/bwin").gameObject.SetActive(false);
        transform.Find("tip/rwin").gameObject.SetActive(false);

        transform.Find("control/left").gameObject.SetActive(false);
        transform.Find("control/right").gameObject.SetActive(false);

        transform.Find("tip/goalr").gameObject.SetActive(false);
        transform.Find("tip/goalb").gameObject.SetActive(false);
    }
}
