/*
 * Drives the game end to end through Program's commands and checks the text they print, one
 * scenario per test. Each test gets a new instance, whose constructor sends standard output into
 * its own writer and restarts the player on a fresh install at scene 0. Play notes where the
 * writer ends, runs its commands through Program.Do, and returns only what was written after that
 * point, so earlier output never reaches an assertion. ToLevel1, Finish and ToLevel2 are command
 * chains that later tests build on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the player afresh and types its commands.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test has its own log.
	/// </summary>
	StringWriter log = new StringWriter();

	public GameTests()
	{
		// Output is redirected before Start so the lines scene 0 prints while starting are in log,
		// which the first test reads.
		Console.SetOut(log);
		Program.Start();
	}

	// Plays the commands and gives what they printed.
	string Play(params string[] commands)
	{
		// Where this call's output begins; Substring then cuts off everything printed before it.
		int from = log.GetStringBuilder().Length;
		foreach (string command in commands)
			Program.Do(command);
		return log.ToString().Substring(from);
	}

	// From the main menu into level 1 with the first car.
	string ToLevel1() { return Play("OnPlay", "OnSelect", "OnSelect"); }

	// Accepts the objective and reaches each of the level's checkpoints.
	string Finish(int tasks) { return Play(new[] { "OnObjectiveOK" }.Concat(Enumerable.Repeat("trigger CheckPoint", tasks)).Append("wait 0.1").ToArray()); }

	/// <summary>
	/// Level 1 has one task, so Finish(1) completes it; OnNext then opens level 2.
	/// </summary>
	void ToLevel2()
	{
		ToLevel1();
		Finish(1);
		Play("OnNext");
	}

	[Fact]
	public void MainMenuPlayOpensCarSelection()
	{
		// Lines printed while scene 0 starts, in this order.
		Assert.Contains("Ad: init banner banner at TopLeft\nAd: load interstitialOnStart\nAnalytics: view _0", log.ToString());
		Assert.Contains("RemoveAds", Play("show"));
		Assert.Contains("Scene 1", Play("OnPlay"));
		// Bought: the store's answer, which only a test sets.
		PlayerPrefs.SetInt("removeads", 1);
		Assert.DoesNotContain("RemoveAds", Play("OnBack", "show"));
	}

	[Fact]
	public void ExitDialogPausesAndQuits()
	{
		string open = Play("key Escape", "show");
		Assert.Contains("Ad: show interstitialOnStart", open);
		Assert.Contains("ExitDialog", open);
		// Paused: the next screen's car does not turn.
		Assert.DoesNotContain("rot", Play("OnPlay", "show Car1"));
		Play("OnBack", "key Escape");
		Assert.DoesNotContain("ExitDialog", Play("OnNo", "show"));
		Assert.Contains("Car1 rot", Play("OnPlay", "show Car1"));
		Play("OnBack", "OnYes");
		// Program.quit is set only by Application.quitting, so true here means Quit was called.
		Assert.True(Program.quit);
	}

	[Fact]
	public void LinksOpenTheirUrls()
	{
		Assert.Contains("OpenURL market://search", Play("OnMoreApps"));
		ToLevel1();
		// Hitting traffic ends the level, so the game-over scene with the feedback and review
		// buttons is loaded.
		Play("trigger TrafficCar");
		Assert.Contains("OpenURL mailto:", Play("OnFeedback"));
		Assert.Contains("OpenURL market://details", Play("OnReview"));
	}

	[Fact]
	public void CarSelectionSwitchesCars()
	{
		Play("OnPlay");
		// Car 1 turns, and Prev at car 1 changes nothing.
		string first = Play("OnPrev", "show");
		Assert.Contains("CarID=1", first);
		Assert.Contains("Car1 rot (0, 18, 0)", first);
		Assert.Contains("Car1Panel", first);
		string second = Play("OnNext", "OnNext", "show");
		Assert.Contains("CarID=2", second);
		Assert.Contains("Car2Panel", second);
		// Print skips inactive objects and their subtrees, so no Car1 or Car1Panel line appears.
		Assert.DoesNotContain("Car1", second);
		string back = Play("OnPrev", "show");
		Assert.Contains("CarID=1", back);
		Assert.DoesNotContain("Car2", back);
		Assert.Contains("Scene 0", Play("OnBack"));
		Assert.Contains("Scene 2", Play("OnPlay", "OnSelect"));
	}

	[Fact]
	public void LevelSelectionUnlocksAndSelects()
	{
		// A fresh install unlocks level 1 only; a locked level changes only the preview.
		string fresh = Play("OnPlay", "OnSelect", "SelectLevel 3", "show Canvas");
		Assert.Contains("LevelID=1 UnlockedLevel=1", fresh);
		// Print indents two spaces per level: buttons under Canvas get two, their Lock children
		// four; level 1 alone has the _2 sprite and no Lock.
		Assert.Contains("  1 sprite 2D/LevelSelection/1_2\n  2 sprite 2D/LevelSelection/2_1\n    Lock\n  3 sprite 2D/LevelSelection/3_1\n    Lock", fresh);
		Assert.Contains("Image sprite 2D/LevelSelection/IMG_3", fresh);
		Play("OnSelect");
		Finish(1);
		// The newest unlocked level is selected.
		Assert.Contains("LevelID=2 UnlockedLevel=2", Play("OnHome", "OnPlay", "OnSelect", "show"));
		string chosen = Play("SelectLevel 1", "show Canvas");
		Assert.Contains("LevelID=1", chosen);
		Assert.Contains("  1 sprite 2D/LevelSelection/1_2\n  2 sprite 2D/LevelSelection/2_1\n  3", chosen);
		Assert.Contains("Scene 1", Play("OnBack"));
		// From car selection, OnSelect leads to level selection and the next OnSelect into
		// gameplay.
		Assert.Contains("Scene 3", Play("OnSelect", "OnSelect"));
	}

	[Fact]
	public void GamePlayStartsWithTheObjective()
	{
		string start = Play("OnPlay", "OnNext", "OnSelect", "OnSelect", "show");
		Assert.Contains("Car2", start);
		Assert.DoesNotContain("Car1", start);
		// Levels is a root, so Level1 prints with two spaces and its ParkingSpot with four.
		Assert.Contains("Level1\n    ParkingSpot at (100, 0, 100)", start);
		Assert.Contains("DRIVE CAR TO THE PARKING SPOT WHILE FOLLOWING ALL TRAFFIC LAWS.", start);
		// 300 s gives 300 / 60 = 5 and 300 % 60 = 0, so 5:00.
		Assert.Contains("Time text \"5:00\"", start);
		Assert.DoesNotContain("Race", start);
		string play = Play("OnObjectiveOK", "wait 1", "show");
		Assert.Contains("Race", play);
		Assert.DoesNotContain("ObjectiveDialog", play);
		// CeilToInt shows 4:59 for any time left above 298 and up to 299 s.
		Assert.Contains("Time text \"4:59\"", play);
	}

	[Fact]
	public void DrivingFollowsGearsRaceAndBrake()
	{
		ToLevel2();
		Play("OnObjectiveOK");
		// A gear without clutch shifts nothing, and race without gear only hints.
		Assert.Contains("PLEASE PRESS CLUTCH TO SWITCH GEAR.", Play("OnGearPressed 1", "show HintDialog"));
		Assert.Contains("PLEASE SHIFT GEAR TO ACCELERATE.", Play("OnRacePressed", "wait 1", "show Canvas"));
		Assert.Contains("Speed text \"0 KM/HR\"", Play("show Speed"));
		// Each change of gear shifts once, the same gear not at all: two shifts allow 40 km/h.
		string forward = Play("OnClutchClicked", "OnGearPressed 1", "OnClutchClicked", "OnGearPressed 2", "OnClutchClicked", "OnGearPressed 2", "OnRacePressed", "wait 5", "show Canvas");
		Assert.Contains("Speed text \"40 KM/HR\"", forward);
		Assert.Contains("Gear1 RGBA(0, 0, 0, 0)\n    Gear2\n", forward);
		Assert.DoesNotContain("Mirror1", forward);
		// Braking moves 40 km/h per second, so 40 reaches 0 in one second.
		Assert.Contains("Speed text \"0 KM/HR\"", Play("OnRaceReleased", "OnBrakePressed", "wait 1", "show Speed"));
		// Reverse shows the car's mirror and gives race -1.
		string reverse = Play("OnBrakeReleased", "OnClutchClicked", "OnGearPressed 7", "OnRacePressed", "wait 2", "show HUD");
		Assert.Contains("Mirror1", reverse);
		// Race -1 with gear at most 1 aims at -20 km/h, reached from 0 at 10 km/h per second in 2
		// s.
		Assert.Contains("Speed text \"-20 KM/HR\"", reverse);
	}

	[Fact]
	public void TutorialHintsInTurn()
	{
		ToLevel1();
		// Each step's hint and Arrow appear only after the step before it is done.
		Assert.Contains("PLEASE PRESS CLUTCH.", Play("OnObjectiveOK", "show HintDialog"));
		Assert.Contains("Arrow", Play("show Clutch"));
		Assert.Contains("PLEASE SHIFT GEAR.", Play("OnClutchClicked", "show HintDialog"));
		Assert.Contains("Arrow", Play("show Gear"));
		Assert.Contains("NOW PRESS CAMERA TO SWITCH CAMERA.", Play("OnGearPressed 1", "show HintDialog"));
		Assert.Contains("Arrow", Play("show Camera"));
		Assert.Contains("NOW PRESS RACE AND USE TILT TO STEER.", Play("OnCamera", "show HintDialog"));
		Assert.Contains("Arrow", Play("show Race"));
		Assert.Contains("USE INDICATORS TO TURN LEFT OR RIGHT.", Play("OnRacePressed", "OnRaceReleased", "show HintDialog"));
		Assert.Contains("Arrow", Play("show IndicatorL"));
		// tap sets a mouse press for one frame only; Frame clears it after the update.
		string tapped = Play("tap", "show Canvas");
		Assert.DoesNotContain("HintDialog", tapped);
		Assert.DoesNotContain("Arrow", tapped);
	}

	[Fact]
	public void CameraTakesTheNextView()
	{
		ToLevel1();
		// The tests expect View2's position here, and one Camera press moves to View3's.
		Assert.Contains("Main Camera at (0, 10, -2)", Play("show"));
		Assert.Contains("Main Camera at (0, 1, 2)", Play("OnCamera", "show"));
	}

	[Fact]
	public void TasksFollowOneAnother()
	{
		ToLevel2();
		string first = Play("show");
		Assert.Contains("Level2\n    Restaurant at (100, 0, 100)\n      CheckPoint\n", first);
		// TaskArrow stands at the origin: looking at (100, 0, 100) gives atan2(100, 100) = 45
		// degrees, and at (200, 0, 100) atan2(200, 100) = 63.4 degrees.
		Assert.Contains("TaskArrow rot (0, 45, 0)", first);
		string second = Play("trigger CheckPoint", "show");
		Assert.Contains("Level2\n    ParkingSpot at (200, 0, 100)\n      CheckPoint\n", second);
		Assert.Contains("TaskArrow rot (0, 63.4, 0)", second);
		string end = Play("trigger CheckPoint", "wait 0.1", "show");
		// The completion is logged before the scene 4 load at the end of a frame.
		Assert.Contains("Objective Complete\nScene 4", end);
		Assert.Contains("GameOver=LevelComplete", end);
	}

	[Fact]
	public void TimerEndsTheLevel()
	{
		ToLevel1();
		Assert.Contains("5:00", Play("wait 1", "show Time"));
		// After OnObjectiveOK, 299 s leave the timer just above zero; one more second brings it to
		// 0:00, which ends the level.
		Assert.DoesNotContain("Time Up", Play("OnObjectiveOK", "wait 299"));
		string end = Play("wait 1", "show");
		Assert.Contains("Time Up\nScene 4", end);
		Assert.Contains("GameOver=Time'sUp", end);
		Assert.Contains("Tag sprite 2D/GameOver/Time'sUp", end);
		Assert.DoesNotContain("Next", end);
	}

	[Fact]
	public void CollisionsTakeLives()
	{
		ToLevel1();
		// Not counted: the first 0.5 s, road and sidewalk, a second hit within 2 s.
		Play("hit Wall", "wait 0.5", "hit Road", "hit SideWalk");
		Assert.Contains("Life3", Play("show HUD"));
		// The second Wall hit follows within 2 s and is ignored, so only Life3 goes.
		string hit = Play("hit Wall", "hit Wall", "show HUD");
		Assert.Contains("Life2", hit);
		Assert.DoesNotContain("Life3", hit);
		Play("wait 2", "hit Wall", "wait 2");
		// Third counted hit: the last life is gone and scene 4 loads.
		string crashed = Play("hit Wall", "show");
		Assert.Contains("Scene 4", crashed);
		Assert.Contains("Tag sprite 2D/GameOver/Crashed", crashed);
		Assert.DoesNotContain("Next", crashed);
		// OnRestart reloads level 1 with full lives; traffic ends it at once and is logged as
		// Traffic.
		string traffic = Play("OnRestart", "trigger TrafficCar");
		Assert.Contains("Traffic\n", traffic);
		Assert.Contains("Scene 4", traffic);
	}

	[Fact]
	public void IndicatorsBlinkAndGuardTurns()
	{
		ToLevel1();
		Play("OnObjectiveOK");
		string left = Play("OnLeftIndicatorClicked", "show Indicators");
		Assert.Contains("IndicatorL sprite 2D/GamePlay/LeftIndicator2", left);
		// The lights change within half a second, so the two printouts differ.
		Assert.NotEqual(Play("show IndicatorLights"), Play("wait 0.5", "show IndicatorLights"));
		string right = Play("OnRightIndicatorClicked", "show Indicators");
		Assert.Contains("IndicatorL sprite 2D/GamePlay/LeftIndicator1", right);
		Assert.Contains("IndicatorR sprite 2D/GamePlay/RightIndicator2", right);
		Assert.DoesNotContain("LeftLight", right);
		// A right turn with the right indicator, and a straight pass, are no violation.
		Assert.DoesNotContain("Scene 4", Play("trigger 1st", "trigger 3rd", "leave 3rd", "trigger 1st", "trigger 2nd", "leave 2nd"));
		string violation = Play("OnLeftIndicatorClicked", "trigger 1st", "trigger 3rd", "show");
		Assert.Contains("GameOver=Violation1", violation);
		Assert.Contains("Tag sprite 2D/GameOver/Violation1", violation);
		Assert.DoesNotContain("Next", violation);
		// The left indicator on for 14.5 s is not yet a violation; one more second makes it one.
		Assert.DoesNotContain("Scene 4", Play("OnRestart", "OnObjectiveOK", "OnLeftIndicatorClicked", "wait 14.5"));
		string leftOn = Play("wait 1", "show");
		Assert.Contains("GameOver=Violation2", leftOn);
		Assert.Contains("Tag sprite 2D/GameOver/Violation2", leftOn);
		Assert.DoesNotContain("Next", leftOn);
	}

	[Fact]
	public void PauseStopsTime()
	{
		ToLevel1();
		string paused = Play("OnObjectiveOK", "OnPause", "wait 2", "show");
		Assert.Contains("PauseDialog", paused);
		Assert.Contains("Time text \"5:00\"", paused);
		Assert.Contains("Time text \"4:58\"", Play("OnResume", "wait 2", "show Time"));
		// Leaving from pause shows the end-of-gameplay interstitial before the load.
		Assert.Contains("Ad: show interstitialOnGpEnd\nScene 0", Play("OnPause", "OnHome"));
		ToLevel1();
		// The timer runs again after Home, so leaving from pause does not leave time stopped.
		Assert.Contains("Time text \"4:58\"", Play("OnObjectiveOK", "wait 2", "show Time"));
		Assert.Contains("Ad: show interstitialOnGpEnd\nScene 3", Play("OnPause", "OnRestart"));
		Assert.Contains("Time text \"4:58\"", Play("OnObjectiveOK", "wait 2", "show Time"));
	}

	[Fact]
	public void GameOverUnlocksAndAsksForARating()
	{
		Play("OnPlay", "OnNext", "OnSelect", "OnSelect");
		string first = Finish(1) + Play("show");
		// CallRU counts completions since the last rating question.
		Assert.Contains("CarID=2 LevelID=1 UnlockedLevel=2 CallRU=1", first);
		Assert.Contains("Tag sprite 2D/GameOver/LevelComplete", first);
		Assert.Contains("Next at (100, 0, 0)", first);
		Assert.Contains("Car2", first);
		// An older level unlocks nothing; the third completion asks for a rating.
		Assert.Contains("UnlockedLevel=2 CallRU=2", Play("OnRestart") + Finish(1) + Play("show"));
		Play("OnNext");
		string third = Finish(2) + Play("show");
		Assert.Contains("UnlockedLevel=3 CallRU=0", third);
		Assert.Contains("RateUsDialog", third);
		Assert.DoesNotContain("RateUsDialog", Play("OnCross", "show"));
		// Tasks per level, matching the word counts in Scenes.levelTasks.
		int[] tasks = { 1, 2, 2, 2, 2, 3, 3, 3, 3, 4 };
		for (int level = 3; level <= 10; level++)
		{
			string end = Play("OnNext") + Finish(tasks[level - 1]) + Play("show");
			// The sixth and ninth completions ask again, until reviewed.
			Assert.Equal(level == 5 || level == 8, end.Contains("RateUsDialog"));
			if (level == 5)
				Play("OnFeedback");
			if (level == 8)
				Assert.Contains("RateUs=1", Play("OnReview", "show"));
		}
		// Level 10 is the last: nothing more to unlock, and Home takes Next's place.
		string last = Play("show");
		Assert.Contains("LevelID=10 UnlockedLevel=10", last);
		Assert.Contains("Home at (100, 0, 0)", last);
		Assert.DoesNotContain("Next", last);
		Assert.DoesNotContain("RateUsDialog", Play("OnRestart") + Finish(4) + Play("show"));
		string levels = Play("OnHome", "OnPlay", "OnSelect", "show");
		// Send logs a caught exception with its type name, so no "Exception" means every call on
		// this screen ran through.
		Assert.DoesNotContain("Exception", levels);
		Assert.Contains("LevelID=10 UnlockedLevel=10", levels);
	}
}
