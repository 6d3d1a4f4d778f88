// The scenes, built in code as the host would load them from the project's scene files.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Set only when the Help scene is built. It keeps pointing at the old object after another
	/// scene loads.
	/// </summary>
	public static HelpControl help;

	public static void Register()
	{
		Host.Register("Level", Level);
		// Building this scene only asks for Level. Host.Frame's loop then loads Level within the
		// same frame.
		Host.Register("LoadLevelScene", () => Application.LoadLevel("Level"));
		Host.Register("Help", Help);
	}

	static GameObject Obj(string name, float x = 0, float z = 0)
	{
		// Every object lies at y 0; only x and z are given.
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, 0, z);
		return o;
	}

	/// <summary>
	/// Each call makes a new object. With instead adds to the object an existing component sits on.
	/// </summary>
	static T Add<T>(string name, float x = 0, float z = 0) where T : Component, new()
	{
		return Obj(name, x, z).AddComponent<T>();
	}

	static T With<T>(Component on) where T : Component, new()
	{
		return on.gameObject.AddComponent<T>();
	}

	static tk2dUIToggleButton Toggle(string name)
	{
		tk2dUIToggleButton toggle = Add<tk2dUIToggleButton>(name);
		// Starts on. For the door, Program.Status reads on as "shut".
		toggle.IsOn = true;
		return toggle;
	}

	static FlashControl Flash(string name)
	{
		FlashControl flash = Add<FlashControl>(name);
		flash.sprite = With<tk2dSprite>(flash);
		return flash;
	}

	static T Part<T>(string name, Car car) where T : Component, new()
	{
		T part = Add<T>(name);
		// Parenting puts the part under the bus's root, so Program's goto moves it along with the
		// bus.
		part.transform.parent = car.transform;
		return part;
	}

	static GameObject Tagged(string name, string tag, float x, float z)
	{
		GameObject o = Obj(name, x, z);
		o.tag = tag;
		return o;
	}

	static void Seen(GameObject o, string tipName)
	{
		// The Renderer makes Host.Frame send OnWillRenderObject to this object each frame it is
		// active, which reaches the IsRendering added next.
		With<Renderer>(o.transform);
		With<IsRendering>(o.transform).tipName = tipName;
	}

	static void Level()
	{
		// Fields are filled before the first frame. That frame runs every Awake, in creation
		// order, before any Start, so each script finds its references and the other singletons
		// already set.
		GameMain main = Add<GameMain>("GameMain");
		main.Timetext = Add<tk2dTextMesh>("TimeText");
		main.gasButton = Add<tk2dButton>("Gas");
		With<tk2dSprite>(main.gasButton);
		main.brakeButton = Add<tk2dButton>("Brake");
		With<tk2dSprite>(main.brakeButton);
		main.gearButton = Add<tk2dUIToggleButton>("Gear");
		main.gearButton.onStateGO = Add<tk2dSprite>("Forward").gameObject;
		main.gearButton.offStateGO = Add<tk2dSprite>("Reverse").gameObject;
		// Set after both state objects are assigned, so Forward is shown and Reverse hidden. Set
		// earlier, IsOn would find both null and change neither.
		main.gearButton.IsOn = true;
		main.changeViewButton = Toggle("View");
		main.doorToggle = Toggle("Door");
		With<AudioSource>(main.doorToggle);
		main.doorToggleSpriteFlash = new FlashControl[] { Flash("DoorOpenSprite"), Flash("DoorShutSprite") };
		main.stopButton = Toggle("Pause");
		main.uiManager = Add<tk2dUIManager>("UIManager");
		main.stopMenu = Add<StopMenu>("PauseMenu");
		main.godCamera = Add<CameraFollow>("GodCamera");
		// Camera.main returns the first active object tagged MainCamera, so it finds this camera
		// and not DriverCamera.
		main.godCamera.gameObject.tag = "MainCamera";
		With<Camera>(main.godCamera);
		main.bgmSound = With<AudioSource>(main);
		main.pan = Add<PanCtrl>("Wheel");
		With<tk2dSprite>(main.pan);
		// Resources.Load gives an object kept out of Host.objects. Instantiating it later adds a
		// "Loading(Clone)" object to the scene.
		main.loadingPlayerPrefs = (GameObject)Resources.Load("Loading");
		// The order matters to Program.Status, which tests index 0 together with each of indices 1
		// to 3.
		main.tips = new GameObject[] { Obj("Tip"), Obj("DogTip"), Obj("HumanTip"), Obj("TrafficLightsTip") };

		GameOverMenu over = Add<GameOverMenu>("GameOverMenu");
		over.chooseButton = Add<tk2dUIItem>("OverChoose");
		over.retryButton = Add<tk2dUIItem>("Retry");
		over.backButton = Add<tk2dUIItem>("OverBack");
		over.textSprite = Add<tk2dSprite>("GameOverText");
		over.gameOverSound = With<AudioSource>(over);
		over.gameoverTip = Add<tk2dTextMesh>("GameOverTip");

		GameWinMenu win = Add<GameWinMenu>("WinMenu");
		win.star1 = Obj("Star1");
		win.star2 = Obj("Star2");
		win.star3 = Obj("Star3");
		// The stars start at zero scale, so Status counts none until something scales them up.
		win.star1.transform.localScale = win.star2.transform.localScale = win.star3.transform.localScale = Vector3.zero;
		win.nextButton = Add<tk2dUIItem>("Next");
		win.backButton = Add<tk2dUIItem>("WinBack");
		win.resetButton = Add<tk2dUIItem>("Reset");
		win.chooseButton = Add<tk2dUIItem>("WinChoose");
		win.starSound = With<AudioSource>(win);
		win.winSound = Add<AudioSource>("WinSound");
		win.lightCup = Add<tk2dSprite>("LightCup");
		win.darkCup = Add<tk2dSprite>("DarkCup");
		// Inactive, its scripts do not wake until Car.Update activates it on arrival at the
		// finish.
		win.gameObject.SetActive(false);
		main.winMenu = win.gameObject;

		Car car = Add<Car>("Car");
		With<Rigidbody>(car);
		car.godPoint = Obj("GodPoint", 0, -30).transform;
		car.godPoint.parent = car.transform;
		car.firstCamera = Part<Camera>("DriverCamera", car);
		car.leftLight = Part<Light>("LeftLight", car);
		car.rightLight = Part<Light>("RightLight", car);
		car.wfl = Part<WheelCollider>("WheelFL", car);
		car.wfr = Part<WheelCollider>("WheelFR", car);
		car.wbl = Part<WheelCollider>("WheelBL", car);
		car.wbr = Part<WheelCollider>("WheelBR", car);
		// These give the values the tests expect: torque 50 on gas and brake 10 at rest.
		car.maxMoto = 50;
		car.maxSteer = 30;
		car.carBrakeTorque = 10;
		car.motoSound = With<AudioSource>(car);
		// three get off at StopA, one at StopB
		car.students = new GameObject[] { Tagged("Student1", "Student", 100, 0), Tagged("Student2", "Student", 100, 0), Tagged("Student3", "Student", 100, 0), Tagged("Student4", "Student", 200, 0) };
		foreach (GameObject student in car.students)
		{
			// Inactive means still aboard: Car.GetsOffHere counts only hidden students, and
			// GameObject.Find cannot see them.
			student.SetActive(false);
		}
		Obj("StopA", 100);
		Obj("StopB", 200);
		car.finish = Obj("Finish", 300).transform;
		FlashControlScale marker = Add<FlashControlScale>("FinishMarker", 300);
		marker.transform.parent = car.finish;
		marker.rotateSpeed = 2;

		Seen(Tagged("Dog", "Dog", 60, 20), "Dog");
		Seen(Tagged("Passerby", "Human", 150, 20), "Human");
		Seen(Obj("TrafficLights", 250, 20), "TrafficLights");
		// Tagged Student but not in car.students, so hitting it ends the game and it is never
		// counted as off.
		Tagged("RoadStudent", "Student", 120, -20);
		Tagged("OtherBus", "Bus", 180, -20);
	}

	static void Help()
	{
		help = Add<HelpControl>("HelpControl");
		help.titles = new tk2dSprite[] { Add<tk2dSprite>("Title1"), Add<tk2dSprite>("Title2") };
		help.pagesParent = Obj("Pages");
		help.helpPages = new GameObject[3];
		help.dots = new tk2dSprite[3];
		for (int i = 0; i < 3; i++)
		{
			// The pages are laid out by HelpControl's pageInterval value at build time, the same
			// value Status divides by.
			help.helpPages[i] = Obj("Page" + (i + 1), help.pageInterval * i);
			help.helpPages[i].transform.parent = help.pagesParent.transform;
			help.dots[i] = Add<tk2dSprite>("Dot" + (i + 1));
			help.dots[i].spriteNames = new string[] { "DarkDot", "LightDot" };
			// The ids follow the order of spriteNames (DarkDot 0, LightDot 1), so only the first
			// dot starts lit.
			help.dots[i].spriteId = help.dots[i].GetSpriteIdByName(i == 0 ? "LightDot" : "DarkDot");
		}
		help.b_Goback = Add<tk2dUIItem>("Back");
		help.b_prePage = Add<tk2dUIItem>("Previous");
		help.b_nextPage = Add<tk2dUIItem>("Next");
		GameObject camera = Obj("MainCamera");
		camera.tag = "MainCamera";
		With<Camera>(camera.transform);
		// The AudioSource lets Program.Status read Camera.main.audio.mute.
		With<AudioSource>(camera.transform);
	}
}
