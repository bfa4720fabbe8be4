/*
 * Each test builds a fresh scene, types commands into it as a player would, and checks the printed
 * screen, the console log and DataManager's saved values. Console output goes to a StringWriter
 * per test, so ads, IdNet messages and page calls can be checked as text. Some tests set
 * DataManager fields between commands to reach a state quickly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps the scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	readonly StringWriter log = new StringWriter();
	Scene scene;

	/// <summary>
	/// The console is redirected before building, so messages from setup are logged. A second call
	/// rebuilds the scene but keeps writing to the same log, which the IdNet session test relies
	/// on.
	/// </summary>
	void start(bool web = false, string appId = "app")
	{
		Console.SetOut(log);
		scene = Scene.build(web, appId);
	}

	// Runs the commands as typed at the start and returns the screen after them.
	string run(params string[] lines)
	{
		foreach (string line in lines)
		{
			scene.run(line);
		}
		return scene.print();
	}

	/// <summary>
	/// Shortcut to the DataManager singleton that the garage and missions read and write.
	/// </summary>
	static DataManager data
	{
		get { return CustomUnitySingletonPersistent<DataManager>.Instance; }
	}

	[Fact]
	public void garageStepsBuysAndPlaysAnOwnedCar()
	{
		start();
		string screen = run("Garage clickRight");
		Assert.Contains("Left", screen);
		// One step right reaches a car priced at 1 that isn't owned, so Buy shows and Play does
		// not; buying without diamonds then opens the store.
		Assert.Contains("Buy: Buy for 1", screen);
		Assert.DoesNotContain("Play", screen);
		Assert.Contains("Store", run("Garage clickBuy", "Garage clickNext"));
		Assert.DoesNotContain("Hud", scene.print());
		// Back on the first, owned car, Play returns; after SortTextures the name order puts car10
		// second.
		Assert.Contains("Play", run("Garage clickLeft", "Garage SortTextures"));
		Assert.Equal("car10", scene.garage.textures[1].name);
		Assert.Contains("HudPanel", run("Garage clickNext"));
	}

	[Fact]
	public void garageKeepsTheCarInRangeAndSpendsDiamonds()
	{
		start();
		run("Garage clickLeft");
		Assert.Equal(0, data.currentCar);
		// Stepping left from the first car stays at 0, and fourteen steps right stop at the last
		// index, 13, where the Right button hides.
		for (int i = 0; i < 14; i++)
		{
			run("Garage clickRight");
		}
		Assert.Equal(13, data.currentCar);
		Assert.DoesNotContain("Right", scene.print());

		start();
		data.persistentObject.diamonds = 5;
		// Two steps right reach car 2; buying it with 5 diamonds leaves 2, so it cost 3, and the
		// car becomes owned, with Play replacing Buy.
		string screen = run("Garage clickRight", "Garage clickRight", "Garage clickBuy");
		Assert.Equal(2, data.persistentObject.diamonds);
		Assert.True(data.persistentObject.boughtCars[2]);
		Assert.Contains("Play", screen);
		Assert.DoesNotContain("Buy", screen);
	}

	[Fact]
	public void webBuildsOwnEveryCar()
	{
		start(true);
		// Web builds show Play on a car never bought.
		Assert.Contains("Play", run("Garage clickRight", "Garage clickRight"));
	}

	[Fact]
	public void missionRunsTheClockAndTheParkingBar()
	{
		start();
		string screen = run("Garage clickNext");
		Assert.Contains("Heart3", screen);
		Assert.Contains("Time: 1:00", screen);
		Assert.Contains("Level1", screen);
		Assert.Contains("Map", screen);
		Assert.DoesNotContain("Tutorial", screen);
		// Level1's thresholds are 30, 45 and 60 s: after 30.5 s the clock shows 0:29 and the third
		// star is gone, and after 15 s more the second is gone too.
		screen = run("Hud startGame", "wait 30.5");
		Assert.Contains("Time: 0:29", screen);
		Assert.Contains("Star2", screen);
		Assert.DoesNotContain("Star3", screen);
		Assert.DoesNotContain("Star2", run("wait 15"));
		screen = run("drive 0 10");
		// At z 10 the bar reads half, against the spot's z of 20; the countdown stays hidden until
		// the car reaches the spot.
		Assert.Contains("ParkingBar: 0.50", screen);
		Assert.DoesNotContain("CountDown", screen);
		screen = run("drive 0 20", "wait 1");
		Assert.Contains("CountDown: Wait for 2 seconds", screen);
		Assert.Contains("Time: 0:14", screen);
		// Parking held for 3.1 s in all finishes the mission.
		Assert.Contains("Mission 1", run("wait 2.1"));
	}

	[Fact]
	public void firstWebMissionPausesUnderTheTutorial()
	{
		start(true);
		// The first web mission holds the clock at 1:00 while the tutorial shows; endTutorial lets
		// it run, so 2 s later it reads 0:58.
		Assert.Contains("Tutorial", run("Garage clickNext", "Hud startGame", "wait 5"));
		Assert.Contains("Time: 1:00", scene.print());
		string screen = run("Hud endTutorial", "wait 2");
		Assert.DoesNotContain("Tutorial", screen);
		Assert.Contains("Time: 0:58", screen);
	}

	[Fact]
	public void crashesAndTimeOverLoseTheMission()
	{
		start();
		// Repeated crashes bring up the continue prompt. Paying 1 without diamonds opens the
		// store, and abandoning shows the crash title with Level1's 0:30 target.
		run("Garage clickNext", "Hud startGame", "crash", "crash");
		Assert.Contains("HitContinue", run("crash", "crash"));
		Assert.Contains("Store", run("Hud clickContinueFor1"));
		string screen = run("Hud clickAbandonLevel");
		Assert.Contains("Title: You crashed!", screen);
		Assert.Contains("Target: Target Time 0:30", screen);

		// Running past the 60 s limit instead ends in "Time over!".
		run("Hud restartClick", "Hud startGame", "wait 60.1");
		Assert.Contains("Title: Time over!", run("Hud clickAbandonLevel"));
	}

	[Fact]
	public void continueRulesTakeTimeOffAndCapTheStars()
	{
		start();
		// After 13.5 s and three crashes, a free continue logs a video ad, refills the hearts and
		// shows the clock at 0:56, yet the third star stays lost.
		run("Garage clickNext", "Hud startGame", "wait 13.5", "crash", "crash", "crash");
		string screen = run("Hud clickContinueForFree");
		Assert.Contains("Video ad", log.ToString());
		Assert.Contains("Time: 0:56", screen);
		Assert.Contains("Heart3", screen);
		Assert.Contains("Star2", screen);
		Assert.DoesNotContain("Star3", screen);

		run("wait 3", "crash", "crash", "crash");
		// A paid continue spends the one diamond and resets the clock to 1:00; a free continue
		// after time over also starts again at 1:00.
		data.persistentObject.diamonds = 1;
		Assert.Contains("Time: 1:00", run("Hud clickContinueFor1"));
		Assert.Equal(0, data.persistentObject.diamonds);

		run("wait 60.1");
		Assert.Contains("HitContinue", scene.print());
		Assert.Contains("Time: 1:00", run("Hud clickContinueForFree"));
	}

	[Fact]
	public void winningRecordsTheStarsAndHidesContinueOnTheLastMission()
	{
		start();
		// The mission time reads 0:40, between the 30 and 45 s thresholds, so two stars are shown
		// and stored in levelStars[0].
		string screen = run("Garage clickNext", "Hud startGame", "wait 40.5", "drive 0 20", "wait 3.1");
		Assert.Contains("Mission: Mission 1", screen);
		Assert.Contains("Target: Target Time 0:30", screen);
		Assert.Contains("MissionTime: Mission Time 0:40", screen);
		Assert.Contains("Star2", screen);
		Assert.DoesNotContain("Star3", screen);
		Assert.Contains("Continue", screen);
		Assert.Equal(2, data.persistentObject.levelStars[0]);

		// Level index 1 is the last of the two levels, so its complete panel offers no Continue.
		data.currentLevel = 1;
		screen = run("Hud restartClick", "Hud startGame", "drive 10 25", "wait 3.1");
		Assert.Contains("Mission: Mission 2", screen);
		Assert.DoesNotContain("Continue", screen);
	}

	[Fact]
	public void afterAMissionEachWayOnShowsAnAd()
	{
		start();
		run("Garage clickNext");
		Assert.Contains("HudPanel", run("Hud restartClick"));
		// Restart, continue from a win, menu and level select each log an interstitial; continuing
		// from a win also moves currentLevel to 1. Since the log spans both builds, three
		// "Interstitial ad 0" lines are expected.
		Assert.Contains("Interstitial ad 1", log.ToString());
		Assert.Contains("Garage", run("Hud clickContinueFromWin"));
		Assert.Equal(1, data.currentLevel);
		Assert.Contains("Titlescreen", run("Garage clickNext", "Hud menuClick"));
		start();
		Assert.Contains("LevelSelect", run("Garage clickNext", "Hud levelClick"));
		Assert.Equal(3, log.ToString().Split("Interstitial ad 0").Length - 1);
	}

	[Fact]
	public void webLinksOpenThroughThePage()
	{
		start(true);
		// The word after the method ends the link's content tag. With no cobrand set, the tag
		// reads simple and the cobrand link opens an empty address; setting a cobrand changes
		// both.
		run("Web moreGamesClick menu", "Web cobrandClick");
		Assert.Contains("window.open('http://games.example.com/more?utm_campaign=ParkingMissions&utm_source=' + window.location.hostname.replace('www','') + '&utm_medium=game_referral&utm_content=simple|menu')", log.ToString());
		Assert.Contains("window.open('')", log.ToString());
		CustomUnitySingletonPersistent<WebManager>.Instance.cobrand = WebManager.Cobrands.y8;
		run("Web moreGamesClick menu", "Web cobrandClick");
		Assert.Contains("utm_content=cobrand|menu')", log.ToString());
		Assert.Contains("window.open('http://www.y8.com/')", log.ToString());
	}

	[Fact]
	public void preloaderLoadsTheGameScene()
	{
		start(true);
		// Ending the preloader animation loads the web game scene by name.
		run("Preloader endAnimation");
		Assert.Equal("WebGameSceneSimple", Application.loadedLevelName);
	}

	[Fact]
	public void framesAnimationSteps()
	{
		start();
		// After sorting, the frames run in name order; the assertions track which frame shows
		// after each wait when playing forward, backward and after stop.
		Assert.Contains("Animation: frame2", run("Animation SortTextures", "Animation play true", "wait 1"));
		Assert.Contains("Animation: frame1", run("wait 2"));
		Assert.Contains("Animation: frame3", run("Animation play false", "wait 1"));
		Assert.Contains("Animation: frame1", run("wait 2"));
		Assert.Contains("Animation: frame1", run("Animation stop", "wait 1"));
	}

	[Fact]
	public void framesAnimationWithoutLoopStopsAtEitherEndOnce()
	{
		start();
		int ended = 0;
		scene.animation.loop = false;
		// This test doesn't sort, so the last entry is frame3 and the first is frame2. With loop
		// off, play stops at the end it runs toward and calls the callback once, not again on
		// later frames.
		scene.animation.play(true, () => ended++);
		Assert.Contains("Animation: frame3", run("wait 2"));
		Assert.Equal(0, ended);
		Assert.Contains("Animation: frame3", run("wait 3"));
		Assert.Equal(1, ended);

		scene.animation.play(false, () => ended++);
		Assert.Contains("Animation: frame2", run("wait 2"));
		Assert.Equal(1, ended);
		Assert.Contains("Animation: frame2", run("wait 2"));
		Assert.Equal(2, ended);
	}

	[Fact]
	public void idNetSignsInAndRemembersTheSession()
	{
		start();
		run("IdNet LogIn");
		// Login reads its answer from IDNET_LOGIN. Without it the attempts are cancelled; with it
		// the user logs in, and a rebuild then logs in automatically from the remembered session.
		Environment.SetEnvironmentVariable("IDNET_LOGIN", "ann ann@example.com");
		run("IdNet LogIn", "IdNet LogIn");
		Environment.SetEnvironmentVariable("IDNET_LOGIN", null);
		start();
		Assert.Equal("User cancelled AutoLogin.\nUser decided not to login.\nUser logged in: ann\nAuto login success. Nickname: ann Email: ann@example.com\n", log.ToString());
	}

	[Fact]
	public void idNetWithoutAnAppIdFails()
	{
		// With an empty app id, both the automatic and the manual login report that IdNet has no
		// app id.
		start(false, "");
		run("IdNet LogIn");
		Assert.Equal("Error: Auto login failed.\nException: Idnet is not initialized with an app id.\nError: Login / Register failed.\nException: Idnet is not initialized with an app id.\n", log.ToString());
	}
}
