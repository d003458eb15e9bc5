/*
 * Drives one on-screen player in a top-down ball game. The caller sets bBlue and bAi after
 * construction and before init, because init reads them to choose sprites, markers and the head.
 * init clones template objects under "game" and places the player by ID. Update then runs a
 * per-frame state machine over EPlayerState, moving the model along its local right axis. It
 * checks contact with the Ball singleton and moves the shadow to follow the model. The angle
 * field, in degrees, is mirrored into the model's z rotation by setAngle and in each turning
 * branch. Release destroys every object that init created.
 */
using UnityEngine;

public class Player {
	/// <summary>
	/// Contact distance in checkCollisionBall is this plus Ball.Radius plus 3.
	/// </summary>
	public static int Radius = 28;
	
	public bool bBlue=false;
	/// <summary>
	/// Only stores ID; no scene objects exist until init runs.
	/// </summary>
	public Player(int id){
		ID = id;
	}
	public Transform ModelTrans;
	
	public GameObject runobj;
	/// <summary>
	/// Marker created only outside AivsAi; it is destroyed when the player leaves the ready state
	/// or on Release.
	/// </summary>
	public GameObject teamobj;
	Transform shadowTrans;
	public Vector3 GetPosition(){
		return ModelTrans.localPosition;
	}
	
	public int ID;
	
	/// <summary>
	/// Indexed by headId to give the head sprite's x offset, width and height.
	/// </summary>
	int[] headoffset = new int[]{8,8,9 ,9,9,8,8,8,8,8,8,8,8,8};
	int[] headwidth = new int[]{35,35,35,35,35,35,35,35,35,35,35,35,35,35};
	int[] headheight = new int[]{35,35,49,35,35,35,35,35,35,35,35,35,35};
	
	
	public void init(){
		// Clones the "game/player" template and resets the scale to one so the new parent does not
		// rescale it.
		var body = GameObject.Instantiate (BallUI.Instance.transform.Find ("game/player").gameObject);
		body.transform.parent = BallUI.Instance.transform.Find ("game");
		body.transform.localScale = Vector3.one;
		body.SetActive (true);
		ModelTrans = body.transform;

		
		// Random start heading; IDs 1 to 4 overwrite it below.
		angle = BattleFuncion.GetRandom (10, 180);

		
		if(!bBlue){
			body.transform.Find("body").gameObject.GetComponent<UISprite>().spriteName = "p2";
			body.transform.Find("head").gameObject.GetComponent<UISprite>().spriteName = "headr1";
		}
		
		//位置：坐标原点在中心
		if(ID == 3)
		{
			// IDs 3 and 4 start on the right facing 180, IDs 1 and 2 on the left facing 0, each at
			// a random y.
			ModelTrans.localPosition = new Vector3(156,BattleFuncion.GetRandom(-180,140),0);
			setAngle(180);
			
		}else if(ID == 4)
		{
			ModelTrans.localPosition = new Vector3(238,BattleFuncion.GetRandom(-180,140),0);
			setAngle(180);
			
			
		}else if(ID == 1)
		{
			ModelTrans.localPosition = new Vector3(-156,BattleFuncion.GetRandom(-180,140),0);
			setAngle(0);
			
			
		}else if(ID == 2)
		{
			ModelTrans.localPosition = new Vector3(-238,BattleFuncion.GetRandom(-180,140),0);
			setAngle(0);
			
			
		}
		//球员阴影效果
		var sh = GameObject.Instantiate (BallUI.Instance.transform.Find ("game/playershadow").gameObject);
		// The shadow is cloned from the clone sh, which is released once the shadow stands.
		shadowTrans = GameObject.Instantiate (sh).transform;
		GameObject.Destroy (sh);
		shadowTrans.parent = BallUI.Instance.transform.Find ("game");
		shadowTrans.localScale = Vector3.one;
		// Shadow sits 4 right and 4 below the model at z 1; SetShadow repeats this every frame.
		shadowTrans.localPosition = new Vector3 (ModelTrans.localPosition.x + 4, ModelTrans.localPosition.y - 4, 1);
		shadowTrans.gameObject.SetActive (true);
		
		//防止AI 和 AI对战时 显示英雄信息(加速和吸球范围)
		if (Singleton<BallLogic>.Instance.playModel != EPlayModel.AivsAi)
		{
			teamobj = GameObject.Instantiate (BallUI.Instance.transform.Find ("game/team").gameObject);
			teamobj.transform.parent = BallUI.Instance.transform.Find ("game");
			// Placed 55 above the player once; Update never moves it.
			teamobj.transform.localPosition = new Vector3 (ModelTrans.localPosition.x, ModelTrans.localPosition.y + 55, 1);
			UISprite sp = teamobj.GetComponent<UISprite> ();
			if (bBlue)
			{
				if (bAi)
				{
					sp.spriteName = "Aib";
				}
				else
				{
					sp.spriteName = "blue1";
				}
			}
			else
			{
				if (bAi)
				{
					sp.spriteName = "Air";
				}
				else
				{
					sp.spriteName = "red2";
				}
			}
			// Sets the sprite's native size before the 2.5x scale, so the final size is 2.5 times
			// the sprite.
			sp.MakePixelPerfect ();
			teamobj.transform.localScale = new Vector3 (2.5f, 2.5f, 2.5f);
			teamobj.SetActive (true);
		}
		
		
		runobj = ModelTrans.Find("run").gameObject;
		var sa = runobj.GetComponent<UISpriteAnimation>();
		if(bBlue){
			sa.namePrefix = "pblue_";
		}else{
			sa.namePrefix = "pred_"; 
		}
		runobj.SetActive(false);
		
		var headobj = ModelTrans.Find("head").gameObject.GetComponent<UISprite>();
				
		// AI players get a random head; a human player always uses head 0.
		int headId = BattleFuncion.GetRandom(1,10);
		if(!bAi){  //如果是玩家，则默认皮肤是球球游戏主角的脸
			headId = 0;
		}
		if(bBlue){
			headobj.spriteName = "headb"+headId;
		}else{
			headobj.spriteName = "headr"+headId;
		}
		headobj.width = headwidth[headId];
		headobj.height = headheight[headId];
		ModelTrans.Find("head").localPosition = new Vector3(headoffset[headId],0,0);
		
	}
	
	public bool bAi = true;
	
	/// <summary>
	/// angleSpeed is in degrees per second. Translate calls scale moveSpeed by 0.1, so maxSpeed 8
	/// at deltaTime 0.02 moves 0.016 per frame.
	/// </summary>
	public float angleSpeed = 200;
	public float moveSpeed = 100;
	
	public float maxSpeed = 8;
	/// <summary>
	/// Acceleration per second used by all speed changes in Update.
	/// </summary>
	public float a =5.5f;
	
	public float angle;
	public float speed;
	
	public EPlayerState State;
	
	/// <summary>
	/// Time.time of the last ball contact; ready and snull reset it to 0.
	/// </summary>
	public float collisionBallTime;
	
	/// <summary>
	/// Count repeated bumps into the same player; CollisionPlayer updates them and ball contact
	/// clears them.
	/// </summary>
	public int LastCollisionplayerID;
	public int CollisionTimes;
	
	public void ChangeState(EPlayerState _state){
		if(State != _state && State == EPlayerState.ready){
			if(teamobj != null){
				GameObject.Destroy(teamobj);
				teamobj = null;
			}
		}
		State = _state;
		
		switch(State){
		case EPlayerState.ready:
			moveSpeed = 0;
			collisionBallTime = 0;
			runobj.SetActive(false);
			break;
		case EPlayerState.go:
			runobj.SetActive(true);
			break;
		case EPlayerState.fantan:
			// Bounce: speed jumps to twice maxSpeed, and Update moves backwards while braking at
			// 6a. From 16 at 33 per second, it stops in about 0.48 s.
			moveSpeed = maxSpeed*2;
			runobj.SetActive(false);
			break;
		case EPlayerState.think:
			runobj.SetActive(false);
			break;
		case EPlayerState.snull:
			moveSpeed = 0;
			collisionBallTime = 0 ;
			runobj.SetActive(false);
			break;
			
		}
	}
	/// <summary>
	/// checkCollisionBall and SetShadow run after the switch unless a case returns. The returns on
	/// entering think skip both for that frame.
	/// </summary>
	public void Update(){
		switch(State){
		case EPlayerState.ready:
			
			// Only a blue AI spins in place while waiting.
			if(bAi && bBlue){
				angle += angleSpeed*Time.deltaTime;
				if(angle >=360){
					angle -= 360;
				}
				ModelTrans.localRotation = Quaternion.Euler(new Vector3(0,0,angle));
			}
			break;
		case EPlayerState.go:
			// AI accelerates only while the ball is idle and within 10 degrees of its heading.
			// Otherwise it brakes at 1.5a, and at zero it switches to think to re-aim.
			if(bAi){
				if(Singleton<Ball>.Instance.ballState == EBallState.idle){
					Vector3 yu = Singleton<Ball>.Instance.GetPosition() - GetPosition();
					float targetAngle = GetAngle(Vector3.right, yu);
					if(Mathf.Abs(Mathf.DeltaAngle(angle, targetAngle))<=10){
						moveSpeed += a*Time.deltaTime;
						if(moveSpeed > maxSpeed){
							moveSpeed = maxSpeed;
						}
						ModelTrans.Translate(Vector3.right*moveSpeed*Time.deltaTime*0.1f);
					}else{
						moveSpeed -= a*Time.deltaTime*1.5f;
						if(moveSpeed < 0){
							moveSpeed = 0;
							ChangeState(EPlayerState.think);
							break;
								
						}
						ModelTrans.Translate(Vector3.right*moveSpeed*Time.deltaTime*0.1f);
					}
				}else{
					moveSpeed -= a*Time.deltaTime*1.5f;
					if(moveSpeed < 0){
						moveSpeed = 0;
						ChangeState (EPlayerState.think);
						return;
					}
					ModelTrans.Translate(Vector3.right*moveSpeed*Time.deltaTime*0.1f);
				}
				
			}else{
				// A human player only accelerates at 2a; nothing here changes its heading.
				moveSpeed += a*Time.deltaTime*2;
				if(moveSpeed > maxSpeed){
					moveSpeed = maxSpeed;
				}
				ModelTrans.Translate(Vector3.right*moveSpeed*Time.deltaTime*0.1f);
			}
			
			// Hitting another player turns by up to 80 degrees, starts a bounce and records the
			// bump.
			var p1 = Singleton<BallLogic>.Instance.CheckCollisionWithPlayer(this);
			if(p1 != null){
				if(p1.State == EPlayerState.idle || p1.State == EPlayerState.think){
					setRandomAngle();
					ChangeState(EPlayerState.fantan);
					CollisionPlayer(p1);
				}else if(p1.State == EPlayerState.go){
					// Both branches react the same way.
					setRandomAngle();
					ChangeState(EPlayerState.fantan);
					CollisionPlayer(p1);
				}
			}
			outCheck();
			break;
		case EPlayerState.fantan:
			moveSpeed -= a*6*Time.deltaTime;
			
			if(moveSpeed < 0){
				moveSpeed = 0;
			}
			
			ModelTrans.Translate(-Vector3.right*moveSpeed*Time.deltaTime*0.1f);
			if(moveSpeed <= 0){
				// If the player is still overlapping an idle player when stopped, the bounce
				// restarts at full speed; otherwise the player thinks.
				var p2 = Singleton<BallLogic>.Instance.CheckCollisionWithPlayer(this);
				if(p2 != null){
					if(p2.State == EPlayerState.idle){
						ChangeState(EPlayerState.fantan);
						break;
					}
				}
				ChangeState(EPlayerState.think);
				return;
			}else{
				outCheck();
			}
			
			break;
		case EPlayerState.think:
			
			if(bAi){
				if(Singleton<Ball>.Instance.ballState == EBallState.idle){
					Vector3 yu = Singleton<Ball>.Instance.GetPosition() - GetPosition();
					float targetAngle = GetAngle(Vector3.right, yu);
					// Snaps to the target once the gap fits in one frame's turn. Below 90 degrees
					// it turns the short way; otherwise it always turns positive.
					if(Mathf.Abs(Mathf.DeltaAngle(angle, targetAngle))<=angleSpeed*Time.deltaTime){
						angle = targetAngle;
						ModelTrans.localRotation = Quaternion.Euler(new Vector3(0,0,angle));
						ChangeState(EPlayerState.go); 
					}else{
						if(Mathf.Abs(Mathf.DeltaAngle(angle, targetAngle)) < 90){
							if(Mathf.DeltaAngle(angle, targetAngle) > 0){
								angle += angleSpeed*Time.deltaTime;
							}else{
								angle -= angleSpeed*Time.deltaTime;
							}
						}else{
							angle += angleSpeed*Time.deltaTime;
						}
						// Keeps angle within 0 to 360 after turning either way.
						if(angle >=360){
							angle -= 360;
						}
						if(angle < 0){
							angle+= 360 ;
						}
						ModelTrans.localRotation = Quaternion.Euler(new Vector3(0,0,angle));
					}
				}else{
					angle += angleSpeed*Time.deltaTime;
					if(angle >=360){
						angle -= 360;
					}
					ModelTrans.localRotation = Quaternion.Euler(new Vector3(0,0,angle));
				}
				
			}else{
				ChangeState(EPlayerState.idle);
			}
			break;
		case EPlayerState.idle:
			// Coasts to a stop at rate a, then spins in place.
			if(moveSpeed > 0){
				moveSpeed -= a*Time.deltaTime;
				ModelTrans.Translate(Vector3.right*moveSpeed*Time.deltaTime*0.1f);
				outCheck();
			}else{
				moveSpeed = 0;
				angle += angleSpeed*Time.deltaTime;
				if(angle >=360){
					angle -= 360;
				}
				ModelTrans.localRotation = Quaternion.Euler(new Vector3(0,0,angle));
			}
			break;
			
		}
		
		checkCollisionBall();
		
		SetShadow(); //球员阴影效果
		
		
	}
	
	/// <summary>
	/// A repeat bump with the same player within 6 s increments the count; otherwise the count
	/// restarts at 1. Bumps at 10 s and 13 s give 2, and a third at 21 s gives 1.
	/// </summary>
	public void CollisionPlayer(Player p){
		if(p.ID == LastCollisionplayerID){
			if(Time.time - Collisiontime> 6){
				CollisionTimes = 1;
			}else{
				CollisionTimes ++;
			}
			Collisiontime = Time.time;
		}else{
			LastCollisionplayerID = p.ID;
			CollisionTimes = 1;
			Collisiontime = Time.time;
		}
	}
	
	//球员阴影效果
	void SetShadow()
	{
		shadowTrans.localPosition = new Vector3 (ModelTrans.localPosition.x + 4, ModelTrans.localPosition.y - 4, 1);
		shadowTrans.localRotation = Quaternion.Euler(new Vector3(0,0,angle));
	}
	/// <summary>
	/// Returns the counterclockwise angle from fromp to top. The cross product's z sign picks the
	/// side: up gives 90, down gives 360 - 90 = 270, and straight right gives 360.
	/// </summary>
	private float GetAngle(Vector3 fromp,Vector3 top)
	{
		if(Vector3.Cross(fromp,top).z > 0)
		{	
			return Vector2.Angle(fromp,top);
		}
		else
		{
			return 360-Vector2.Angle(fromp,top);
		}
	}
	private float randomGoAngle;
	bool randomGof;
	
	public void setRandomAngle(){
		angle += BattleFuncion.GetRandom(-80,80);
		if(angle > 360){
			angle -= 360;
		}
		if(angle < 0){
			angle += 360;
		}
		this.setAngle(angle);
	}
	
	/// <summary>
	/// This parameter a hides the acceleration field a; only angle and the rotation change.
	/// </summary>
	public void setAngle(float a){
		this.angle = a;
		ModelTrans.localRotation = Quaternion.Euler(new Vector3(0,0,angle));
	}
	
	private float Collisiontime;
	
	
	
	private void checkCollisionBall(){
		// Contact distance is both radii plus 3, e.g. 28 + Ball.Radius + 3.
		if(Vector3.Distance(this.GetPosition() , Singleton<Ball>.Instance.GetPosition())<Radius +Ball.Radius+3){

			// The ball passes through when this player already struck it more than 3 times and the
			// last strike was under 0.2 s ago.
			if(Singleton<Ball>.Instance.LastCollisionplayerID == this.ID &&
			Singleton<Ball>.Instance.CollisionTimes>3 &&
				Time.time - Singleton<Ball>.Instance.collisiontime<0.2f){
				Debug.LogError("连续撞击  穿过人物");
				return;
			}
			
			// A running player kicks the ball at full speed; any other state adds 2, capped at
			// maxSpeed.
			if(this.State == EPlayerState.go){
				Singleton<Ball>.Instance.moveSpeed = Singleton<Ball>.Instance.maxSpeed;	
			}else{
				Singleton<Ball>.Instance.moveSpeed+=2;
				if(Singleton<Ball>.Instance.moveSpeed > Singleton<Ball>.Instance.maxSpeed){
					Singleton<Ball>.Instance.moveSpeed =Singleton<Ball>.Instance.maxSpeed;
				}
			}
			
			
			
			
			//修正角度
			Vector3 yu = Singleton<Ball>.Instance.GetPosition() - GetPosition();
			// The ball is sent along the line from the player's centre to the ball. A second
			// contact within 0.2 s adds up to 15 degrees of jitter.
			float targetAngle = GetAngle(Vector3.right, yu);
			
			
			if(Time.time - collisionBallTime<0.2f){
				targetAngle += BattleFuncion.GetRandom(-15, 15);
			}
			
			
			
			// Stamped after the jitter check so that check compares against the previous contact.
			this.collisionBallTime = Time.time;
			Singleton<Ball>.Instance.setAngle(targetAngle);
			Singleton<Ball>.Instance.CollisionPlayer(this);
			Singleton<Ball>.Instance.changeState(EBallState.go);
			
			// Touching the ball clears the bump record, so the next player bump counts from 1.
			this.CollisionTimes = 0;
			this.LastCollisionplayerID = 0;
			
			
			
			
			AudioTools.PlaySound("soccer_kick_1_soundpkg", 1, 1);
		}
	}
	
	/// <summary>
	/// Past x ±594 the player is clamped unless y lies from -130 to 72, where the limit is ±615. y
	/// is clamped to -300 to 246. Each clamp faces the player outward, and the bounce then moves
	/// backwards, that is, inward. For example, x -600 at y 100 clamps to -594, while at y 0 it
	/// stays.
	/// </summary>
	private void outCheck(){
		var sx = this.ModelTrans.localPosition.x;
		var sy = this.ModelTrans.localPosition.y;
		var bOut = false;
		if(sx <-594){
			if(sy>72 || sy < -130){//在不在球门内
				sx = -594;
				this.setAngle(-180);//刚出边界时重新定义角度
				bOut = true;
			}
			else if(sx<-615)
			{
				sx = -615;
				this.setAngle(-180);//刚出边界时重新定义角度
				bOut = true;
			}
			
		}else if(sx > 594){
			if(sy>72 || sy < -130){//在不在球门内
				sx = 594;
				bOut = true;
				this.setAngle(0);//刚出边界时重新定义角度
			}
			else if (sx>615){
				sx =615;
				bOut = true;
				this.setAngle(0);
			}
		}
		
		if(sy>246){
			sy=246;
			bOut = true;
			this.setAngle(90);
		}else if(sy<-300){
			sy = -300;
			bOut = true;
			this.setAngle(-90);
		}
		
		// Also forces z back to 0.
		ModelTrans.localPosition = new Vector3(sx,sy,0);
		
		if(bOut){
			ChangeState(EPlayerState.fantan);
		}
	}
	
	
	/// <summary>
	/// Destroys the model, the shadow and, if still present, the marker.
	/// </summary>
	public void Release(){
		GameObject.Destroy(this.ModelTrans.gameObject);
		//移除球员阴影物体
		GameObject.Destroy(this.shadowTrans.gameObject);
		if(teamobj != null){
			GameObject.Destroy(teamobj);
			teamobj=null;
		}
		
	}
}
