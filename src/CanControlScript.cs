/*
 * Drives a wheeled vehicle from on-screen GUITexture buttons (mouse or touch) and a draggable GUI
 * steering wheel, sprays water from a particle emitter, and takes damage near a fire object or on
 * collisions. Awake instantiates the Buttons prefab and loads textures and sounds. Start then
 * resets all per-level state. Each frame, Update handles health, the countdown, input and
 * steering, while OnGUI draws the health bar, help overlay, wheel and the pause, game-over and
 * level-complete menus. The flags GamePaused, GameOver and LevelCompleted are set by Update,
 * CallGameOver or completeLevel and read by OnGUI, which freezes Time.timeScale, loads scenes and
 * writes PlayerPrefs. FireScript.paused is shared static state toggled alongside these menus.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start and Update use the rigidbody and audio shortcuts directly, so the object needs both
/// components.
/// </summary>
public class CanControlScript : MonoBehaviour {


	public GameObject  record_scene_camera;
	public GameObject  main_camera;

	public GameObject waterFall;
	/// <summary>
	/// Set by level_complete; it stops the GoalTimer countdown and blocks the timeout game over
	/// during the delay before completeLevel runs.
	/// </summary>
	bool levelClear;
	public GUISkin skin;
	public AudioClip CarCrash;
	public AudioClip blastSFX;
	public int Crashes;
	/// <summary>
	/// Distance to this object drives health drain: 0.3 per frame under 8 units, 0.1 per frame from
	/// 8 to under 15 units.
	/// </summary>
	public GameObject firePlace;
	public GameObject blastEff;
	public GameObject alarm;
	public GameObject MainCam;
	public GameObject PessengerCam;
	public GameObject PessengerOutCam;
	public WheelCollider FL;
	public WheelCollider FR ;
	public WheelCollider RL ;
	public WheelCollider RR;
	public GameObject BusStop1;
	public GameObject Nav1;
	public UnityEngine.UI.Text SpeedText;
	public UnityEngine.UI.Text  Crashtxt;
	public UnityEngine.UI.Text  Timertxt;
	/// <summary>
	/// mins, secs and frac are rebuilt from GoalTimer every frame only to format Timertxt.
	/// </summary>
	int mins;
	int secs;
	int frac;
	/// <summary>
	/// Seconds left; it counts down only after timerStart is set, and reaching 0 without a clear,
	/// game over or zero health sets GameOver.
	/// </summary>
	public float GoalTimer;

	public Transform FL_Transform ;
	public Transform FR_Transform;
	public Transform RL_Transform;
	public Transform RR_Transform;
	/// <summary>
	/// Set each frame to SteerWheelAngle / 20, so the default SteerMaxAngle of 500 gives the wheel
	/// colliders at most ±25 degrees.
	/// </summary>
	public float steerAngle;

	public float TopSpeed;
	public float ReverseTopSpeed;
	public float CurrentSpeed;
	/// <summary>
	/// Children of the instantiated Buttons prefab, found by name in Awake and hit-tested against
	/// mouse and touch positions.
	/// </summary>
	GUITexture AccTexture,BrakeTexture,ReverseT,DoorT,DoorCloseT,PauseT,waterFallT,alarmT,waterFallActiveT,alarmActiveT;
	public Texture BusonTop;
	public Texture BusStopT;

	Texture2D truckHealthTex,stayAwayTex;
	/// <summary>
	/// Smoothed fraction 0..1 of truckHealth, used as the health bar's width factor.
	/// </summary>
	float truckHealthTexWidth;
	public bool Reverse;
	bool DoorOpen;
	bool DoorClose;
	AudioClip click,back;

	 /// <summary>
	 /// Sets levelClear at once so the countdown stops, then runs completeLevel 7 seconds later;
	 /// Invoke uses scaled time, so a pause delays it.
	 /// </summary>
	 public void level_complete(){
		levelClear = true;
		Invoke("completeLevel",7f);
	}
	/// <summary>
	/// Records completion only if health has not hit zero during the delay. For example, in scene 3
	/// it writes "UnlockedLevel3" = "TRUE", while in scene 11 it writes "GameComplete" instead.
	/// Setting LevelCompleted makes OnGUI show the completion menu.
	/// </summary>
	private void completeLevel()
	{

		if (!zeroHealth) {
			LevelCompleted = true;
			PlayerPrefs.SetInt ("LevelClear", 1);
			PlayerPrefs.SetInt ("ShowAds", 1);
			if (Application.loadedLevel != 11) {
				PlayerPrefs.SetString ("UnlockedLevel" + Application.loadedLevel.ToString (), "TRUE");
			} 
			else {
				PlayerPrefs.SetString ("GameComplete", "TRUE");
			}
		}
	}
	/// <summary>
	/// Latches once health reaches 0 so the blast runs a single time, and so completeLevel and the
	/// timeout game over are skipped afterwards.
	/// </summary>
	private  bool zeroHealth;

	public int Stops=1;
	GameObject Buttons;

	// Steering wheel.
	public  Transform CoM ;
	public float SteerWheelSize ;
	public Texture2D steeringWheelTexture;
	public Texture2D gamePlayHelpTex;
	float SteerWheelAngle ; // ensure the initial location of steering wheel.


	public bool WheelTouched ;

	Rect SteerWheelRect;  // location and size of whole wheel
	Vector2 SteerWheelCenter ;  // location of central pivot of wheel
	/// <summary>
	/// Pointer angle from up on the previous frame; the change since then is added to
	/// SteerWheelAngle.
	/// </summary>
	float SteerWheelTempAngle ;
	/// <summary>
	/// Clamp in degrees for the drawn wheel's rotation, so the wheel can turn more than once each
	/// way.
	/// </summary>
	public float SteerMaxAngle = 500;
	public Vector2 steeringWheelPivotPos = Vector2.zero;

	/// <summary>
	/// Degrees per second the released wheel springs back toward 0; Start overrides it to 400.
	/// </summary>
	public float WheelBackSpeed = 200;

	Vector2 touchPos;
	/// <summary>
	/// fingerId of the touch that grabbed the wheel, so other fingers on the buttons don't steer.
	/// </summary>
	int touchId = -1;

	bool LevelCompleted;
	bool GameOver ;
	public bool pessengerDone;

	/// <summary>
	/// Ranges 0..100; every decrement is followed by a clamp at 0.
	/// </summary>
	float truckHealth;
	/// <summary>
	/// Alpha of the stay-away overlay, pulsed between 0 and 1 while the warning is active.
	/// </summary>
	float val;
	/// <summary>
	/// Green and blue channel of the health bar tint: damage sets it to 0 (red) and Update fades it
	/// back to 1 (white).
	/// </summary>
	float truckHealthVal;
	Color truckHealthTexColor;
	Color normalColor;
	bool GamePaused;
	Texture GPBG, LCBG, GOBG;
	public bool DisableButtons;
	/// <summary>
	/// Static, reset to false in Start; until it is true the countdown can't start and the health
	/// bar and wheel aren't drawn.
	/// </summary>
	public static bool started;

	bool alarmON;
	bool timerStart;
	bool rewardVideo;
	bool rewardOffered;
	bool closeToFire;
	bool stayAwayShown;
	/// <summary>
	/// Direction of the val pulse: true fades up, false fades down.
	/// </summary>
	bool positive;
	/// <summary>
	/// Rest yaw of the front wheel meshes, so steering is added to their modelled orientation
	/// rather than replacing it.
	/// </summary>
	float FR_StartYaw;
	float FL_StartYaw;

	/// <summary>
	/// Runs after Awake, so Buttons already exists. It resets state on every scene load, including
	/// Time.timeScale, which a menu may have left at 0.
	/// </summary>
	void Start(){
		FR_StartYaw=FR_Transform.localEulerAngles.y;
		FL_StartYaw=FL_Transform.localEulerAngles.y;
		WheelBackSpeed = 400;
		gameOverAd = false;
		TopSpeed = 65;
		val = 1f;
		zeroHealth = false;
		alarmON = false;
		DisableButtons = false;
		truckHealthTexWidth = 1;
		started = false;
		waterFall.particleEmitter.emit = false;
		Crashes = 0;
		levelClear = false;
		timerStart = false;
		rewardVideo = false;
		rewardOffered = false;
		closeToFire = false;
		stayAwayShown = false;
		positive = false;
		truckHealthLerp = false;
		Time.timeScale = 1f;
		truckHealth = 100f;
		truckHealthVal = 0f;
		truckHealthTexColor = new Color (1, 1, 1);
		normalColor = new Color (1, 1, 1);
		waterFallActiveT.gameObject.SetActive(false);
		alarmActiveT.gameObject.SetActive (false);
		alarm.audio.Stop ();
		alarm.SetActive (false);

		Time.timeScale = 1f;
		Buttons.SetActive (true);
		DisableButtons = false;
		// Replaces the physics-computed center of mass with a fixed local point.
		rigidbody.centerOfMass = new Vector3 (0,.5f,0);
		waterFall.audio.mute = false;
		alarm.audio.mute = false;
		// Counts scene loads in PlayerPrefs.
		PlayerPrefs.SetInt ("LevelsPlayed", PlayerPrefs.GetInt ("LevelsPlayed") + 1);

		WheelTouched = false;
		// The square wheel sits 2% from the left and 55% down, sized at 25% of the screen width.
		// On a 1000x600 screen that is x=20, y=330, 250 px wide.
		SteerWheelRect = new Rect( Screen.width*.02f,Screen.height*.55f, Screen.width*.25f,  Screen.width*.25f);
		// The rect uses GUI coordinates (top-left origin), while touches use screen coordinates
		// (bottom-left), so y is flipped. In the 1000x600 example the center is (145, 600-330-125
		// = 145).
		SteerWheelCenter = new Vector2(SteerWheelRect.x+SteerWheelRect.width*.5f,Screen.height-SteerWheelRect.y-SteerWheelRect.height*.5f);

		SteerWheelAngle = 0;
		// Only the exact string "FALSE" mutes; a missing key or any other value gives full volume.
		if(PlayerPrefs.GetString("Sound")=="FALSE")
		{
			AudioListener.volume=0;
		}
		else
		{
			AudioListener.volume=1;
		}
		// Integer arithmetic: a 1280 px wide screen gives 1280*15/1000 = 19.
		skin.label.fontSize = Screen.width * 15 / 1000;
}
	void  Awake (){   
		
		// Resources.Load paths must exist under a Resources folder; each child name below must
		// match the prefab's children.
		Buttons=(GameObject) Instantiate(Resources.Load("Buttons",typeof(GameObject)));
		AccTexture=Buttons.transform.FindChild("Acc").GetComponent<GUITexture>();
		ReverseT=Buttons.transform.FindChild("Reverse").GetComponent<GUITexture>();
		BrakeTexture=Buttons.transform.FindChild("Brake").GetComponent<GUITexture>();
		PauseT = Buttons.transform.FindChild ("Pause").GetComponent<GUITexture> ();
		waterFallT = Buttons.transform.FindChild ("Water").GetComponent<GUITexture> ();
		alarmT = Buttons.transform.FindChild ("Alarm").GetComponent<GUITexture> ();
		alarmActiveT = Buttons.transform.FindChild ("AlarmActive").GetComponent<GUITexture> ();
		waterFallActiveT = Buttons.transform.FindChild ("WaterActive").GetComponent<GUITexture> ();

		GPBG = Resources.Load("bgM", typeof(Texture))as Texture;
		truckHealthTex = Resources.Load ("TruckHealth", typeof(Texture2D))as Texture2D;
		gamePlayHelpTex = Resources.Load ("Gameplay", typeof(Texture2D))as Texture2D;

		stayAwayTex = Resources.Load ("stay3", typeof(Texture2D))as Texture2D;
		click = Resources.Load ("Sounds/Click", typeof(AudioClip)) as AudioClip;
		back = Resources.Load ("Sounds/Back", typeof(AudioClip)) as AudioClip;
				
	}

	bool truckHealthLerp;
	void Update () {
		// Lerping 1% a frame toward 1.2 rather than 1 makes the value actually cross 1 and finish,
		// instead of approaching it forever; it is then snapped to 1.
		if (truckHealthLerp) {
			truckHealthVal = Mathf.Lerp (truckHealthVal, 1.2f, .01f);
			if (truckHealthVal >= 1f) {
				truckHealthLerp = false;
				truckHealthVal = 1f;
			}
			truckHealthTexColor = new Color (1, truckHealthVal, truckHealthVal);
		}
		// val moves 10% a frame toward the overshoot targets -0.2 and 1.2, flipping direction at 0
		// and 1. After the truck leaves the fire, the warning ends only when a fade-down reaches
		// 0.
		if (closeToFire||stayAwayShown) {
			if (positive) {
				val = Mathf.Lerp (val, 1.2f, .1f);
				if (val >= 1f) {
					val = 1f;
					positive = false;
				}
			} else {
				val = Mathf.Lerp (val, -.2f, .1f);
				if (val <= 0f) {
					val = 0f;
					positive = true;
					if (!closeToFire) {
						stayAwayShown = false;
					}
				}
			}
		}
		// Runs its body once per entry into a menu state, because hiding Buttons makes the
		// activeInHierarchy check false afterwards. The OnGUI resume buttons undo it.
		if (GameOver||GamePaused||LevelCompleted) {

			if (Buttons.activeInHierarchy) {
				Buttons.SetActive (false);
				FireScript.paused = true;
				waterFall.audio.mute = true;
				alarm.audio.mute = true;
			}
		}

		// The drain is per frame, not per second. At 10 units, full health lasts 1000 frames;
		// under 8 units it lasts about 334.
		if (Vector3.Distance (transform.position, firePlace.transform.position) < 15f &&Vector3.Distance (transform.position, firePlace.transform.position) >=8f) {
			truckHealth -= .1f;
			truckHealthLerp = true;
			truckHealthVal = 0f;
			// The pulse restarts only when one of the two flags was off, so staying near the fire
			// doesn't reset val every frame.
			if (!closeToFire||!stayAwayShown) {
				closeToFire = true;
				stayAwayShown = true;
				val = 1f;
				positive = false;
			}
		} else if (Vector3.Distance (transform.position, firePlace.transform.position) <8f) {
			truckHealth -= .3f;
			truckHealthLerp = true;
			truckHealthVal = 0f;
			if (!closeToFire||!stayAwayShown) {
				closeToFire = true;
				stayAwayShown = true;
				val = 1f;
				positive = false;
			}
		} else if (closeToFire) {
			closeToFire = false;
		}

		if (truckHealth < 0)
			truckHealth = 0;


		// Moves the bar 10% of the remaining gap each frame toward health/100.
		truckHealthTexWidth =Mathf.Lerp (truckHealthTexWidth,truckHealth / 100f, .1f);


	   	// The exact comparison with 0 works because of the clamp above. The GameOver check keeps a
	   	// timed-out level from exploding; the blast lifts the body, and game over follows 5
	   	// seconds later.
	   	if (truckHealth == 0f && !zeroHealth && !GameOver) {
			zeroHealth = true;

			rigidbody.AddForce (transform.up * 1000000f);
			audio.PlayOneShot (blastSFX);
			Instantiate (blastEff, waterFall.transform.position + new Vector3 (0, -1f, 4f), transform.rotation);
			Invoke ("CallGameOver", 5f);
		}
		// The first key or tap after started begins the countdown and also removes the help
		// overlay drawn in OnGUI.
		if (!timerStart && started && Input.anyKeyDown) {
			timerStart = true;
		}
		// CurrentSpeed still holds last frame's value here. Its absolute value sets engine pitch
		// to 1 + speed/20, capped at 3, so speed 30 gives 2.5 and 50 gives 3.
		if (CurrentSpeed < 0) {
			CurrentSpeed = -CurrentSpeed;
		}
		audio.pitch = 1 + CurrentSpeed/20;
		if (audio.pitch > 3) {
			audio.pitch = 3;
		}

		if (Input.GetKey (KeyCode.Escape) ){
			GamePaused = true;
		}
		if (timerStart && !GameOver && !levelClear) {
			GoalTimer -= Time.deltaTime;
		}


		// At most one offer per level: with 10 s or less left and FireScript.fireHealth above
		// 1500, the game pauses and OnGUI shows the reward prompt. rewardOffered prevents a
		// repeat.
		if (GoalTimer <= 10 && GoalTimer > 0 && FireScript.fireHealth > 1500 && !GamePaused && !rewardVideo && !rewardOffered) {

				GamePaused = true;
				rewardVideo = true;
					rewardOffered = true;
		}
		// GoalTimer 75.456 gives mins 1, secs 15, frac 45 (7545.6 % 100), shown as "01:15:45".
		mins=(int)(GoalTimer/60);
		secs=(int)(GoalTimer%60);
		frac=(int)((GoalTimer * 100) % 100);
			Timertxt.text = string.Format("{0:00}:{1:00}:{2:00}", mins, secs,frac);

		if (GoalTimer <= 0 && !levelClear && !GameOver&&!zeroHealth) {
			GameOver = true;
		}

		// Uses 6 as an approximation of 2π, so radius × rpm × 60 / 1000 gives distance per hour in
		// thousands of units. With r = 0.5 and rpm = 300, this is 54. The value is negative when
		// the wheel spins backward.
		CurrentSpeed = 6*FL.radius * FL.rpm * 60/1000;

		CurrentSpeed = Mathf.Round (CurrentSpeed);


	
		
		steerAngle=SteerWheelAngle/20.0f;

		//////////////////////reverse/////////////
		if(Input.GetMouseButton(0)&&ReverseT.HitTest(Input.mousePosition) && !DisableButtons)
		{
			Reverse=!Reverse;
			if(CurrentSpeed > ReverseTopSpeed)
			{
				
				FL.motorTorque=  -500 * Time.fixedDeltaTime;
				FR.motorTorque=  -500 * Time.fixedDeltaTime;
				RL.motorTorque=  -500 * Time.fixedDeltaTime;
				RR.motorTorque=  -500 * Time.fixedDeltaTime;
				FL.brakeTorque=0;
				FR.brakeTorque=0;
				RL.brakeTorque=0;
				RR.brakeTorque=0;
			}
			else
			{
				FL.motorTorque=0;
				FR.motorTorque=0;
				RL.motorTorque=0;
				RR.motorTorque=0;
			}
			if(CurrentSpeed>0)
			{
				FL.brakeTorque=100;
				FR.brakeTorque=100;
				RL.brakeTorque=100;
				RR.brakeTorque=100;
			}
		}
		else if(Input.GetMouseButtonUp(0)&&ReverseT.HitTest(Input.mousePosition))
		{
			FL.motorTorque=0;
			FR.motorTorque=0;
			RL.motorTorque=0;
			RR.motorTorque=0;
			FL.brakeTorque=10;
			FR.brakeTorque=10;
			RL.brakeTorque=10;
			RR.brakeTorque=10;
		}
	



		///////////////////////////////////////////ACC/////////////
		if(Input.GetMouseButton(0)&&AccTexture.HitTest(Input.mousePosition) && !DisableButtons)
		{
			
			if(CurrentSpeed <= TopSpeed)
			{
				FL.motorTorque = 500 * Time.fixedDeltaTime;
				FR.motorTorque = 500 * Time.fixedDeltaTime;
				RL.motorTorque = 500 * Time.fixedDeltaTime;
				RR.motorTorque = 500 * Time.fixedDeltaTime;
				print(RR.motorTorque);
				FL.brakeTorque=0;
				FR.brakeTorque=0;
				RL.brakeTorque=0;
				RR.brakeTorque=0;
			}
			else
			{
				FL.motorTorque=0;
				FR.motorTorque=0;
				RL.motorTorque=0;
				RR.motorTorque=0;
			}
			if(CurrentSpeed<0)
			{
				FL.brakeTorque=100;
				FR.brakeTorque=100;
				RL.brakeTorque=100;
				RR.brakeTorque=100;
			}
		}
		else if(Input.GetMouseButtonUp(0)&&AccTexture.HitTest(Input.mousePosition))
		{
			FL.motorTorque=0;
			FR.motorTorque=0;
			RL.motorTorque=0;
			RR.motorTorque=0;
			FL.brakeTorque=10;
			FR.brakeTorque=10;
			RL.brakeTorque=10;
			RR.brakeTorque=10;
		}

		//////////////////////////////////////////////////Brake/////
		if(Input.GetMouseButton(0)&&BrakeTexture.HitTest(Input.mousePosition))
		{
			
			FL.brakeTorque=100;
			FR.brakeTorque=100;
			RL.brakeTorque=100;
			RR.brakeTorque=100;
		}
		else if(Input.GetMouseButtonUp(0)&&BrakeTexture.HitTest(Input.mousePosition))
		{
			
			FL.brakeTorque=0;
			FR.brakeTorque=0;
			RL.brakeTorque=0;
			RR.brakeTorque=0;
		}


		//////////////////////////////////////WaterFall///////////////////////
		if(Input.GetMouseButton(0)&&waterFallT.HitTest(Input.mousePosition))
		{
			if(!waterFall.particleEmitter.emit)
				waterFall.particleEmitter.emit=true;
			if(!waterFall.audio.isPlaying)
				waterFall.audio.Play();
		}
		else if(waterFall.particleEmitter.emit)
		{
			waterFall.particleEmitter.emit=false;
			waterFall.audio.Stop();
		}


		// Skipped while touches are present, leaving touch input to the Began handler further
		// down.
		if(Input.GetMouseButtonUp(0) && Input.touchCount == 0)
		{
		if(alarmT.HitTest(Input.mousePosition)||alarmActiveT.HitTest(Input.mousePosition))
		{
			alarmON = !alarmON;
			alarm.SetActive(alarmON);
			if(alarmON)
			{
					alarm.audio.Play();
			}
			else
			{
				alarm.audio.Stop();
			}
				alarmT.gameObject.SetActive(!alarmON);
				alarmActiveT.gameObject.SetActive(alarmON);
		}
	}

	if (Input.GetMouseButtonUp (0) && PauseT.HitTest (Input.mousePosition)) {
			GamePaused = true;
		}
		
		
		FL.steerAngle=steerAngle;
		FR.steerAngle=steerAngle;

		// Spin is rpm/60 × 360 degrees per second. The front meshes turn about local z and the
		// rear ones about x, matching their modelled axes.
		FR_Transform.Rotate(0,0,FR.rpm/60*360*Time.deltaTime);
		FL_Transform.Rotate(0,0,FL.rpm/60*360*Time.deltaTime);
		RL_Transform.Rotate(RL.rpm/60*360*Time.deltaTime,0,0);
		RR_Transform.Rotate(RR.rpm/60*360*Time.deltaTime,0,0);
		
		// Rebuilds the front euler angles so yaw comes from steering while the z spin from the
		// step above is kept.
		FR_Transform.localEulerAngles=new Vector3(0,steerAngle+FR_StartYaw,FR_Transform.localEulerAngles.z);
		FL_Transform.localEulerAngles=new Vector3(0,steerAngle+FL_StartYaw,FL_Transform.localEulerAngles.z);
		
		// A single finger lifting anywhere cuts drive, applies the light brake and stops the
		// spray.
		if(Input.touchCount == 1 && (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled))
		{
			FL.motorTorque=0;
			FR.motorTorque=0;
			RL.motorTorque=0;
			RR.motorTorque=0;
			FL.brakeTorque=10;
			FR.brakeTorque=10;
			RL.brakeTorque=10;
			RR.brakeTorque=10;
			waterFall.particleEmitter.emit=false;
			waterFallT.gameObject.SetActive(true);
			waterFallActiveT.gameObject.SetActive (false);
			waterFall.audio.Stop ();
		}



		// Touch buttons work only during live play. Drive and spray react to Stationary touches,
		// so a finger that is sliding doesn't count.
		if (!zeroHealth&&!GameOver&&!LevelCompleted&&!GamePaused) {
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began && PauseT.HitTest (touch.position) && !GameOver && !LevelCompleted) {
					GamePaused = true;
					audio.PlayOneShot (click);
					PlayerPrefs.SetInt ("ShowAds", 1);
					PlayerPrefs.SetInt ("Pause", 1);
				}

				if (touch.phase == TouchPhase.Stationary && ReverseT.HitTest (touch.position) && !DisableButtons) {

					if (CurrentSpeed > ReverseTopSpeed) {

						// Unlike the mouse path, torque here scales with frame time, e.g. -200 ×
						// 0.016 ≈ -3.2 at 60 fps.
						FL.motorTorque = -200f * Time.deltaTime;
						FR.motorTorque = -200f * Time.deltaTime;
						RL.motorTorque = -200f * Time.deltaTime;
						RR.motorTorque = -200f * Time.deltaTime;
						FL.brakeTorque = 0;
						FR.brakeTorque = 0;
						RL.brakeTorque = 0;
						RR.brakeTorque = 0;
					} else {
						FL.motorTorque = 0;
						FR.motorTorque = 0;
						RL.motorTorque = 0;
						RR.motorTorque = 0;
					}
					if (CurrentSpeed > 0) {
						FL.brakeTorque = 100;
						FR.brakeTorque = 100;
						RL.brakeTorque = 100;
						RR.brakeTorque = 100;
					}

				}
				else if(touch.phase == TouchPhase.Ended ||touch.phase == TouchPhase.Canceled ){
					if(ReverseT.HitTest(touch.position))
					{
					FL.motorTorque=0;
					FR.motorTorque=0;
					RL.motorTorque=0;
					RR.motorTorque=0;
					FL.brakeTorque=10;
					FR.brakeTorque=10;
					RL.brakeTorque=10;
					RR.brakeTorque=10;
					}
				}
				if (touch.phase == TouchPhase.Stationary && AccTexture.HitTest (touch.position) && !DisableButtons) {
					if (CurrentSpeed <= TopSpeed) {
						FL.motorTorque = 200f * Time.deltaTime;
						FR.motorTorque = 200f * Time.deltaTime;
						RL.motorTorque = 200f * Time.deltaTime;
						RR.motorTorque = 200f * Time.deltaTime;
						FL.brakeTorque = 0;
						FR.brakeTorque = 0;
						RL.brakeTorque = 0;
						RR.brakeTorque = 0;
					} else {
						FL.motorTorque = 0;
						FR.motorTorque = 0;
						RL.motorTorque = 0;
						RR.motorTorque = 0;
					}
					if (CurrentSpeed < 0) {
						FL.brakeTorque = 100;
						FR.brakeTorque = 100;
						RL.brakeTorque = 100;
						RR.brakeTorque = 100;
					}
				} else if(touch.phase == TouchPhase.Ended ||touch.phase == TouchPhase.Canceled ){
					if(AccTexture.HitTest(touch.position))
					{
					FL.motorTorque=0;
					FR.motorTorque=0;
					RL.motorTorque=0;
					RR.motorTorque=0;
					FL.brakeTorque=10;
					FR.brakeTorque=10;
					RL.brakeTorque=10;
					RR.brakeTorque=10;
					}
				}

				// A held touch on brake applies 20, and lifting it releases all brakes.
				if (touch.phase == TouchPhase.Stationary && BrakeTexture.HitTest (touch.position)) {

					FL.brakeTorque = 20;
					FR.brakeTorque = 20;
					RL.brakeTorque = 20;
					RR.brakeTorque = 20;
				}

				else if(touch.phase == TouchPhase.Ended && BrakeTexture.HitTest (touch.position))
				{
						FL.brakeTorque = 0;
						FR.brakeTorque = 0;
						RL.brakeTorque = 0;
						RR.brakeTorque = 0;
				}



				// Swaps the button art to its active version; the spray stops only when a touch
				// ends on the active art.
				if (touch.phase == TouchPhase.Stationary && (waterFallT.HitTest (touch.position)||waterFallActiveT.HitTest(touch.position))) {
					
					if (!waterFall.particleEmitter.emit) {
						waterFall.particleEmitter.emit = true;
						waterFallT.gameObject.SetActive(false);
						waterFallActiveT.gameObject.SetActive (true);
					}
					if (!waterFall.audio.isPlaying)
						waterFall.audio.Play ();
				
				} else if (waterFall.particleEmitter.emit) {
					if(touch.phase == TouchPhase.Ended ||touch.phase == TouchPhase.Canceled )
					{
						if(waterFallActiveT.HitTest(touch.position))
						{
							waterFall.particleEmitter.emit=false;
							waterFallT.gameObject.SetActive(true);
							waterFallActiveT.gameObject.SetActive (false);
							waterFall.audio.Stop();
						}
					}
				}

				// The alarm toggles on touch Began, showing whichever alarm button matches the new
				// state.
				if(touch.phase == TouchPhase.Began )
				{
					if (alarmT.HitTest (touch.position) || alarmActiveT.HitTest (touch.position)) {
						alarmON = !alarmON;
						alarm.SetActive (alarmON);
						if (alarmON) {
							alarm.audio.Play ();
						} else {
							alarm.audio.Stop ();
						}
						alarmT.gameObject.SetActive (!alarmON);
						alarmActiveT.gameObject.SetActive (alarmON);
					}
				}
			}
		}

		// While grabbed, the wheel follows the tracked finger, and the mouse also moves it when
		// inside the wheel rect.
		if(WheelTouched)
		{
			//Since we want keep track of the first touch, we will find its ID to check later
			foreach (Touch touch in Input.touches)
			{
				if (touch.fingerId == touchId)
				{
					touchPos = touch.position;
					if(touch.phase==TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						WheelTouched = false;
					}
				}
			}
			
			if(Input.GetMouseButton(0))
			{
				if(SteerWheelRect.Contains(new Vector3(Input.mousePosition.x, Screen.height-Input.mousePosition.y)))
				{
					touchPos = Input.mousePosition;
				}
			}
			if(Input.GetMouseButtonUp(0))
			{
				WheelTouched = false;
			}

			// Vector2.Angle is unsigned (0..180 from up), so the sign comes from the pointer's
			// side. On the right, an angle going 30→60 adds 30; on the left, the same change
			// subtracts 30.
			float currentTempAngle = Vector2.Angle(Vector2.up,touchPos - SteerWheelCenter);

			//prevent the chance that the new angle is too large so that the variation value become suddenly large
			if(Vector2.Distance(touchPos,SteerWheelCenter)>20) 
			{
				if(touchPos.x>SteerWheelCenter.x)
				{
					SteerWheelAngle += currentTempAngle - SteerWheelTempAngle;
				}
				else
				{
					SteerWheelAngle -= currentTempAngle - SteerWheelTempAngle;
				}
			}
			if(SteerWheelAngle > SteerMaxAngle) {
				SteerWheelAngle = SteerMaxAngle;
			} else if(SteerWheelAngle<-SteerMaxAngle){
				SteerWheelAngle = -SteerMaxAngle;
			}
			// Stored so next frame's delta is measured from here.
			SteerWheelTempAngle = currentTempAngle;
			
		}
		else
		{	
			
			foreach (Touch touch in Input.touches)
			{
				if(touch.phase==TouchPhase.Began)
				{
					// Contains takes GUI coordinates, hence the flipped y.
					if(SteerWheelRect.Contains(new Vector2(touch.position.x, Screen.height-touch.position.y)))
					{
						WheelTouched = true;
						SteerWheelTempAngle = Vector2.Angle(Vector2.up,touch.position - SteerWheelCenter);
						touchId = touch.fingerId;
					}
				}
			}
			
			if(Input.GetMouseButtonDown(0))
			{
				if(SteerWheelRect.Contains(new Vector3(Input.mousePosition.x, Screen.height-Input.mousePosition.y)))
				{
					WheelTouched = true;
					Vector2 mousePos = Input.mousePosition;
					SteerWheelTempAngle = Vector2.Angle(Vector2.up,mousePos - SteerWheelCenter);
				}
			}
			
			#region restore the wheel
			
			// With 400 deg/s at 60 fps, each frame returns about 6.7 degrees, so a wheel at 100
			// centers in roughly 15 frames. The return on the final step only leaves Update, which
			// has nothing after this point.
			if(!Mathf.Approximately(0,SteerWheelAngle))
			{
				float deltaAngle = WheelBackSpeed*Time.deltaTime;
				if(Mathf.Abs(deltaAngle)>Mathf.Abs(SteerWheelAngle))
				{
					SteerWheelAngle = 0;
					return;
				}
				if(SteerWheelAngle>0){
					SteerWheelAngle-=deltaAngle;
				}
				else
				{
					SteerWheelAngle+=deltaAngle;
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// Invoked 5 seconds after the blast, so the explosion plays before the game-over menu.
	/// </summary>
	void CallGameOver()
	{
		GameOver = true;
	}

	void OnTriggerEnter(Collider other) {
	}
	/// <summary>
	/// Contact with anything not tagged Terrain or Road costs 15 health, so seven such hits empty
	/// it (100-105 is clamped to 0).
	/// </summary>
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag != "Terrain"&& collision.gameObject.tag != "Road") {
			audio.PlayOneShot (CarCrash);
			truckHealth -= 15;
			truckHealthLerp = true;
			truckHealthVal = 0f;
			if (truckHealth < 0)
				truckHealth = 0;
		}
	}

	/// <summary>
	/// Makes the game-over PlayerPrefs write happen once, since OnGUI runs for several events per
	/// frame.
	/// </summary>
	bool gameOverAd;

	void OnGUI ()
	{
		
		if (started && !GamePaused && !GameOver && !LevelCompleted) {
			GUI.color = truckHealthTexColor;
			// The negative width makes the bar extend left from 33.65% of the screen width, so it
			// shrinks toward that right anchor; at full health its left end is at 9.4%.
			GUI.DrawTexture (new Rect (Screen.width * 0.3365f, Screen.height * 0.0675f, -Screen.width * .2425f * truckHealthTexWidth, Screen.height * 0.02f), truckHealthTex);
			GUI.color = normalColor;
		}
		
		if (started && !timerStart) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), gamePlayHelpTex);
		}
		GUI.skin = skin;
		// Setting timeScale to 0 freezes the countdown and pending Invokes. The buttons resume
		// play, reload this scene, or load scene index 1.
		if (GamePaused) {
			audio.mute = true;
			Time.timeScale = 0f;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), GPBG);
			if (GUI.Button (new Rect (Screen.width * 0.18f, Screen.height * 0.65f, Screen.width * .2f, Screen.height * 0.25f), string.Empty, skin.customStyles [0])) {
				
				Time.timeScale = 1f;
				GamePaused = false;
				Buttons.SetActive (true);
				waterFall.audio.mute = false;
				alarm.audio.mute = false;
				FireScript.paused = false;
				audio.mute = false;
				audio.PlayOneShot (back);
				
			}
			if (GUI.Button (new Rect (Screen.width * 0.4f, Screen.height * 0.65f, Screen.width * 0.2f, Screen.height * 0.25f), string.Empty, skin.customStyles [10])) {
				Time.timeScale=1f;
				GamePaused=false;
				audio.mute=false;
				audio.PlayOneShot (click);
				Application.LoadLevel(Application.loadedLevel);
			}
			
			if (GUI.Button (new Rect (Screen.width * 0.62f, Screen.height * 0.65f, Screen.width * 0.2f, Screen.height * 0.25f), string.Empty, skin.customStyles [9])) {
				Time.timeScale=1f;
				GamePaused=false;
				audio.mute=false;
				audio.PlayOneShot (click);
				Application.LoadLevel(1);
			}
			// "Yes" adds 20 seconds and clears the prompt but stays paused on the pause menu; "No"
			// resumes play directly.
			if(rewardVideo)
			{
				GUI.Label(new Rect(Screen.width * 0.19f,Screen.height*.35f,Screen.width,Screen.height*.3f),"WATCH REWARD VIDEO TO GET 20 EXTRA SECONDS.\n\n                         WATCH NOW ?",skin.label);
				if (GUI.Button (new Rect (Screen.width * 0.29f, Screen.height *0.45f, Screen.width * .2f, Screen.height*0.08f), string.Empty, skin.customStyles [2])) {
					audio.mute = false;
					audio.PlayOneShot(click);
					GoalTimer += 20;
					PlayerPrefs.SetInt("RewardVideo",1);
					rewardVideo = false;
				}
				if (GUI.Button (new Rect (Screen.width * 0.51f,Screen.height *0.45f, Screen.width * 0.2f, Screen.height * 0.2f), string.Empty, skin.customStyles [3])) {
					Time.timeScale=1f;
					GamePaused=false;
					Buttons.SetActive (true);
					waterFall.audio.mute = false;
					alarm.audio.mute = false;
					FireScript.paused = false;
					audio.mute = false;
					audio.PlayOneShot (back);
				}
			}
		}
		// Re-run for every GUI event while GameOver holds, keeping time frozen and Buttons hidden
		// until a button loads a scene.
		if (GameOver) {
			if(!gameOverAd)
			{
				gameOverAd = true;
				PlayerPrefs.SetInt("GameOver",1);
				PlayerPrefs.SetInt ("ShowAds", 1);
        	}
			if (!FireScript.paused) {
				FireScript.paused = true;
			}
			audio.mute = true;
			Time.timeScale = 0f;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), GPBG);
			Buttons.SetActive (false);
			if (GUI.Button (new Rect (Screen.width * 0.28f, Screen.height * 0.65f, Screen.width * 0.2f, Screen.height * 0.25f), string.Empty,skin.customStyles [10])) {
				Time.timeScale = 1f;
				GameOver = false;
				
				audio.mute = false;
				audio.PlayOneShot (click);
				Application.LoadLevel (Application.loadedLevel);
			}
			
			if (GUI.Button (new Rect (Screen.width * 0.53f, Screen.height * 0.65f, Screen.width * 0.2f, Screen.height * 0.25f), string.Empty, skin.customStyles [9])) {
				Time.timeScale = 1f;
				GameOver = false;
				audio.mute = false;
				audio.PlayOneShot (click);
				Application.LoadLevel (1);
			}
		}
		if (LevelCompleted) {
			if (!FireScript.paused) {
				FireScript.paused = true;
			}
			
			audio.mute = true;
			Time.timeScale = 0f;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), GPBG);
			
			// In scene 11 the next-level button is not drawn.
			if (Application.loadedLevel != 11 && GUI.Button (new Rect (Screen.width * 0.18f, Screen.height * 0.65f, Screen.width * 0.2f, Screen.height * 0.25f), string.Empty,skin.customStyles [11])) {
				Time.timeScale = 1f;
				LevelCompleted = false;
				
				audio.mute = false;
				audio.PlayOneShot (click);
				Application.LoadLevel (Application.loadedLevel + 1);
			}
			if (GUI.Button (new Rect (Screen.width * 0.4f, Screen.height * 0.65f, Screen.width * 0.2f, Screen.height * 0.25f), string.Empty, skin.customStyles [10])) {
				Time.timeScale = 1f;
				LevelCompleted = false;
				
				audio.mute = false;
				audio.PlayOneShot (click);
				
				Application.LoadLevel (Application.loadedLevel);
			}
			if (GUI.Button (new Rect (Screen.width * 0.62f, Screen.height * 0.65f, Screen.width * 0.2f, Screen.height * 0.25f), string.Empty, skin.customStyles [9])) {
				Time.timeScale = 1f;
				LevelCompleted = false;
				
				audio.mute = false;
				audio.PlayOneShot (click);
				Application.LoadLevel (1);
			}
		}

		if (!GameOver && !GamePaused && !LevelCompleted && started) {
			Matrix4x4 svdMatrix = GUI.matrix;
			// Rotates the GUI matrix about the wheel center plus pivot offset; restoring the saved
			// matrix keeps later draws unrotated.
			GUIUtility.RotateAroundPivot (SteerWheelAngle,SteerWheelRect.center + steeringWheelPivotPos);

			GUI.DrawTexture(SteerWheelRect,steeringWheelTexture);
			GUI.matrix = svdMatrix;
		}
		if (stayAwayShown) {
			// Depth -2 draws the warning over other GUI, with alpha pulsed by val.
			GUI.depth = -2;
			GUI.color = new Color (1, 1, 1, val);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), stayAwayTex);
		}
	}
}
