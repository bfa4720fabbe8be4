/*
 * Runs one parking level as a singleton. On enable it resets the HUD, health and timer and
 * activates the level's map. Each frame it drives the state machine, counts time only in Game
 * state while the car is not parking, and passes the update on to the level. Crashes and time-outs
 * stop the run on the hit-continue panel, where the player can abandon, spend a diamond or watch a
 * video to resume. Winning saves the stars and opens the complete panel. The other panels read
 * failReasonIndex, finalStars, levelTime and currentLevel from here.
 */
using UnityEngine;

public class GameHud : CustomUnitySingleton<GameHud>
{
	/// <summary>
	/// Seconds taken off the elapsed time when the player continues after a crash.
	/// </summary>
	private const int BONUS_TIME = 10;	

	public GameObject hudPanel;
	public GameObject gameContainer;
	public GameObject tutorialPanel;
	public GameObject hitContinuePanel;
	public GameObject failPanel;
	public GameObject completePanel;
	public ParkingBar parkingBar;
	public GameObject[] starsObjects;
	public GameObject[] heartObjects;
	public UILabel timeLabel;
	public GameObject levelSelect;

	/// <summary>
	/// 0 when health runs out and 1 when time runs out; FailPanel picks its title with it, and
	/// continueLevelFromFail resets the clock only for 1.
	/// </summary>
	internal int failReasonIndex;
	internal LevelClass currentLevel;
	internal PlayerCar playerCar;
	internal float levelTime;
	internal ParkingState currentState;
	internal int health;

	/// <summary>
	/// Set by a continue, which limits finalStars to at most 2 for the rest of the run.
	/// </summary>
	private bool hasGameContinued;

	/// <summary>
	/// Init holds until startGame. Update moves between Game and Pause from hudPanel's visibility.
	/// End stops the timer and the level updates.
	/// </summary>
	public enum ParkingState
	{
		Pause = 0,
		Init = 1,
		Game = 2,
		End = 3
	}

	void OnEnable()
	{
		// Hides every child first so only the panels chosen below are shown.
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}

		parkingBar.gameObject.SetActive(false);
		CustomUnitySingleton<UserInterface>.Instance.setPanelEnabled();
		CustomUnitySingleton<UserInterface>.Instance.setBasePanel(hudPanel);
		gameContainer.SetActive(true);

		hasGameContinued = false;
		health = CustomUnitySingletonPersistent<DataManager>.Instance.maxHealth;
        
        levelTime = 0;
        currentState = ParkingState.Init;
		currentLevel = CustomUnitySingleton<LevelContainer>.Instance.currentLevel;
		CustomUnitySingleton<LevelContainer>.Instance.setActiveMap (currentLevel.mapObject);
		CustomUnitySingleton<LevelContainer>.Instance.setActiveLevel(CustomUnitySingletonPersistent<DataManager>.Instance.currentLevelNormal);
		
		currentLevel.initialize();
		
        foreach (GameObject o in starsObjects)
        {
            o.SetActive(false);
        }
		foreach(GameObject o in heartObjects) {
			o.playTween(false);
		}

		// The web build opens the tutorial on the first level; endTutorial returns to the HUD.
		if (CustomUnitySingletonPersistent<GameManager>.Instance.gameType == GameManager.GameType.Web && 
			CustomUnitySingletonPersistent<DataManager>.Instance.currentLevel == 0)
		{
			CustomUnitySingleton<UserInterface>.Instance.goToPanel(tutorialPanel);
		}
	}

	void OnDisable()
	{
		if (gameContainer != null)
		{
            gameContainer.SetActive(false);
        }

		StopAllCoroutines();		
	}

	public void endTutorial()
	{
		CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(hudPanel, null);
	}

	public void startGame()
	{
		currentState = ParkingState.Game;
	}

	void Update()
    {
        // timeLevel[2] is the time limit and the label counts down from it, e.g. a limit of 90
        // with 30 elapsed gives 60 to FormatSeconds.
        timeLabel.text = UtilParking.FormatSeconds(currentLevel.timeLevel[2] - levelTime);

		for (int i = 0; i < starsObjects.Length; i++)
		{
			starsObjects[i].setVisibleTween(i < finalStars);
		}

        // Any panel opened over the HUD pauses the run and closing it resumes; these checks leave
        // Init and End alone.
        if (currentState == ParkingState.Game && !CustomUnitySingleton<UserInterface>.Instance.isPanelActive(hudPanel))
        {
            currentState = ParkingState.Pause;
        }

        if (currentState == ParkingState.Pause && CustomUnitySingleton<UserInterface>.Instance.isPanelActive(hudPanel))
        {
            currentState = ParkingState.Game;
        }

        // The clock stops while the level reports isParking, so waiting in a spot costs no time.
        if (currentState == ParkingState.Game && !currentLevel.isParking)
        {
            levelTime += Time.deltaTime;

            if (levelTime >= currentLevel.timeLevel[2])
            {
				// Reason 1 is time over; setContinueFailPanel switches to End, so this fires only
				// once.
				setContinueFailPanel(1);
            }
        }

        if (currentState == ParkingState.Game)
        {
            currentLevel.mUpdate();
        }
	}

	public void closeToPark(float value, bool isParking, float winTime)
	{
		// The bar shows once value drops under 0.9 and fills as value falls, e.g. 0.3 gives 0.7.
		parkingBar.gameObject.setVisibleTween(value < 0.9f);

		parkingBar.progressBar.value = 1f - value;
		
		parkingBar.countDownObject.setVisibleTween(isParking);
		parkingBar.timerLabel.text = "Wait for " + Mathf.RoundToInt(winTime) + " seconds";
	}

	public int finalStars
	{
		// Three stars need a time under timeLevel[0] and no continue, a time under timeLevel[1]
		// gives two, and anything else gives one. With limits of 30 and 60, a time of 45 earns two
		// stars, and so does a time of 20 after a continue.
		get { return levelTime < currentLevel.timeLevel[0] && !hasGameContinued ? 3 : levelTime < currentLevel.timeLevel[1] ? 2 : 1; }
	}

	public void setContinueFailPanel(int reason)
	{
		failReasonIndex = reason;
		// End keeps Update from switching to Pause or Game while the HUD is hidden behind the
		// continue panel.
		currentState = ParkingState.End;
		CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(hitContinuePanel, null);
	}

	public void clickAbandonLevel()
	{
		currentState = ParkingState.End;
		CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("Abandon", "HitContinueForFree", "HitContinueForFree");
		CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, () => failPanel.playTween(true, a => {}));
	}

	public void clickContinueFor1()
	{
		CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("HitContinueForDiamond", "HitContinueForDiamond", "HitContinueForDiamond");

		// A diamond is spent only if one is available.
		if (CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.diamonds > 0)
		{
			CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.diamonds --;
			CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("ContinueForDiamond", "ContinueForDiamond", "ContinueForDiamond");
			continueLevelFromFail();
		}
		else 
		{
			// With no diamonds the store opens and the run stays in End.
			CustomUnitySingleton<UserInterface>.Instance.goToPanel(CustomUnitySingleton<UserInterface>.Instance.storePanel);
		}
	}

	public void clickContinueForFree()
	{
		CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("HitContinueForFree", "HitContinueForFree", "HitContinueForFree");
		// The run resumes only inside the ad callback.
		CustomUnitySingletonPersistent<GlobalAdManager>.Instance.showVideoAds(() => 
		{
			CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("ContinueForFree", "ContinueForFree", "ContinueForFree");
			continueLevelFromFail();
		});
	}

	public void continueLevelFromFail()
	{
		// After a time-out the clock starts again from zero; after a crash it goes back BONUS_TIME
		// seconds, e.g. 25 becomes 15 and 6 becomes 0.
		if (failReasonIndex == 1)
		{
			levelTime = 0;
		}
		else
		{
			levelTime = levelTime >= BONUS_TIME ? levelTime - BONUS_TIME : 0;
		}

		health = CustomUnitySingletonPersistent<DataManager>.Instance.maxHealth;
		foreach(GameObject o in heartObjects) {
			o.playTween(false);
		}
		// From now on the run can earn at most two stars.
		hasGameContinued = true;
		currentState = ParkingState.Game;
		CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(hudPanel, null);
	}

	public void winGame()
	{
        currentState = ParkingState.End;
		// Stars are saved from levelTime, which stays fixed once the state is End.
		CustomUnitySingletonPersistent<DataManager>.Instance.levelComplete(finalStars);
		CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, () => completePanel.playTween(true, a => {}));
    }
	
	public void restartClick()
	{
		// Each navigation method gives changeScreen an interstitial ad call as its callback.
		CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Game, null, () => CustomUnitySingletonPersistent<GlobalAdManager>.Instance.showInterstitialAds(1));
	}

	public void clickContinueFromWin()
	{
		// Moves DataManager on to the next level, then returns to the garage.
		CustomUnitySingletonPersistent<DataManager>.Instance.setNextLevel();
		CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Garage, null, () => CustomUnitySingletonPersistent<GlobalAdManager>.Instance.showInterstitialAds(0));
	}
	
	public void levelClick()
	{
		CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Titlescreen, levelSelect, () => CustomUnitySingletonPersistent<GlobalAdManager>.Instance.showInterstitialAds(0));
	}
	
	public void menuClick()
	{
		CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Titlescreen, null, () => CustomUnitySingletonPersistent<GlobalAdManager>.Instance.showInterstitialAds(0));
	}

	public void hitCheckPoint()
	{
		
	}

	public void hitParkSpot()
	{
		
	}

	public void onPlayerCollision()
	{
		// Hits at zero health are ignored, so the fail panel opens only once.
		if (health > 0)
		{
			health --;

			// health is decremented first so it points at the heart to remove, e.g. with 3 hearts
			// the first hit hides heartObjects[2].
			heartObjects[health].playTween(true, o => o.SetActive(false));

			if (health == 0)
			{
				setContinueFailPanel(0);
			}
		}
	}
}
