/*
 * Each test works the match from outside, through menu clicks and pad presses sent with
 * UICamera.Notify. It also places the ball and players directly and steps time with EngineLoop,
 * then reads positions, states and labels. Choose restarts the game, opens the menu and clicks a
 * mode, running 0.55 s. Play then adds 2.05 s, after which the game state is go and the pads are
 * shown. Tests that change mode wrap their body in try/finally and call Choose("aivsai") at the
 * end, so the next test starts from AI vs AI. UI, Menu and Logic look up the singletons on every
 * read, so they see whatever instance is current after a restart.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The match inside its panels, run frame by frame from the open BallUI. Each test chooses its
/// mode through the menu and leaves the match in AI vs AI.
/// </summary>
public class MatchTests
{
    private static Transform UI
    {
        get { return BallUI.Instance.transform; }
    }

    private static Transform Menu
    {
        get { return MenuUI.Instance.transform; }
    }

    private static BallLogic Logic
    {
        get { return Singleton<BallLogic>.Instance; }
    }

    private static bool Active(string path)
    {
        // activeSelf is the object's own flag; it stays true for a child even while a parent is
        // hidden.
        return UI.Find(path).gameObject.activeSelf;
    }

    private static string Score()
    {
        return Menu.Find("score").GetComponent<UILabel>().text;
    }

    /// <summary>Opens the menu and clicks a mode button; returns in the new round's ready time.</summary>
    private static void Choose(string button)
    {
        TestGame.Start();
        TestGame.Click(Menu.Find("menu").gameObject);
        TestGame.Click(Menu.Find("model/" + button).gameObject);
        EngineLoop.RunSeconds(0.55f);
    }

    /// <summary>Chooses the mode and waits until the round is in play.</summary>
    private static void Play(string button)
    {
        Choose(button);
        EngineLoop.RunSeconds(2.05f);
    }

    /// <summary>The team markers shown before kickoff, one for each player of the roster.</summary>
    private static string Roster()
    {
        var names = new List<string>();
        foreach (Transform t in UI.Find("game"))
        {
            if (t.name == "team(Clone)")
            {
                names.Add(t.GetComponent<UISprite>().spriteName);
            }
        }
        // Ordinal sorting puts capitalised names first and fixes the order whatever the creation
        // order, e.g. "Air Air blue1".
        names.Sort(StringComparer.Ordinal);
        return string.Join(" ", names);
    }

    private static void Press(string pad, bool state)
    {
        // Sends OnPress to the pad object the way a touch would; true holds the pad down and false
        // releases it.
        UICamera.Notify(UI.Find("control/" + pad).gameObject, "OnPress", state);
    }

    [Fact]
    public void AiVsAiPlaysByItselfAndStartsANewRoundTwoSecondsAfterAGoal()
    {
        Play("aivsai");
        Ball ball = Ball.Instance;
        var last = new Dictionary<Transform, Vector3>();
        bool ranAtBall = false, kicked = false, moved = false, bounced = false;
        float kickTime = ball.collisiontime, goalAt = -1f, roundAt = -1f;
        Vector3 ballAt = ball.GetPosition();
        // Runs at most 180 seconds' worth of frames at 60 a second, stopping early once a new
        // round has begun and all four behaviours were seen.
        for (int f = 0; f < 60 * 180 && (roundAt < 0f || !(ranAtBall && kicked && moved && bounced)); f++)
        {
            EngineLoop.RunFrame();
            Vector3 b = ball.GetPosition();
            foreach (Transform p in UI.Find("game"))
            {
                Vector3 before;
                // Only player clones that moved more than 0.5 units since their last recorded
                // position are tested, so standing players cannot count as running.
                if (p.name == "player(Clone)" && last.TryGetValue(p, out before) && Vector3.Distance(before, p.localPosition) > 0.5f)
                {
                    // A step taken facing the ball, along the heading.
                    ranAtBall |= Vector3.Angle(p.right, b - before) < 10f && Vector3.Angle(p.right, p.localPosition - before) < 1f;
                }
                last[p] = p.localPosition;
            }
            // kicked needs collisiontime to differ from its start value while the ball is in go;
            // moved needs the position to change while in go.
            kicked |= ball.collisiontime != kickTime && ball.ballState == EBallState.go;
            moved |= ball.ballState == EBallState.go && b != ballAt;
            // The ball sits exactly on a wall limit, x = ±594, y = 246 or y = -300, the clamps the
            // Bounce cases show.
            bounced |= Mathf.Abs(b.x) == 594f || b.y == 246f || b.y == -300f;
            ballAt = b;
            // goalAt is the first frame bGoal is set and roundAt the first frame it clears
            // afterwards, when the ball must be ready at the kickoff spot (0, -26).
            if (goalAt < 0f && ball.bGoal)
            {
                goalAt = Time.time;
            }
            else if (goalAt >= 0f && roundAt < 0f && !ball.bGoal)
            {
                roundAt = Time.time;
                Assert.Equal(EBallState.ready, ball.ballState);
                Assert.Equal(new Vector3(0f, -26f, 0f), b);
            }
        }

        Assert.True(ranAtBall && kicked && moved && bounced, "ran " + ranAtBall + " kicked " + kicked + " moved " + moved + " bounced " + bounced);
        // The new round must begin between 2 and 2.05 seconds after the goal.
        Assert.InRange(roundAt - goalAt, 2f, 2.05f);
        Assert.Equal(EPlayModel.AivsAi, Logic.playModel);
    }

    [Fact]
    public void ModeButtonsBuildTheRosterAndPadsWithTheScoreResetAndTheMenuButtonShowsThemAgain()
    {
        try
        {
            // Each tuple holds the mode button, the sorted roster it must show, and whether the
            // right pad appears, which is true here only for bvsred.
            var modes = new[]
            {
                Tuple.Create("bvsai", "Air Air blue1", false),
                Tuple.Create("bvsred", "blue1 red2", true),
                Tuple.Create("baivs2ai", "Aib Air Air blue1", false),
            };
            foreach (var mode in modes)
            {
                // The score is set to 3:0 before each choice so that reading "0:0" afterwards
                // proves Choose reset it.
                BallUI.Instance.scoreBlue = 3;
                MenuUI.Instance.ScoreSet(3, 0);
                Choose(mode.Item1);
                Assert.False(Menu.Find("model").gameObject.activeSelf);
                Assert.Equal("0:0", Score());
                Assert.Equal(mode.Item2, Roster());
                // During the ready time the pads stay hidden; 2.05 s later the state is go and the
                // left pad is shown.
                Assert.False(Active("control/left"));
                EngineLoop.RunSeconds(2.05f);
                Assert.Equal(EGameState.EGameState_go, Logic.gameState);
                Assert.True(Active("control/left"));
                Assert.Equal(mode.Item3, Active("control/right"));
            }

            // Clicking the menu mid-match brings back the mode list and mask and hides the pads.
            TestGame.Click(Menu.Find("menu").gameObject);
            Assert.True(Menu.Find("model").gameObject.activeSelf);
            Assert.True(Active("mask"));
            Assert.False(Active("control/left"));
        }
        finally
        {
            Choose("aivsai");
        }
    }

    [Fact]
    public void PadsSteerTheBlueAndInOneVsTwoTheRedPlayer()
    {
        try
        {
            Play("bvsred");
            // These are the two human players; the left pad steers blue and the right pad steers
            // red.
            Player blue = Logic.ControlPlayer, red = Logic.ControlPlayerRed;
            Vector3 b0 = blue.GetPosition(), r0 = red.GetPosition();
            Press("left/right", true);
            Press("right/up", true);
            EngineLoop.RunSeconds(0.5f);
            Assert.Equal(EPlayerState.go, blue.State);
            // Angle 0 heads along +x, so blue moves more than 10 units right with y unchanged;
            // angle 90 heads up, raising red's y.
            Assert.Equal(0f, blue.angle);
            Assert.True(blue.GetPosition().x > b0.x + 10f && Mathf.Abs(blue.GetPosition().y - b0.y) < 0.01f);
            Assert.Equal(90f, red.angle);
            Assert.True(red.GetPosition().y > r0.y + 10f);

            Press("left/right", false);
            Press("right/up", false);
            EngineLoop.RunFrame();
            // One frame after release both players are idle again.
            Assert.Equal(EPlayerState.idle, blue.State);
            Assert.Equal(EPlayerState.idle, red.State);
        }
        finally
        {
            Choose("aivsai");
        }
    }

    [Fact]
    public void AGoalInAHumanModeSlidesThePanelAndResetsTheFieldAndTheFifthShowsTheWin()
    {
        try
        {
            Play("bvsred");
            Ball ball = Ball.Instance;
            // x = 610 at goal height is past the right limit of 594 in the goal mouth, so the next
            // frame counts a blue goal.
            ball.ModelTrans.localPosition = new Vector3(610f, -26f, 0f);
            EngineLoop.RunFrame();
            Assert.True(Active("tip/goalb"));
            Assert.Equal("1:0", Score());
            // The match leaves go: a pad does not move the frozen players.
            Assert.Equal(EGameState.EGameState_goal, Logic.gameState);
            Press("left/right", true);
            EngineLoop.RunFrame();
            // In the goal state the held pad leaves the player in snull instead of go.
            Assert.Equal(EPlayerState.snull, Logic.ControlPlayer.State);
            Press("left/right", false);
            // About 1.1 s after the goal the panel has slid to x = -850. At 2.2 s the tip is gone
            // but the ball is not ready yet. After 0.15 s more the panel is back at 0, the ball
            // waits at the kickoff spot and the score is kept.
            EngineLoop.RunSeconds(1.1f);
            Assert.Equal(new Vector3(-850f, 0f, 0f), UI.localPosition);
            EngineLoop.RunSeconds(1.1f);
            Assert.False(Active("tip/goalb"));
            Assert.NotEqual(EBallState.ready, ball.ballState);
            EngineLoop.RunSeconds(0.15f);
            Assert.Equal(Vector3.zero, UI.localPosition);
            Assert.Equal(EPlayModel.BvsRed, Logic.playModel);
            Assert.Equal(EBallState.ready, ball.ballState);
            Assert.Equal(new Vector3(0f, -26f, 0f), ball.GetPosition());
            Assert.Equal("1:0", Score());
            // Each new player leaves only its shadow in the game, no copy at the scene root.
            var roots = (List<GameObject>)typeof(GameObject).GetField("roots", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.DoesNotContain(roots, g => g.name == "playershadow(Clone)");

            EngineLoop.RunSeconds(2.1f);
            // With red already at 4, one more red goal makes 1:5; 2.05 s later the red win tip
            // shows, both pads stay hidden and the panel has returned to 0.
            BallUI.Instance.scoreRed = 4;
            ball.ModelTrans.localPosition = new Vector3(-610f, -26f, 0f);
            EngineLoop.RunFrame();
            Assert.Equal("1:5", Score());
            EngineLoop.RunSeconds(2.05f);
            Assert.True(Active("tip/rwin"));
            Assert.False(Active("tip/bwin"));
            Assert.False(Active("control/left") || Active("control/right"));
            Assert.Equal(Vector3.zero, UI.localPosition);
        }
        finally
        {
            Choose("aivsai");
        }
        // The finally block's restart hides the win tip again.
        Assert.False(Active("tip/rwin"));
    }

    [Fact]
    public void PopWordShowsItsTextInItsColourAndGoesAndChangeDayEffectClosesItself()
    {
        TestGame.Start();
        PopWordUI.Instance.Pop("+ 1000", Color.yellow);
        // Two frames let the pop appear. By 1.6 s it has closed itself, and the kept reference
        // then compares false, as a destroyed Unity object does.
        EngineLoop.RunFrames(2);
        GameObject pop = PanelManager.Instance.GetPanel(EUILogicType.PopWordUI);
        UILabel label = pop.transform.Find("label").GetComponent<UILabel>();
        Assert.Equal("+ 1000", label.text);
        Assert.Equal(Color.yellow, label.color);
        EngineLoop.RunSeconds(1.6f);
        Assert.Null(PanelManager.Instance.GetPanel(EUILogicType.PopWordUI));
        Assert.False(pop);

        ChangeDayEffectUI.Instance.Open(0.5f, 0.25f);
        EngineLoop.RunFrames(2);
        GameObject day = PanelManager.Instance.GetPanel(EUILogicType.ChangeDayEffectUI);
        UISprite bg = day.transform.Find("bg").GetComponent<UISprite>();
        // At 0.6 s the background alpha lies strictly between 0 and 1, and by 0.9 s the effect
        // panel has closed itself.
        EngineLoop.RunSeconds(0.6f);
        Assert.InRange(bg.alpha, 0.01f, 0.99f);
        EngineLoop.RunSeconds(0.3f);
        Assert.Null(PanelManager.Instance.GetPanel(EUILogicType.ChangeDayEffectUI));
        Assert.False(day);
    }

    /// <summary>Puts the resting ball at a place with a heading and runs one frame.</summary>
    private static void Bounce(Vector3 at, float angle, Vector3 to, float angleAfter, float speedUp)
    {
        Ball ball = Ball.Instance;
        ball.ModelTrans.localPosition = at;
        ball.setAngle(angle);
        // The speed is read before the frame so speedUp states exactly what one frame, and so one
        // bounce, adds.
        float speed = ball.moveSpeed;
        EngineLoop.RunFrame();
        Assert.Equal(to, ball.GetPosition());
        Assert.Equal(angleAfter, ball.angle, 3);
        Assert.Equal(speed + speedUp, ball.moveSpeed, 3);
    }

    [Fact]
    public void TheBallBouncesOffTheWallsAndTheBackOfTheGoalAndScoresOncePerRound()
    {
        try
        {
            // 1 vs 2 has no AI: nothing but the test moves the resting ball.
            Play("bvsred");
            // Left-wall hits mirror the heading (160 to 20, 200 to 340) and the top wall mirrors
            // 30 to 330, while the right and bottom cases expect 105 and 155. Each clamps the ball
            // to its limit and adds 1 to the speed.
            Bounce(new Vector3(-600f, 100f, 0f), 160f, new Vector3(-594f, 100f, 0f), 20f, 1f);
            Bounce(new Vector3(-600f, 100f, 0f), 200f, new Vector3(-594f, 100f, 0f), 340f, 1f);
            Bounce(new Vector3(600f, 200f, 0f), 90f, new Vector3(594f, 200f, 0f), 105f, 1f);
            Bounce(new Vector3(0f, 250f, 0f), 30f, new Vector3(0f, 246f, 0f), 330f, 1f);
            Bounce(new Vector3(0f, -305f, 0f), 190f, new Vector3(0f, -300f, 0f), 155f, 1f);
            // At x = -600 with heading 30 the resting ball stays put, keeps heading and speed, and
            // scores nothing.
            Bounce(new Vector3(-600f, 0f, 0f), 30f, new Vector3(-600f, 0f, 0f), 30f, 0f);
            Assert.Equal("0:0", Score());

            // Inside the left goal at x = -620 the ball bounces off the back to -615 and red
            // scores; five frames later the count is still 1, and bGoal has cleared 2.4 s after
            // that.
            Bounce(new Vector3(-620f, 0f, 0f), 200f, new Vector3(-615f, 0f, 0f), 340f, 1f);
            Assert.Equal("0:1", Score());
            EngineLoop.RunFrames(5);
            Assert.Equal(1, BallUI.Instance.scoreRed);
            EngineLoop.RunSeconds(2.4f);
            Assert.False(Ball.Instance.bGoal);
        }
        finally
        {
            Choose("aivsai");
        }
    }

    [Fact]
    public void APlayerRunningIntoAStandingOneBouncesBackAndOneOfTwoRunningTheSameWayTurns()
    {
        try
        {
            Play("bvsred");
            Player blue = Logic.ControlPlayer, red = Logic.ControlPlayerRed;
            // Blue starts 50 units left of red on the same row and runs right into it. After one
            // frame it is in fantan, heading within 80 degrees of +x, with red's id recorded.
            blue.ModelTrans.localPosition = new Vector3(-300f, -150f, 0f);
            red.ModelTrans.localPosition = new Vector3(-250f, -150f, 0f);
            Press("left/right", true);
            EngineLoop.RunFrame();
            Assert.Equal(EPlayerState.fantan, blue.State);
            Assert.True(blue.angle <= 80f || blue.angle >= 280f);
            Assert.Equal(red.ID, blue.LastCollisionplayerID);
            EngineLoop.RunFrames(10);
            Assert.Equal(EPlayerState.fantan, blue.State);
            // After 10 frames blue is still in fantan and more than two radii from red; 0.4 s
            // later it is back in go at heading 0 because the pad is still held.
            Assert.True(Vector3.Distance(blue.GetPosition(), red.GetPosition()) > Player.Radius * 2);
            EngineLoop.RunSeconds(0.4f);
            Assert.Equal(EPlayerState.go, blue.State);
            Assert.Equal(0f, blue.angle);
            Press("left/right", false);

            // Both run right side by side: the first of the two humans is turned back.
            Play("bvsred");
            blue = Logic.ControlPlayer;
            red = Logic.ControlPlayerRed;
            blue.ModelTrans.localPosition = new Vector3(-300f, -150f, 0f);
            // 40 units apart with both pads held right, one frame puts blue in fantan with a
            // heading between 100 and 260 while red keeps going at 0.
            red.ModelTrans.localPosition = new Vector3(-260f, -150f, 0f);
            Press("left/right", true);
            Press("right/right", true);
            EngineLoop.RunFrame();
            Assert.Equal(EPlayerState.fantan, blue.State);
            Assert.InRange(blue.angle, 100f, 260f);
            Assert.Equal(EPlayerState.go, red.State);
            Assert.Equal(0f, red.angle);
        }
        finally
        {
            Choose("aivsai");
        }
    }

    [Fact]
    public void TouchesByOnePlayerWithinFourTenthsOfASecondAddUpAndTooManyLetTheBallThrough()
    {
        try
        {
            Play("bvsred");
            Ball ball = Ball.Instance;
            Player blue = Logic.ControlPlayer, red = Logic.ControlPlayerRed;
            // Two blue touches 0.3 s apart count 2. After a further 0.5 s the count restarts at 1.
            // A touch by red also restarts it at 1 and makes red the last toucher.
            ball.CollisionPlayer(blue);
            EngineLoop.RunSeconds(0.3f);
            ball.CollisionPlayer(blue);
            Assert.Equal(2, ball.CollisionTimes);
            EngineLoop.RunSeconds(0.5f);
            ball.CollisionPlayer(blue);
            Assert.Equal(1, ball.CollisionTimes);
            ball.CollisionPlayer(red);
            Assert.Equal(1, ball.CollisionTimes);
            Assert.Equal(red.ID, ball.LastCollisionplayerID);

            // Four touches by red within 0.2 s: red does not kick the ball it touches until 0.2 s pass.
            ball.CollisionPlayer(red);
            ball.CollisionPlayer(red);
            ball.CollisionPlayer(red);
            // With red at four touches, the ball is placed 40 units to its right. It stays idle
            // for a frame, and 0.25 s later it is in go with the count at 5.
            ball.ModelTrans.localPosition = red.GetPosition() + new Vector3(40f, 0f, 0f);
            EngineLoop.RunFrame();
            Assert.Equal(EBallState.idle, ball.ballState);
            EngineLoop.RunSeconds(0.25f);
            Assert.Equal(EBallState.go, ball.ballState);
            Assert.Equal(5, ball.CollisionTimes);
        }
        finally
        {
            Choose("aivsai");
        }
    }
}
