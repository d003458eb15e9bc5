/*
 * Simulates the single ball on the pitch: it moves, spins, grows and shrinks with a shadow,
 * bounces off the pitch edges and reports goals. Init must run before the per-frame Update,
 * because it looks up the ball and shadow transforms and picks a random sprite. While the state is
 * go, Update slows the ball, moves it along its heading, and keeps the shadow in step. outCheck
 * then clamps the position, reflects the heading and calls BallLogic.Goal. CollisionPlayer only
 * records who touched the ball and how often in a row; it does not move the ball.
 */
using UnityEngine;

public class Ball : Singleton<Ball>
{
    public bool                                      bGoal;
    /// <summary>
    /// Per-sprite display width, indexed by the sprite number that Init picks. It shares its index
    /// with ballmaxspeed.
    /// </summary>
    private int[] ballwidth = new int[] { 10, 50, 46, 42, 42, 45, 45, 40, 44, 44, 30, 30, 46, 46, 50, 30, 35, 40, 42, 40, 45, 36 };
    /// <summary>
    /// Per-sprite speed cap, copied into maxSpeed by Init.
    /// </summary>
    private int[] ballmaxspeed = new int[] { 10, 25, 25, 25, 25, 28, 30, 25, 25, 24, 30, 30, 28, 28, 25, 30, 30, 20, 24, 20, 28, 30 };
    /// <summary>
    /// The shadow is a separate object, not a child of ModelTrans. Update therefore moves, rotates
    /// and scales it by hand to follow the ball.
    /// </summary>
    private Transform                       shadowTrans;
    public float Scale;
    private Transform ballSprite;
    /// <summary>
    /// The sprite's own spin in degrees. It is applied to ballSprite under ModelTrans, so it adds
    /// to the heading rotation.
    /// </summary>
    public float ballAngle;
    public float ScaleSpeed = 1.8f;
    public float maxScale = 2.0f;
    /// <summary>
    /// Heading in degrees, stored on ModelTrans's z rotation. The ball moves along its rotated
    /// local x axis: 0 is right and 90 is up.
    /// </summary>
    public float angle;
    public float angleSpeed = 60.0f;
    public float   speed;
    public Transform ModelTrans;
    public float moveSpeed = 10.0f;
    public float maxSpeed = 25.0f;
    /// <summary>
    /// Deceleration in speed units per second. Update subtracts it from moveSpeed each frame.
    /// </summary>
    public float   a = 15.0f;
    public static int Radius = 23;
    /// <summary>
    /// Together with collisiontime, these track runs of touches by one player for CollisionPlayer.
    /// </summary>
    public int                                       LastCollisionplayerID;
    public int                                       CollisionTimes;
    public float                                     collisiontime;
    public EBallState                                ballState = EBallState.ready;
    
    /// <summary>
    /// Resets the ball for a new round. Clearing bGoal here is what lets the next goal be reported.
    /// Restarting the sprite's alpha tween gives the fade that changeState stops once the ball
    /// leaves ready.
    /// </summary>
    public void Init()
    {
        ModelTrans              = BallUI.Instance.transform.Find("game/ball");
        ModelTrans.localPosition = Vector3.zero;
        ballSprite = ModelTrans.Find("sp");
        LastCollisionplayerID = 0;
        CollisionTimes = 0;
        angle = 0.0f;
        ballAngle = 0.0f;
        speed = 0.0f;
        Scale = 1.0f;
        ModelTrans.localPosition = new Vector3(0.0f, -26.0f,0.0f);
        shadowTrans = BallUI.Instance.transform.Find("game/ballshadow");
        shadowTrans.localPosition = new Vector3(ModelTrans.localPosition.x + 4.0f, ModelTrans.localPosition.y - 4.0f, 1.0f);
        bGoal = false;
        TweenAlpha a = ModelTrans.Find("sp").gameObject.GetComponent<TweenAlpha>();
        a.enabled = true;
        a.ResetToBeginning();
        a.PlayForward();

        changeState(EBallState.ready);
        ballSprite.localScale = Vector3.one;
        shadowTrans.localScale = Vector3.one;

        // Picks a sprite number that indexes both width tables. A 5 is bumped to 6, so sprite 5 is
        // never shown.
        int i = BattleFuncion.GetRandom(1, 21);
        if(i == 5)
        {
            i++;
        }
        UISprite sprite = ballSprite.gameObject.GetComponent<UISprite>();
        sprite.spriteName = i.ToString();
        UISprite sprite1 = shadowTrans.gameObject.GetComponent<UISprite>();
        sprite1.spriteName = i.ToString()+ "a";
        // MakePixelPerfect gives the native size. The height is then scaled by the same ratio as
        // the width to keep the aspect. For example, a native 100x80 sprite with a table width of
        // 50 gives rat 0.5 and a height of 40.
        sprite.MakePixelPerfect();
        float rat = ballwidth[i] * 1.0f / sprite.width;
        sprite.width = ballwidth[i];
        int height = (int)((sprite.height) * rat);
        sprite.height = height;
        sprite1.width = ballwidth[i];
        sprite1.height = height;

        maxSpeed = ballmaxspeed[i];
        setAngle(0.0f);
        ballSprite.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
        shadowTrans.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
    }

    public Vector3 GetPosition()
    {
        return ModelTrans.localPosition;
    }


    /// <summary>
    /// Any angle value is accepted. outCheck relies on this rotation being the direction that
    /// Update's Translate follows.
    /// </summary>
    public void setAngle(float a)
    {
        angle = a;
        ModelTrans.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, angle));
    }

    /// <summary>
    /// The first change away from ready stops the fade tween and forces full alpha, so the ball
    /// never stays half faded. Each call with go flips angleSpeed, even if the ball is already
    /// going, so the spin direction alternates with each kick.
    /// </summary>
    public void changeState(EBallState state)
    {
        if(ballState == EBallState.ready && ballState != state)
        {
            TweenAlpha a = ModelTrans.Find("sp").gameObject.GetComponent<TweenAlpha>();
            a.enabled = false;
            ModelTrans.Find("sp").gameObject.GetComponent<UISprite>().alpha = 1.0f;
        }
        ballState = state;
        switch (ballState)
        {
            case EBallState.ready:
                break;
            case EBallState.idle:
                break;
            case EBallState.go:
                angleSpeed = angleSpeed * -1.0f;
                break;
        }
    }

    public void Update()
    {
        switch (ballState)
        {
            case EBallState.ready:
                break;
            case EBallState.idle:
                break;
            case EBallState.go:
                // Speed drops linearly. At moveSpeed 15 and a = 15 the ball stops after about one
                // second, and it turns idle the frame the speed goes below zero.
                moveSpeed -= a * Time.deltaTime;
                if (moveSpeed < 0)
                {
                    moveSpeed = 0;
                    changeState(EBallState.idle);
                    return;
                }
                else if(moveSpeed > maxSpeed)
                {
                    moveSpeed = maxSpeed;
                }
                ModelTrans.Translate(Vector3.right * moveSpeed * Time.deltaTime*0.1f);
                // Spin rate grows with speed. Wrapping at ±360 keeps ballAngle bounded in either
                // direction.
                ballAngle    += angleSpeed * moveSpeed * Time.deltaTime;
                if(ballAngle >360.0f)
                {
                    ballAngle -= 360.0f;
                }
                else if (ballAngle < -360.0f)
                {
                    ballAngle += 360.0f;
                }
                ballSprite.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, ballAngle));

                // Above half the cap the ball grows at twice ScaleSpeed, up to maxScale. Below it,
                // the ball shrinks back to 1. With a cap of 25 the split is at 12.5.
                if(moveSpeed > maxSpeed/2)
                {
                    Scale += ScaleSpeed * Time.deltaTime * 2.0f;
                    if(Scale > maxScale)
                    {
                        Scale = maxScale;
                    }
                }
                else
                {
                    Scale -= ScaleSpeed * Time.deltaTime;
                    if (Scale < 1.0f)
                    {
                        Scale = 1.0f;
                    }
                }
                ballSprite.localScale = new Vector3(Scale, Scale, Scale);

                // The shadow is not under ModelTrans, so it needs the heading added to match the
                // sprite's on-screen spin.
                shadowTrans.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, ballAngle+angle));
                // A larger ball pushes the shadow further down-right and shrinks it. At Scale 2
                // the offset is 60 and the shadow scale is 0.8.
                float adjesty = 0.0f;
                if(Scale>1.0f)
                {
                    adjesty = (Scale - 1.0f) * 60.0f;
                }
                float adjustratio = 1.0f;
                if (Scale > 1.0f)
                {
                    adjustratio = 1.0f - 0.2f*(Scale-1.0f);
                }
                shadowTrans.localScale = new Vector3(adjustratio, adjustratio, adjustratio);
                shadowTrans.localPosition = new Vector3(ModelTrans.localPosition.x + 4.0f + adjesty, ModelTrans.localPosition.y - 4.0f - adjesty, 1.0f);

                break;
        }
        // Runs in every state, so the position is clamped to the pitch even while the ball is
        // ready or idle.
        outCheck();
    }

    /// <summary>
    /// Counts consecutive touches by the same player that come within 0.4 s of each other. Touches
    /// at 1.0, 1.3 and 1.6 give counts 1, 2 and 3; a touch at 2.1 resets to 1. A different player
    /// always restarts at 1.
    /// </summary>
    public void CollisionPlayer(Player player)
    {
        if(player.ID == LastCollisionplayerID)
        {
            if(Time.time - collisiontime > 0.4f)
            {
                CollisionTimes = 1;
            }
            else
            {
                CollisionTimes++;
            }
        }
        else
        {
            CollisionTimes = 1;
            LastCollisionplayerID = player.ID;
        }
        collisiontime = Time.time;
    }

    /// <summary>
    /// goal red
    /// </summary>
    private void GoalRed()
    {
        // bGoal latches, so a ball sitting past the goal line reports only one goal until Init
        // clears it.
        if(!bGoal)
        {
            bGoal = true;
            BallLogic.Instance.Goal(false);
        }
    }
    /// <summary>
    /// goal blue
    /// </summary>
    private void GoalBlue()
    {
        if (!bGoal)
        {
            bGoal = true;
            BallLogic.Instance.Goal(true);
        }
    }

    /// <summary>
    /// Outside the y band from -117 to 65, each side wall is at x ±594. Inside that band the ball
    /// may go on to ±615, and crossing ±606 scores. Horizontal reflection maps 30 to 150 and 200 to
    /// 340. Each bounce adds 1 to moveSpeed and plays a sound.
    /// </summary>
    private void outCheck()
    {
        float x = ModelTrans.localPosition.x;
        float y = ModelTrans.localPosition.y;
        bool flag = false;
        if(x<-594)
        {
            if(y > 65.0f || y < -117.0f)
            {
                x = -594;
                if (angle <= 180.0f)
                {
                    angle = 180.0f - angle;
                }
                else
                {
                    angle = 360.0f - (angle - 180.0f);
                }
                setAngle(angle);
                flag = true;
            }
            else
            {
                if (x < -615)
                {
                    x = -615;
                    if (angle <= 180.0f)
                    {
                        angle = 180.0f - angle;
                    }
                    else
                    {
                        angle = 360.0f - (angle - 180.0f);
                    }
                    setAngle(angle);
                    flag = true;
                }
                if (x < -606)
                {
                    GoalRed();
                }
            }
        }
        else if (x > 594)
        {
            if (y > 65.0f || y < -117.0f)
            {
                x = 594;
                flag = true;
                if (angle <= 180.0f)
                {
                    angle = 180.0f - angle;
                }
                else
                {
                    angle = 360.0f - (angle - 180.0f);
                }
                // On the right wall, an exact vertical heading is tilted by 15°. The left wall
                // does not do this.
                if(angle == 90.0f)
                {
                    angle = 105.0f;
                }
                if (angle == 270.0f)
                {
                    angle = 255.0f;
                }

                setAngle(angle);
            }
            else
            {
                if (x > 615)
                {
                    x = 615;
                    flag = true;
                    if (angle <= 180.0f)
                    {
                        angle = 180.0f - angle;
                    }
                    else
                    {
                        angle = 360.0f - (angle - 180.0f);
                    }
                    if (angle == 90.0f)
                    {
                        angle = 105.0f;
                    }
                    if (angle == 270.0f)
                    {
                        angle = 255.0f;
                    }
                    setAngle(angle);
                }
                if (x > 606)
                {
                    GoalBlue();
                }
            }
        }

        // The top edge mirrors the heading vertically, for example 30 becomes 330.
        if (y > 246)
        {
            y = 246;
            flag = true;
            angle = 360.0f - angle;
            
            setAngle(angle);
        }
        else if (y < -300)
        {
            y = -300;
            
            angle = 360.0f-angle;
            // At the bottom edge, a near-horizontal result is pushed 15° away from the axis. For
            // example, 355 becomes 5 and then 20.
            if (angle < 15)
            {
                angle += 15;
            }
            if (180.0f - angle < 15)
            {
                angle -= 15;
            }

            flag = true;
            setAngle(angle);
        }
        if (flag)
        {
            moveSpeed += 1;
            AudioTools.PlaySound("soccer_kick_2_soundpkg", 1.0f, 1.0f);
        }
        // The z position is reset to 0 every frame, whatever it was before.
        ModelTrans.localPosition = new Vector3(x,y,0.0f);
    }
}
