// One test a job of shared/jobs.md, then the rules they rest on; each starts a scene through the example
// and plays it with the example's commands. One class, so that they run one at a time: the game keeps static state.
using System;
using UnityEngine;
using Xunit;

public class JobTests
{
	static string Start(int level = 21, string scene = "Level")
	{
		// Statics are set before Program.Start, which loads the scene and runs one frame, so the
		// scene's scripts read them from the first frame on.
		GameData.currentLevel = level;
		GameData.isOnBgm = false;
		GameData.isDebugVersion = false;
		Program.Start(scene);
		return Program.Status();
	}

	static string Do(params string[] commands)
	{
		// Returns the status after the last command, or null when none is given.
		string seen = null;
		foreach (string command in commands)
		{
			seen = Program.Do(command);
		}
		return seen;
	}

	static string Win(int level, params string[] route)
	{
		Start(level);
		Do(route);
		// The route leaves the bus mid-map. goto Finish puts it within arriveDistance, and wait 3
		// runs 150 more frames after Car.Update flags the win.
		return Do("goto Finish", "wait 3");
	}

	[Fact]
	public void LevelStartsTheClockWhichCountsDown()
	{
		Assert.Contains("Level 21 | Time:349s", Start());
		// One second is 50 frames of 0.02 s, which takes one second off the clock.
		Assert.Contains("Time:348s", Do("wait 1"));
	}

	[Fact]
	public void LevelTimeGrowsWithTheLevelBelow21()
	{
		Assert.Contains("Time:139s", Start(3));
		Assert.Contains("Time:309s", Start(20));
		// Levels 21 and 30 both start at 349s.
		Assert.Contains("Time:349s", Start(30));
	}

	[Fact]
	public void GasBrakeGearAndWheelDriveTheBus()
	{
		Start();
		Assert.Contains("torque 50 brake 0 steer 0 | lights |", Do("press Gas"));
		Assert.Contains("lights right |", Do("steer 1", "wait 0.3"));
		Assert.Contains("lights left |", Do("steer -1", "wait 0.6"));
		Assert.Contains("steer 0 | lights |", Do("steer 0", "wait 1"));
		Assert.Contains("torque 0 brake 10 steer 0 | lights |", Do("release Gas"));
		// Both lights are lit while the brake is held.
		Assert.Contains("brake 100 steer 0 | lights left right |", Do("press Brake"));
		// Clicking Gear turns the toggle off, to Reverse, so gas gives negative torque.
		Assert.Contains("torque -50 brake 0", Do("release Brake", "click Gear", "press Gas"));
	}

	[Fact]
	public void ViewSwapsTheCamerasAndTheGodCameraFollows()
	{
		Start();
		Assert.Contains("camera driver", Do("click View"));
		Assert.Contains("camera god", Do("click View"));
		Do("goto StopB", "wait 3");
		// After the bus moves to x 200 and 150 frames pass, the god camera is expected to have
		// caught up there.
		Assert.InRange(GameMain.GetInstance().godCamera.transform.position.x, 199, 200.01f);
	}

	[Fact]
	public void PauseShowsTheMenuAndStopsTheClock()
	{
		Start();
		// Two seconds paused leave the clock at 349s.
		Assert.Contains("Time:349s | torque 0 brake 10 steer 0 | lights | camera god | door shut | off 0/4 | tip none | paused", Do("click Pause", "wait 2"));
		Assert.Contains("Time:348s", Do("click Pause", "wait 1"));
		// wait 0 runs no frame; it only reads the status.
		Assert.Contains("playing", Do("wait 0"));
		Assert.Contains("playing", Do("click Pause", "click Pause", "wait 1"));
	}

	[Fact]
	public void DoorOpensAtAStopOnlyAndLetsItsStudentsOff()
	{
		Start();
		// Away from a stop, clicking Door leaves it shut and lets no one off.
		Assert.Contains("door shut | off 0/4", Do("click Door"));
		// The frame after goto is the one where Car.Update first sees hidden students in range and
		// enables the door toggle.
		Assert.Contains("door shut flashing | off 0/4", Do("goto StopA"));
		Assert.Contains("door open flashing | off 3/4", Do("click Door"));
		// With the door open, gas gives no torque.
		Assert.Contains("torque 0", Do("press Gas"));
		Assert.Contains("torque 50 brake 0 steer 0 | lights | camera god | door shut | off 3/4", Do("click Door", "press Gas"));
		Assert.Contains("door shut flashing | off 3/4", Do("goto StopB"));
		Assert.Contains("off 4/4", Do("click Door"));
	}

	[Fact]
	public void TipsShowNearTheBusForThreeSeconds()
	{
		Start();
		Assert.Contains("tip DogTip", Do("goto Dog"));
		// 3.1 s is 155 frames.
		Assert.Contains("tip none", Do("wait 3.1"));
		Assert.Contains("tip HumanTip", Do("goto Passerby"));
		Assert.Contains("tip TrafficLightsTip", Do("goto TrafficLights"));
	}

	[Fact]
	public void CrashShowsGameOverWithSoundAndRetryLoadsTheLevelAgain()
	{
		Start();
		GameData.isOnBgm = true;
		Assert.Contains("Time:349s | torque 0 brake 10 steer 0 | lights | camera god | door shut | off 0/4 | tip none | game over: You just bumped into a dog.", Do("hit Dog", "wait 1"));
		Assert.True(GameOverMenu.GetInstance().gameOverSound.isPlaying);
		// Clicked directly, with no frame run, so the loading clone must exist at once.
		GameObject.Find("Retry").GetComponent<tk2dUIItem>().Click();
		Assert.NotNull(GameObject.Find("Loading(Clone)"));
		// Two frames of 0.02 s.
		Assert.Contains("Time:349s | torque 0 brake 10 steer 0 | lights | camera god | door shut | off 0/4 | tip none | playing", Do("wait 0.04"));
	}

	[Fact]
	public void EachCrashAndTheTimeOutHaveTheirMessageOnce()
	{
		string[] hits = { "Passerby", "Dog", "OtherBus", "RoadStudent" };
		for (int i = 0; i < 4; i++)
		{
			Start();
			// Tags Human, Dog and Bus map to messages 0 to 2 and Student maps to 4. The second hit
			// must not replace the first message, because Car ignores collisions after game over.
			Assert.Contains("game over: " + GameData.gameOverMsg[i == 3 ? 4 : i].Replace('\n', ' '), Do("hit " + hits[i], "hit " + hits[(i + 1) % 4]));
		}
		Start();
		// 351 s is 17550 frames, past the 349 s clock.
		Assert.Contains("Time:0s | torque 0 brake 10 steer 0 | lights | camera god | door shut | off 0/4 | tip none | game over: Time out.", Do("wait 351"));
		Assert.Equal("Level: StartSurface", Do("click OverBack"));
		Start();
		Assert.Equal("Level: ChooseLevel", Do("hit Dog", "click OverChoose"));
	}

	[Fact]
	public void FinishWithEveryStudentOffInTimeGivesThreeStars()
	{
		string seen = Win(5, "goto StopA", "click Door", "click Door", "goto StopB", "click Door", "click Door");
		Assert.Contains("Level 5 | Time:159s", seen);
		Assert.Contains("off 4/4 | tip none | win: 3 stars, grade kept 3", seen);
		// Expected pitch of the star sound after three stars.
		Assert.Equal(1.6f, GameMain.GetInstance().winMenu.GetComponent<GameWinMenu>().starSound.pitch);
		Assert.Contains("Level 6 | Time:169s | torque 0", Do("click Next"));
		Win(5, "goto StopA", "click Door", "click Door");
		Assert.Equal("Level: StartSurface", Do("click WinBack"));
	}

	[Fact]
	public void StarsFollowTheStudentsOffAndTheClock()
	{
		Assert.Contains("off 3/4 | tip none | win: 2 stars, grade kept 2", Win(10, "goto StopA", "click Door", "click Door"));
		Assert.Contains("off 1/4 | tip none | win: 1 stars, grade kept 1", Win(11, "goto StopB", "click Door", "click Door"));
		Assert.Contains("off 0/4 | tip none | win: 0 stars, grade kept 0", Win(12));
		// On level 25, waiting 345 s leaves 4 s, and that costs a star even with every student
		// off.
		Assert.Contains("Time:4s | torque 0 brake 10 steer 0 | lights | camera god | door shut | off 4/4 | tip none | win: 2 stars",
			Win(25, "goto StopA", "click Door", "click Door", "goto StopB", "click Door", "click Door", "wait 345"));
		Assert.Equal("Level: ChooseLevel", Do("click WinChoose"));
	}

	[Fact]
	public void ABetterGradeIsKeptUnderTheVersionsKeyAndTheLastLevelLeadsToChoose()
	{
		PlayerPrefs.SetInt("Level40", 2);
		// The stored 2 is kept after a 0-star win.
		Assert.Contains("win: 0 stars, grade kept 2", Win(40));
		Assert.Contains("win: 3 stars, grade kept 3", Win(40, "goto StopA", "click Door", "click Door", "goto StopB", "click Door", "click Door"));
		Assert.Equal("Level: ChooseLevel", Do("click Next"));
		Start(39);
		// Set after Start, so this run's grade goes under the DebugLevel key, and Level39 stays
		// unset at -1.
		GameData.isDebugVersion = true;
		Assert.Contains("win: 0 stars, grade kept 0", Do("goto Finish", "wait 3"));
		Assert.Equal(-1, PlayerPrefs.GetInt("Level39", -1));
		Assert.Contains("Level 39 | Time:349s", Do("click Reset"));
	}

	[Fact]
	public void HelpPagesSlideAndBackLeaves()
	{
		Assert.Equal("Help | page 1 | lit dot 1 | buttons next back | music off", Start(21, "Help"));
		Assert.Equal("Help | page 2 | lit dot 2 | buttons previous next back | music off", Do("click Next", "wait 1"));
		Assert.Equal("Help | page 3 | lit dot 3 | buttons previous back | music off", Do("click Next", "wait 1"));
		Assert.Equal("Help | page 2 | lit dot 2 | buttons previous next back | music off", Do("click Previous", "wait 1"));
		// The key is released for one frame, which is enough to leave.
		Assert.Equal("Level: StartSurface", Do("key Escape"));
		Start(21, "Help");
		GameData.isOnBgm = true;
		Assert.Equal("Level: StartSurface", Do("click Back"));
		Program.Start("Help");
		Assert.Contains("music on", Program.Status());
	}

	[Fact]
	public void EffectsFlashAndPulse()
	{
		Start();
		tk2dSprite door = GameMain.GetInstance().doorToggleSpriteFlash[0].sprite;
		Transform marker = GameObject.Find("FinishMarker").transform;
		Do("goto StopA");
		float dimmest = 1, brightest = 0, smallest = 1, largest = 1;
		// 60 steps of one frame each sample 1.2 s of the flash and the pulse.
		for (int i = 0; i < 60; i++)
		{
			Do("wait 0.02");
			dimmest = Math.Min(dimmest, door.color.a);
			brightest = Math.Max(brightest, door.color.a);
			smallest = Math.Min(smallest, marker.localScale.x);
			largest = Math.Max(largest, marker.localScale.x);
		}
		// The door sprite's alpha is expected to swing between 0.6 and 1.
		Assert.Equal(0.6f, dimmest);
		Assert.Equal(1f, brightest);
		Assert.InRange(smallest, 0.88f, 0.9f);
		Assert.InRange(largest, 1.1f, 1.12f);
		Assert.NotEqual(0, marker.localRotation.eulerAngles.z);
		Do("click Door", "click Door");
		Assert.Equal(0.6f, door.color.a);
	}

	[Fact]
	public void GameDataServesTheOtherScreens()
	{
		GameData.MoreGames();
		Assert.Equal("https://play.google.com/store/search?q=trimcogames", Application.openedURL);
		GameData.SetSound(false);
		Assert.False(GameData.isOnSound);
		GameData.SetSound(true);
		// The chained assignment sets all three flags true before Reset.
		GameData.isGameOver = GameData.isStop = GameData.isWin = true;
		GameData.Reset();
		Assert.False(GameData.isGameOver || GameData.isStop || GameData.isWin);
	}
}
