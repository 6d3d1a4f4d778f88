// The start: plays the host's part. It builds the scenes (Scenes.cs), runs the stand-in's frame loop and
// delivers the player's input, one command a line, printing after each what the player would see then.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Program.Start runs one frame, so every script of the first scene has run Awake and Start before
/// the first status is printed.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 && args[0] == "help" ? "Help" : "Level");
		Console.WriteLine(Status());
		string line;
		// Reads until end of input. Only ArgumentException is caught and printed: an unknown
		// command, a name that finds no active object, or a key name Enum.Parse rejects. Any other
		// exception, such as a FormatException from float.Parse, is not caught here.
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Console.WriteLine(Do(line));
			}
			catch (ArgumentException e)
			{
				Console.WriteLine(e.Message);
			}
		}
	}

	public static void Start(string scene)
	{
		// Register writes into a dictionary by name, so calling Start again replaces the builders
		// rather than adding duplicates.
		Scenes.Register();
		Host.Load(scene);
		Host.Frame();
	}

	public static string Do(string line)
	{
		// Splits on single spaces, so an empty line gives the word "" and falls to the default
		// case.
		string[] words = line.Trim().Split(' ');
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "click":
				// An object with a toggle is clicked through the toggle. Any other object must
				// carry a tk2dUIItem, or GetComponent gives null and Click throws.
				tk2dUIToggleButton toggle = Find(arg).GetComponent<tk2dUIToggleButton>();
				if (toggle != null)
				{
					toggle.Click();
				}
				else
				{
					Find(arg).GetComponent<tk2dUIItem>().Click();
				}
				break;
			case "press":
				Find(arg).GetComponent<tk2dButton>().Press();
				break;
			case "release":
				Find(arg).GetComponent<tk2dButton>().Release();
				break;
			case "key":
				// The key counts as released for exactly one frame, because Host.Frame clears
				// keysUp at its end.
				Host.KeyUp(Enum.Parse<KeyCode>(arg, true));
				break;
			case "steer":
				// The axis keeps this value through every later frame until the next steer.
				Host.SetAxis("Horizontal", float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "goto":
				// the physics the stand-in lacks: the bus and all it carries are driven there
				Transform bus = Car.GetInstance().transform;
				Vector3 way = Find(arg).transform.position - bus.position;
				foreach (GameObject o in Host.objects)
				{
					if (o.transform.root == bus)
					{
						o.transform.position = o.transform.position + way;
					}
				}
				break;
			case "hit":
				Car.GetInstance().gameObject.SendMessage("OnCollisionEnter", new Collision(Find(arg)));
				break;
			case "wait":
				// Converts seconds to frames of Host.step: wait 1 gives 50 frames, wait 0.3 gives
				// 15, and wait 0 gives none. It returns before the extra frame below.
				for (int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Host.step); frames > 0; frames--)
				{
					Host.Frame();
				}
				return Status();
			default:
				throw new ArgumentException("commands: click, press, release, key, steer, goto, hit, wait");
		}
		// One frame lets the scripts react to the command. If that frame loaded a level, a second
		// frame wakes and starts the new scene before the status is read.
		if (Host.Frame())
		{
			Host.Frame();
		}
		return Status();
	}

	static GameObject Find(string name)
	{
		// Matches only active objects, and returns the first one in creation order.
		GameObject o = GameObject.Find(name);
		if (o == null)
		{
			throw new ArgumentException("nothing to touch named " + name);
		}
		return o;
	}

	public static string Status()
	{
		if (Application.loadedLevelName == "Help")
		{
			HelpControl help = Scenes.help;
			int lit = Array.FindIndex(help.dots, d => d.spriteId == d.GetSpriteIdByName("LightDot"));
			// Pages sit pageInterval apart and pagesParent slides left, so x = -pageInterval gives
			// page 1 + 1 = 2. When no dot shows LightDot, lit is -1 and prints as 0.
			return "Help | page " + (1 + (int)Math.Round(-help.pagesParent.transform.position.x / help.pageInterval)) + " | lit dot " + (lit + 1)
				+ " | buttons" + (help.b_prePage.gameObject.activeSelf ? " previous" : "") + (help.b_nextPage.gameObject.activeSelf ? " next" : "") + " back"
				+ " | music " + (Camera.main.audio.mute ? "off" : "on");
		}
		if (Application.loadedLevelName != "Level")
		{
			return "Level: " + Application.loadedLevelName;
		}
		GameMain main = GameMain.GetInstance();
		Car car = Car.GetInstance();
		string tip = "none";
		// Walks down from 3 to 1 and overwrites, so when several tips are scaled up the lowest
		// index wins. Each one counts only while tips[0] is scaled up too.
		for (int i = 3; i > 0; i--)
		{
			if (main.tips[0].transform.localScale.x > 0 && main.tips[i].transform.localScale.x > 0)
			{
				tip = main.tips[i].name;
			}
		}
		GameWinMenu win = main.winMenu.GetComponent<GameWinMenu>();
		string menu = main.stopMenu.transform.localScale.x > 0 ? "paused" : "playing";
		// The game-over text overrides "paused", and the win text below overrides both.
		if (GameOverMenu.GetInstance().isOn)
		{
			menu = "game over: " + GameOverMenu.GetInstance().gameoverTip.shown.Replace('\n', ' ');
		}
		if (main.winMenu.activeSelf)
		{
			int stars = Array.FindAll(new GameObject[] { win.star1, win.star2, win.star3 }, s => s.transform.localScale.x > 0).Length;
			// The grade is read under "DebugLevel" or "Level" plus the level number, and is -1
			// when nothing is stored.
			menu = "win: " + stars + " stars, grade kept " + PlayerPrefs.GetInt((GameData.isDebugVersion ? "DebugLevel" : "Level") + GameData.currentLevel, -1);
		}
		return "Level " + GameData.currentLevel + " | " + main.Timetext.shown
			+ " | torque " + car.wfl.motorTorque + " brake " + car.wfl.brakeTorque + " steer " + (car.wfl.steerAngle + 0f).ToString("0.#", CultureInfo.InvariantCulture)
			+ " | lights" + (car.leftLight.gameObject.activeSelf ? " left" : "") + (car.rightLight.gameObject.activeSelf ? " right" : "")
			+ " | camera " + (main.godCamera.enabled ? "god" : "driver") + " | door " + (main.doorToggle.IsOn ? "shut" : "open") + (main.doorToggleSpriteFlash[0].inflash ? " flashing" : "")
			+ " | off " + car.getOffStudentCount + "/" + car.students.Length + " | tip " + tip + " | " + menu;
	}
}
