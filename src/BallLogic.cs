/*
 * Runs a two-sided ball match in several player setups. The Model_* methods rebuild the player
 * list, reset the ball and enter ready. LateUpdate drives everything each frame. In ready it
 * counts down two seconds before go. In go it turns direction flags into player headings and
 * separates players that run into each other. It then updates every player and the ball in all
 * states. Ball calls Goal, which freezes the players; in AI-only play, Goal restarts the match
 * after two seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallLogic : Singleton<BallLogic>
{
    /// <summary>
    /// Owns the players. Clear calls Release on each before the list is emptied.
    /// </summary>
    private List<Player>                             PlayerList  = new List<Player>();
    public Ball                                    ball;
    public EPlayModel                                playModel;
    /// <summary>
    /// Players moved by the left and right direction flags. They are null when no human drives that
    /// side, and CheckTouch skips them then.
    /// </summary>
    public Player ControlPlayer;
    public Player ControlPlayerRed;
    /// <summary>
    /// Direction flags read by CheckTouch every go frame. Clear resets them so input is not carried
    /// into a new match.
    /// </summary>
    public  bool                                      bPressUp;
    public  bool                                      bPressdown;
    public bool                                      bPressleft;
    public bool                                      bPressright;

    public bool                                      bPressRedUp;
    public bool                                      bPressReddown;
    public bool                                      bPressRedleft;
    public bool                                      bPressRedright;
    public EGameState                                gameState;
    /// <summary>
    /// Countdown in seconds for the ready state. ChangeState sets it to 2.
    /// </summary>
    public float effectTime;

    /// <summary>
    /// Sets playModel itself, unlike the other Model_* methods, which rely on ReInit. This keeps
    /// the mode correct when Goal's timer calls it directly.
    /// </summary>
    public void Model_AIvsAI()
    {
        playModel = EPlayModel.AivsAi;
        // Clear runs before players are added and before ChangeState(ready). This way the ready
        // state reaches only the new players.
        Clear();
        Player blue = new Player(1);
        blue.bBlue = true;
        blue.bAi = true;
        blue.init();
        PlayerList.Add(blue);
        Player red = new Player(3);
        red.bBlue = false;
        red.bAi = true;
        red.init();
        PlayerList.Add(red);
        

        ball = Ball.Instance;
        ball.Init();
        ChangeState(EGameState.EGameState_ready);
    }

    public void Model_1vsAI()
    {
        Clear();
        Player blue = new Player(1);
        blue.bBlue = true;
        blue.bAi = false;
        blue.init();
        PlayerList.Add(blue);
        ControlPlayer = blue;
        Player red = new Player(3);
        red.bBlue = false;
        red.bAi = true;
        red.init();
        PlayerList.Add(red);
        red = new Player(4);
        red.bBlue = false;
        red.init();
        PlayerList.Add(red);

        ball = Ball.Instance;
        ball.Init();
        ChangeState(EGameState.EGameState_ready);
    }

    public void Model_1AIvs2AI()
    {
        Clear();
        Player blue = new Player(1);
        blue.bBlue = true;
        blue.bAi = false;
        blue.init();
        PlayerList.Add(blue);
        ControlPlayer = blue;

        blue = new Player(2);
        blue.bBlue = true;
        blue.bAi = true;
        blue.init();
        PlayerList.Add(blue);

        Player red = new Player(3);
        red.bBlue = false;
        red.bAi = true;
        red.init();
        PlayerList.Add(red);

        red = new Player(4);
        red.bBlue = false;
        red.init();
        PlayerList.Add(red);

        ball = Ball.Instance;
        ball.Init();
        ChangeState(EGameState.EGameState_ready);
    }

    public void Model_1vs2()
    {
        Clear();
        Player blue = new Player(1);
        blue.bBlue = true;
        blue.bAi = false;
        blue.init();
        PlayerList.Add(blue);
        ControlPlayer = blue;
        Player red = new Player(3);
        red.bBlue = false;
        red.bAi = false;
        red.init();
        PlayerList.Add(red);
        ControlPlayerRed = red;

        ball = Ball.Instance;
        ball.Init();
        ChangeState(EGameState.EGameState_ready);
    }

    /// <summary>
    /// Each Model_* ends in ready, and the controls appear only on go. Hiding them here keeps them
    /// off during the countdown. The random index picks one entry of BallUI.bgColor for both
    /// background sprites.
    /// </summary>
    public void ReInit(EPlayModel model)
    {
        playModel = model;
        if(playModel == EPlayModel.AivsAi)
        {
            Model_AIvsAI();
        }
        else if(playModel == EPlayModel.BvsAi)
        {
            Model_1vsAI();
        }
        else if (playModel == EPlayModel.BvsRed)
        {
            Model_1vs2();
        }
        else if (playModel == EPlayModel.BAIvs2Ai)
        {
            Model_1AIvs2AI();
        }
        BallUI.Instance.transform.Find("control/left").gameObject.SetActive(false);
        BallUI.Instance.transform.Find("control/right").gameObject.SetActive(false);
        int i = BattleFuncion.GetRandom(0,5);
        BallUI.Instance.transform.Find("bg").gameObject.GetComponent<UISprite>().color = BallUI.Instance.bgColor[i];
        BallUI.Instance.transform.Find("line/bg").gameObject.GetComponent<UISprite>().color = BallUI.Instance.bgColor[i];
        BallUI.Instance.transform.Find("line/bg").gameObject.GetComponent<UISprite>().alpha = 0.39215687f;
    }

    public void Goal(bool blue)
    {
        // The match leaves go, so input and collisions stop until the next round's ready.
        ChangeState(EGameState.EGameState_goal);
        for (int i = 0; i< PlayerList.Count; i++ )
        {
            PlayerList[i].ChangeState(EPlayerState.snull);
        }
        // In AI-only play, a one-shot timer disposes itself and rebuilds the match after two
        // seconds. Rechecking the mode inside the callback means a mode change made during the
        // delay is not overwritten. Other modes only play the goal animation here.
        if(playModel == EPlayModel.AivsAi)
        {
            TimerManager.Instance.Schedule(2.0f, delegate(Timer timer) {
                TimerManager.Instance.Dispose(timer.onTimerTick);
                if(playModel == EPlayModel.AivsAi)
                {
                    Model_AIvsAI();
                }
            }, true);
        }
        else if(blue)
        {
            BallUI.Instance.PlayGoalB();
        }
        else
        {
            BallUI.Instance.PlayGoalR();
        }
        AudioTools.PlaySound("goal_soundpkg", 1.0f, 1.0f);
    }
    /// <summary>
    /// Player and ball updates run in every state, so the ball keeps moving after a goal. Ball's
    /// bGoal latch stops a second report. Players update before the ball.
    /// </summary>
    public void LateUpdate()
    {
        switch (gameState)
        {
            case EGameState.EGameState_ready:
                {
                    // With effectTime starting at 2.0, about 120 frames at 60 fps pass before go.
                    effectTime -= Time.deltaTime;
                    if(effectTime<0)
                    {
                        ChangeState(EGameState.EGameState_go);
                    }
                }
                break;
            case EGameState.EGameState_go:
                CheckTouch();
                CheckCollisionLow();
                break;
            case EGameState.EGameState_goal:
                break;
            case EGameState.EGameState_end:
                break;
        }
        for (int i = 0; i < PlayerList.Count; i++)
        {
            PlayerList[i].Update();
        }
        ball.Update();
    }

    /// <summary>
    /// Only one direction counts each frame: up, then right, then left, then down. With no flag
    /// set, the player goes idle. A player in fantan ignores input. ChangeState is called only on
    /// an actual transition.
    /// </summary>
    private void CheckTouch()
    {
        if (ControlPlayer == null)
        { return; }
        if (ControlPlayer.State!=EPlayerState.fantan)
        {
            if (bPressUp)
            {
                ControlPlayer.setAngle(90.0f);
                if (ControlPlayer.State != EPlayerState.go)
                {
                    ControlPlayer.ChangeState(EPlayerState.go);
                }
            }
            else if (bPressright)
            {
                ControlPlayer.setAngle(0.0f);
                if (ControlPlayer.State != EPlayerState.go)
                {
                    ControlPlayer.ChangeState(EPlayerState.go);
                }
            }
            else if (bPressleft)
            {
                ControlPlayer.setAngle(180.0f);
                if (ControlPlayer.State != EPlayerState.go)
                {
                    ControlPlayer.ChangeState(EPlayerState.go);
                }
            }
            else if (bPressdown)
            {
                ControlPlayer.setAngle(-90.0f);
                if (ControlPlayer.State != EPlayerState.go)
                {
                    ControlPlayer.ChangeState(EPlayerState.go);
                }
            }
            else
            {
                if (ControlPlayer.State != EPlayerState.idle)
                {
                    ControlPlayer.ChangeState(EPlayerState.idle);
                }
            }
        }
        if (ControlPlayerRed != null&&ControlPlayerRed.State != EPlayerState.fantan)
        {
            if (bPressRedUp)
            {
                ControlPlayerRed.setAngle(90.0f);
                if (ControlPlayerRed.State != EPlayerState.go)
                {
                    ControlPlayerRed.ChangeState(EPlayerState.go);
                }
            }
            else if (bPressRedright)
            {
                ControlPlayerRed.setAngle(0.0f);
                if (ControlPlayerRed.State != EPlayerState.go)
                {
                    ControlPlayerRed.ChangeState(EPlayerState.go);
                }
            }
            else if (bPressRedleft)
            {
                ControlPlayerRed.setAngle(180.0f);
                if (ControlPlayerRed.State != EPlayerState.go)
                {
                    ControlPlayerRed.ChangeState(EPlayerState.go);
                }
            }
            else if (bPressReddown)
            {
                ControlPlayerRed.setAngle(-90.0f);
                if (ControlPlayerRed.State != EPlayerState.go)
                {
                    ControlPlayerRed.ChangeState(EPlayerState.go);
                }
            }
            else
            {
                if (ControlPlayerRed.State != EPlayerState.idle)
                {
                    ControlPlayerRed.ChangeState(EPlayerState.idle);
                }
            }
        }
    }
    /// <summary>
    /// Entering ready resets the countdown and sets every player to ready. Entering go sets AI
    /// players to think and sets the ball to idle, which ends its ready fade. It also shows the
    /// control panels for the current mode. The null, goal and end states only record the state.
    /// </summary>
    public void ChangeState(EGameState state)
    {
        gameState = state;
        Debug.LogError(gameState.ToString());
        switch (gameState)
        {
            case EGameState.EGameState_ready:
                {
                        effectTime = 2.0f;
                        for (int i = 0; i < PlayerList.Count; i++)
                        {
                            PlayerList[i].ChangeState(EPlayerState.ready);
                        }
                }
                break;
            case EGameState.EGameState_go:
                for (int i = 0; i < PlayerList.Count; i++)
                {
                    if (PlayerList[i].bAi)
                    {
                        PlayerList[i].ChangeState(EPlayerState.think);
                    }
                }
                ball.changeState(EBallState.idle);
                if(playModel == EPlayModel.AivsAi)
                {
                    BallUI.Instance.transform.Find("control/left").gameObject.SetActive(false);
                    BallUI.Instance.transform.Find("control/right").gameObject.SetActive(false);
                }
                if (playModel == EPlayModel.BvsAi)
                {
                    BallUI.Instance.transform.Find("control/left").gameObject.SetActive(true);
                    BallUI.Instance.transform.Find("control/right").gameObject.SetActive(false);
                }
                else if (playModel == EPlayModel.BvsRed)
                {
                    BallUI.Instance.transform.Find("control/left").gameObject.SetActive(true);
                    BallUI.Instance.transform.Find("control/right").gameObject.SetActive(true);
                }
                else if (playModel == EPlayModel.BAIvs2Ai)
                {
                    BallUI.Instance.transform.Find("control/left").gameObject.SetActive(true);
                    BallUI.Instance.transform.Find("control/right").gameObject.SetActive(false);
                }
                break;
            case EGameState.EGameState_goal:
                break;
            case EGameState.EGameState_end:
                break;
        }
    }
    /// <summary>
    /// Checks each pair once (k &gt; i). A pair counts only when the two players are within two
    /// radii, their raw angle values differ by less than 10, and both are in go or fantan. An AI
    /// player, preferring the lower index, is turned around and nudged along the new heading. If
    /// neither is AI, player i is nudged along its old heading and then turned.
    /// </summary>
    private void CheckCollisionLow()
    {
        for (int i = 0; i < PlayerList.Count; i++)
        {
            for (int k = i+1; k < PlayerList.Count; k++)
            {
                if (i == k)
                { continue; }

                if(Vector3.Distance(PlayerList[i].GetPosition(), PlayerList[k].GetPosition())<=Player.Radius*2)
                {
                    if (Mathf.Abs(PlayerList[i].angle - PlayerList[k].angle) < 10)
                    {
                        if (PlayerList[i].State == EPlayerState.go || PlayerList[i].State == EPlayerState.fantan)
                        {
                            if (PlayerList[k].State == EPlayerState.go || PlayerList[k].State == EPlayerState.fantan)
                            {
                                if (PlayerList[i].bAi)
                                {
                                    PlayerList[i].setAngle(PlayerList[i].angle + 180.0f);
                                    PlayerList[i].ModelTrans.Translate(Vector3.right * PlayerList[i].maxSpeed * Time.deltaTime * 0.01f);
                                }
                                else if (PlayerList[k].bAi)
                                {
                                    PlayerList[k].setAngle(PlayerList[k].angle + 180.0f);
                                    PlayerList[k].ModelTrans.Translate(Vector3.right * PlayerList[k].maxSpeed * Time.deltaTime * 0.01f);
                                }
                                else
                                {
                                    PlayerList[i].ModelTrans.Translate(Vector3.right * PlayerList[i].maxSpeed * Time.deltaTime * 0.01f);
                                    PlayerList[i].setAngle(PlayerList[i].angle + 180.0f);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns the first other player within two radii, in list order, or null when none is close.
    /// </summary>
    public Player CheckCollisionWithPlayer(Player player)
    {
        for (int i = 0; i < PlayerList.Count; i++)
        {
            if (PlayerList[i] == player)
            { continue; }
            if (Vector3.Distance(player.GetPosition(), PlayerList[i].GetPosition()) <= Player.Radius * 2)
            {
                return PlayerList[i];
            }
        }
        return null;
    }
    private void Clear()
    {
        for (int i = 0; i < PlayerList.Count; i++)
        {
            PlayerList[i].Release();
        }
        PlayerList.Clear();
        ControlPlayerRed = null;
        ControlPlayer = null;
        bPressUp = false;
        bPressdown = false;
        bPressleft = false;
        bPressright = false;

        bPressRedUp = false;
        bPressReddown = false;
        bPressRedleft = false;
        bPressRedright = false;
        // ChangeState with the null state only records it, so no players or ball are touched while
        // the list is empty.
        ChangeState(EGameState.EGameState_null);
        BallUI.Instance.transform.Find("control/left").gameObject.SetActive(false);
        BallUI.Instance.transform.Find("control/right").gameObject.SetActive(false);
    }

}
