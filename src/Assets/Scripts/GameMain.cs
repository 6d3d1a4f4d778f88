/*
 * Runs the driving scene. It sizes the round's time limit and wires the on-screen buttons to the
 * car's wheel colliders. Each frame it counts down the timer, applies steering from the wheel
 * control, drives the car's lights and fades the engine sound. Awake sets GameData.gameTime and
 * the instance; Start looks up the object named "Car" before subscribing any button handler. Door,
 * pause and camera toggles arrive as toggle-button events, and OnShowTip shows hint sprites for
 * three seconds.
 */
using UnityEngine;

public class GameMain : MonoBehaviour {
	public Car carTarget;
	
	public tk2dTextMesh Timetext;
	
	public tk2dButton gasButton;
	public tk2dButton brakeButton;
	
	public tk2dUIToggleButton gearButton;
	public tk2dUIToggleButton changeViewButton;
	public tk2dUIToggleButton doorToggle;
	public FlashControl[] doorToggleSpriteFlash;
	public tk2dUIToggleButton stopButton;
	
	public tk2dUIManager uiManager;
	
	public GameObject winMenu;
	
	public StopMenu stopMenu;
	
	public Camera firstCamera;
	public CameraFollow godCamera;
	
	public AudioSource bgmSound;
	
	public PanCtrl pan;
	public float time = 100f;
	
	public int winGold = 20;
	public int winSilver = 10 ;
	public int winCopper = 5;
	
	public GameObject loadingPlayerPrefs;
	private bool isMotoSoundPlaying;
	private static GameMain instance = null;
	
	public static GameMain GetInstance()
	{
		return instance;
	}
	
	void Awake()
	{
		instance = this;
		if (GameData.currentLevel <21)
		{
			// With time 100 and currentLevel 5 this gives 100+10+50 = 160 seconds; every level
			// from 21 up gets a flat 350.
			GameData.gameTime = time+10 + 10 * GameData.currentLevel ;
		}
		else
		{
			GameData.gameTime = 350;
		}
		GameData.winGold = winGold;
		GameData.winSilver = winSilver;
		GameData.winCopper = winCopper;
	}
	// Use this for initialization
	void Start () {
		
		SetDoorToggleEnable (false);
		
		carTarget =GameObject.Find ("Car").GetComponent<Car>();
		
		// Only the y of the centre of mass is replaced, set to -1 relative to the rigidbody,
		// keeping x and z.
		carTarget.rigidbody.centerOfMass = new Vector3(carTarget.rigidbody.centerOfMass.x,-1,carTarget.rigidbody.centerOfMass.z) ;
		
		gasButton.ButtonUpEvent+=OnGasUp;
		gasButton.ButtonDownEvent+=OnGasDown;
		
		brakeButton.ButtonUpEvent+=OnBrakeUp;
		brakeButton.ButtonDownEvent+=OnBrakeDown;
	
		changeViewButton.OnToggle +=ChangeView;
		
		doorToggle.OnToggle +=OnDoorToggle;
		doorToggle.audio.volume =GameData.soundValue;
		doorToggle.audio.mute = !GameData.isOnSound;
		
		stopButton.OnToggle +=StopGame;
		
		// set init color
		gasButton.GetComponent<tk2dSprite>().color =new  Color(1,1,1,0.6f);
		brakeButton.GetComponent<tk2dSprite>().color =new  Color(1,1,1,0.6f);
		gearButton.offStateGO.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		gearButton.onStateGO.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		
		godCamera.target = carTarget.gameObject;
		godCamera.godPoint = carTarget.godPoint;
		godCamera.changeValue = 5;
		
		godCamera.isGod = true;
		// The follow camera starts active and the car's own camera starts disabled; ChangeView
		// swaps both the components and their objects.
		godCamera.SetIn();
		
		firstCamera = carTarget.firstCamera;
		
		godCamera.enabled = true;
		firstCamera.enabled = false;
		
		
		
		if (GameData.isOnBgm)
		{

			
			bgmSound.volume = GameData.bgmValue;
			bgmSound.loop =true;
			bgmSound.Play();
		}

		if (carTarget.rightLight !=null)
		{
			carTarget.rightLight.gameObject.SetActive(false) ;
			carTarget.leftLight.gameObject.SetActive(false) ;
		}
		// Clears game-over, win and pause flags left from an earlier round, since GameData is
		// static and keeps them across scene loads.
		GameData.Reset();
		
		GameData.loadingPlayerPrefs = loadingPlayerPrefs;
		
		// tips needs at least four entries, as OnShowTip writes indices 0 to 3.
		tips[0].transform.localScale = Vector3.zero ;
		
	}
	
	/// <summary>
	/// Shows the stop menu when the toggle turns off and hides it when the toggle turns on.
	/// </summary>
	void StopGame (tk2dUIToggleButton obj)
	{
		if (!stopButton.IsOn)
		{
			stopMenu.Show();
		}
		else
		{
			stopMenu.Hide();
		}
	}
	
	void ChangeView (tk2dUIToggleButton obj)
	{
		if (godCamera.enabled)
		{
			godCamera.enabled = false;
			firstCamera.enabled =true;
			firstCamera.gameObject.active=true;
			godCamera.gameObject.active =false;
		}
		else
		{
			godCamera.enabled =true;
			firstCamera.enabled = false;
			firstCamera.gameObject.active =false;
			godCamera.gameObject.active =true;
		}
	}
	void OnGasDown(tk2dButton source)
	{
		gasButton.GetComponent<tk2dSprite>().color =new  Color(1,1,1,1);
		int direction = 1;
		
		// With the gear toggle off, both front wheels get -maxMoto instead of +maxMoto.
		if (!gearButton.IsOn)
		{
			direction = -1;
		}
		carTarget.wfr.motorTorque =direction*  carTarget.maxMoto;
		carTarget.wfl.motorTorque =direction*  carTarget.maxMoto;
		// The flag keeps the engine clip from restarting on every press; Update clears it once the
		// sound has faded out.
		if (!isMotoSoundPlaying)
		{
			carTarget.motoSound.Play();
			isMotoSoundPlaying =true;
		}
		
	}
	void OnGasUp(tk2dButton source)
	{
		gasButton.GetComponent<tk2dSprite>().color =new  Color(1,1,1,0.6f);
		carTarget.wfr.motorTorque = 0;
		carTarget.wfl.motorTorque = 0;
		
	}
	
	void OnBrakeDown(tk2dButton source)
	{
		// The value 100 doubles as a marker: Update lights both car lights while nowCarBrakeTorque
		// equals 100. Brake torque reaches the wheels only while gas is released.
		carTarget.nowCarBrakeTorque = 100;
		brakeButton.GetComponent<tk2dSprite>().color =new  Color(1,1,1,1);
	}
	void OnBrakeUp(tk2dButton source)
	{
		carTarget.nowCarBrakeTorque = carTarget.carBrakeTorque;
		brakeButton.GetComponent<tk2dSprite>().color =new  Color(1,1,1,0.6f);
	}
	
	// Update is called once per frame
	
	void Update () {
		
		if (GameData.isGameOver)
		{
			bgmSound.Stop();
		}
		
		if (GameData.isWin )
		{
			bgmSound.Stop();
		}
		
		if (!GameData.isStop)
		{
			// The countdown pauses while a menu sets isStop. The shown seconds are truncated and
			// clamped at 0, while GameOverMenu reacts to gameTime reaching 0.
			GameData.gameTime -= Time.deltaTime;
			int seconds =(int) GameData.gameTime;
			if (seconds <0)
			{
				seconds = 0 ;
			}
			Timetext.text = "Time:"+ seconds.ToString()+"s";
			Timetext.Commit();
			
			
			if (tipShowTime >0){
				tipShowTime -=Time.deltaTime;
				// When the 3 seconds run out only tips[0] is collapsed; the other entries keep the
				// scale OnShowTip gave them.
				if (tipShowTime <0)
				{
					tips[0].transform.localScale = Vector3.zero ;
					
				}
				
			}
			
		}
		
		// Maps the wheel control's angle to a steering angle of opposite sign: an angle of 90 with
		// maxSteer 30 gives -7.5 degrees.
		carTarget.wfl.steerAngle =-(pan.angle/360f) * carTarget.maxSteer;
		carTarget.wfr.steerAngle =-(pan.angle/360f) *  carTarget.maxSteer;
		
		
		if (carTarget.leftLight!=null)
		{
			// Brake state is applied first. While driving forward, a steer past 5 degrees either
			// way then overrides it with only one side lit.
			if (carTarget.nowCarBrakeTorque ==100)
			{
				carTarget.rightLight.gameObject.SetActive(true) ;
				carTarget.leftLight.gameObject.SetActive(true) ;
				
			}
			else
			{
				carTarget.rightLight.gameObject.SetActive(false) ;
				carTarget.leftLight.gameObject.SetActive(false) ;
			}
			
			if (carTarget.wfl.motorTorque >0)
			{
				if (carTarget.wfl.steerAngle >5)
				{
					carTarget.rightLight.gameObject.SetActive(true) ;
					carTarget.leftLight.gameObject.SetActive(false) ;
				}
				if (carTarget.wfl.steerAngle <-5)
				{
					carTarget.rightLight.gameObject.SetActive(false) ;
					carTarget.leftLight.gameObject.SetActive(true) ;
				}
				
			}
			
			
			
			
		}
		
			// With gas released, the current brake torque goes to all four wheels. The engine
			// sound then drops 0.01 per frame in pitch down to 0.5 and in volume until it stops.
			// With gas held, brakes are cleared and pitch and volume climb toward 0.95 and the
			// sound setting.
			if ( carTarget.wfr.motorTorque ==0)
			{
	
				
				carTarget.wfl.brakeTorque = carTarget.nowCarBrakeTorque;
				carTarget.wfr.brakeTorque = carTarget.nowCarBrakeTorque;
				carTarget.wbl.brakeTorque = carTarget.nowCarBrakeTorque;
				carTarget.wbr.brakeTorque = carTarget.nowCarBrakeTorque;
				if (carTarget.motoSound.pitch >0.5f)
				{
					carTarget.motoSound.pitch -= 0.01f;	
				}
				if (carTarget.motoSound.volume >0.01f)
				{
					carTarget.motoSound.volume -=0.01f;
				}else{
					carTarget.motoSound.volume =0;
					isMotoSoundPlaying =false;
					carTarget.motoSound.Stop();
				}
			}
			else
			{
				carTarget.wfl.brakeTorque = 0;
				carTarget.wfr.brakeTorque = 0;
		
				carTarget.wbl.brakeTorque = 0;
				carTarget.wbr.brakeTorque = 0;
				if (carTarget.motoSound.pitch <0.95f)
				{
					carTarget.motoSound.pitch += 0.01f;	
				}
				if (carTarget.motoSound.volume < GameData.soundValue)
				{
					carTarget.motoSound.volume +=0.01f;
				}
			}
			
	}
	
	
	
	/// <summary>
	/// Both branches disable the toggle and stop its flashing, so it stays inert until
	/// SetDoorToggleEnable(true) is called again. The gas button is enabled only after closing the
	/// door.
	/// </summary>
	void OnDoorToggle(tk2dUIToggleButton obj)
	{
		doorToggle.audio.Play();
		if (obj.IsOn)
		{
			SetDoorToggleEnable(false);
			
			Car.GetInstance().CloseDoor();
			gasButton.enabled =true;
			
		}
		else
		{
			gasButton.enabled =false;
			SetDoorToggleEnable (false);
			Car.GetInstance().OpenDoor();
		}
		
	}
	/// <summary>
	/// doorToggleSpriteFlash must hold at least two entries; both flash while the toggle is enabled
	/// and rest dark otherwise.
	/// </summary>
	public void SetDoorToggleEnable (bool isEnable)
	{
		doorToggle.enabled = isEnable;
		if (isEnable)
		{
			doorToggleSpriteFlash[0].StartFlash();
			doorToggleSpriteFlash[1].StartFlash();
		}
		else
		{
			doorToggleSpriteFlash[0].StopFlash();
			doorToggleSpriteFlash[1].StopFlash();
		}
	}
	
	
	public GameObject[] tips ;
	public float tipShowTime ;
	
	/// <summary>
	/// tips[0] is always shown, together with one of tips[1..3] picked by name. An unknown name
	/// only restarts the 3-second timer and changes no scale.
	/// </summary>
	public void OnShowTip (string tipName)
	{
		tipShowTime = 3;
		if (tipName == "Dog")
		{
			tips[0].transform.localScale = Vector3.one;
			tips[1].transform.localScale = Vector3.one;
			tips[2].transform.localScale = Vector3.zero;
			tips[3].transform.localScale = Vector3.zero;
			
		}else if (tipName == "Human")
		{
			tips[0].transform.localScale = Vector3.one;
			tips[1].transform.localScale = Vector3.zero;
			tips[2].transform.localScale = Vector3.one;
			tips[3].transform.localScale = Vector3.zero;
			
		}
		else if(tipName == "TrafficLights")
		{
			tips[0].transform.localScale = Vector3.one;
			tips[1].transform.localScale = Vector3.zero;
			tips[2].transform.localScale = Vector3.zero;
			tips[3].transform.localScale = Vector3.one;
			
		}
		
	}
	
}
