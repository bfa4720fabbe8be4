// The engine's part: builds the one scene in code, as the editor would, and runs the commands a player types.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds the garage, HUD and preloader animation that build creates, so callers can reach them; run
/// then drives the scene by typed commands and print reads it back as text.
/// </summary>
public class Scene
{
	public Garage garage;
	public GameHud hud;
	public FramesAnimation animation;

	/// <summary>
	/// Starts from an empty object registry and wires each manager, screen and label where the
	/// other components expect to find them. It returns with the garage screen showing, and web
	/// decides GameManager's game type.
	/// </summary>
	public static Scene build(bool web, string appId)
	{
		// print walks GameObject.all, so without clearing it the roots of an earlier build would
		// be listed again after a rebuild.
		GameObject.all.Clear();
		Scene scene = new Scene();

		GameObject managers = new GameObject("Managers");
		managers.AddComponent<DataManager>();
		managers.AddComponent<GameManager>().gameType = web ? GameManager.GameType.Web : GameManager.GameType.Mobile;
		managers.AddComponent<TransitionManager>();
		managers.AddComponent<GlobalAdManager>();
		managers.AddComponent<AnalyticsManager>();

		WebManager webManager = new GameObject("Web").AddComponent<WebManager>();
		webManager.moreGamesUrl = "http://games.example.com/more";
		webManager.gameName = "ParkingMissions";

		GameObject idNet = new GameObject("IdNet");
		// Adding the component while the object is inactive holds back its Awake until
		// SetActive(true), so IdNetManager starts with AppId already set.
		idNet.SetActive(false);
		idNet.AddComponent<IdNetManager>().AppId = appId;
		idNet.SetActive(true);

		// The world of the Game screen: one map and two levels, each with its car, start and spot.
		GameObject world = new GameObject("World");
		LevelContainer container = world.AddComponent<LevelContainer>();
		GameObject map = add("Map", world);
		container.maps = new[] { map };
		// Each times array holds three thresholds in seconds. The tests show Level1's clock
		// starting at its last entry (1:00) and its target shown as the first (0:30). The Vector3
		// is the spot the car must be driven to.
		container.levels = new[] { level("Level1", world, map, new float[] { 30, 45, 60 }, new Vector3(0, 0, 20)), level("Level2", world, map, new float[] { 40, 60, 90 }, new Vector3(10, 0, 25)) };
		// Hidden until a mission starts; the HUD gets it as gameContainer below.
		world.SetActive(false);

		GameObject ui = new GameObject("UI");
		UserInterface userInterface = ui.AddComponent<UserInterface>();
		GameObject titlescreen = add("Titlescreen", ui, false);

		GameObject garageScreen = add("Garage", ui, false);
		Garage garage = scene.garage = garageScreen.AddComponent<Garage>();
		garage.menuPanel = add("Menu", garageScreen, false);
		garage.leftButton = add("Left", garage.menuPanel);
		garage.rightButton = add("Right", garage.menuPanel);
		garage.buyButton = add("Buy", garage.menuPanel);
		garage.buyLabel = garage.buyButton.AddComponent<UILabel>();
		garage.playButton = add("Play", garage.menuPanel);
		// The showroom is a root with no children, so print's root loop skips it and reports its
		// paint texture on a line of its own instead.
		garage.garageObject = new GameObject("Showroom");
		garage.garageObject.SetActive(false);
		garage.material = new Material { name = "CarPaint" };
		// The names car1 to car14 have no leading zeros, so sorting them by name gives car1,
		// car10, car11 and so on, which a test checks after SortTextures.
		garage.textures = new Texture[14];
		for (int i = 0; i < 14; i++)
		{
			garage.textures[i] = new Texture { name = "car" + (i + 1) };
		}

		GameObject game = add("Hud", ui, false);
		GameHud hud = scene.hud = game.AddComponent<GameHud>();
		hud.gameContainer = world;
		hud.hudPanel = add("HudPanel", game);
		hud.timeLabel = add("Time", hud.hudPanel).AddComponent<UILabel>();
		hud.starsObjects = new[] { add("Star1", hud.hudPanel), add("Star2", hud.hudPanel), add("Star3", hud.hudPanel) };
		hud.heartObjects = new[] { add("Heart1", hud.hudPanel), add("Heart2", hud.hudPanel), add("Heart3", hud.hudPanel) };
		GameObject bar = add("ParkingBar", hud.hudPanel);
		hud.parkingBar = bar.AddComponent<ParkingBar>();
		// The slider sits on the bar object itself, so print shows its value on the ParkingBar
		// line, as in "ParkingBar: 0.50".
		hud.parkingBar.progressBar = bar.AddComponent<UISlider>();
		hud.parkingBar.countDownObject = add("CountDown", bar);
		hud.parkingBar.timerLabel = hud.parkingBar.countDownObject.AddComponent<UILabel>();
		hud.tutorialPanel = add("Tutorial", game);
		hud.hitContinuePanel = add("HitContinue", game);

		hud.failPanel = add("Fail", game, false);
		FailPanel fail = hud.failPanel.AddComponent<FailPanel>();
		fail.titleLabel = add("Title", hud.failPanel).AddComponent<UILabel>();
		fail.timeTargetLabel = add("Target", hud.failPanel).AddComponent<UILabel>();

		hud.completePanel = add("Complete", game, false);
		CompletePanel complete = hud.completePanel.AddComponent<CompletePanel>();
		complete.levelLabel = add("Mission", hud.completePanel).AddComponent<UILabel>();
		complete.timeTargetLabel = add("Target", hud.completePanel).AddComponent<UILabel>();
		complete.timeMissionLabel = add("MissionTime", hud.completePanel).AddComponent<UILabel>();
		complete.tweenStars = new[] { add("Star1", hud.completePanel), add("Star2", hud.completePanel), add("Star3", hud.completePanel) };
		complete.continueButton = add("Continue", hud.completePanel);

		hud.levelSelect = add("LevelSelect", titlescreen, false);
		// The store panel stays outside this list and is set apart as a panel.
		userInterface.screens = new[] { titlescreen, garageScreen, game };
		userInterface.storePanel = add("Store", ui, false);

		// The web preloader, with its loading animation: frames out of name order until sorted.
		GameObject preloader = new GameObject("Preloader");
		preloader.AddComponent<WebPreloader>().thumbsObject = add("Thumbs", preloader);
		GameObject frames = add("Animation", preloader);
		scene.animation = frames.AddComponent<FramesAnimation>();
		scene.animation.textures = new[] { new Texture { name = "frame2" }, new Texture { name = "frame1" }, new Texture { name = "frame3" } };
		// The shown texture starts as the first entry, frame2, before any sort.
		frames.AddComponent<UITexture>().mainTexture = scene.animation.textures[0];

		// Every build leaves the garage as the first screen shown.
		userInterface.changeScreen(ScreenName.Garage);
		return scene;
	}

	/// <summary>
	/// Parents the new object before setting its active flag; an inactive object hides itself and
	/// its whole subtree from print, even under an active parent.
	/// </summary>
	static GameObject add(string name, GameObject parent, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent.transform;
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// Each level object starts inactive and owns its car, start point and parking spot; only the
	/// spot is moved, and the start keeps the position it was created with.
	/// </summary>
	static LevelClass level(string name, GameObject world, GameObject map, float[] times, Vector3 spot)
	{
		GameObject o = add(name, world, false);
		LevelClass level = o.AddComponent<LevelClass>();
		level.timeLevel = times;
		level.mapObject = map;
		level.car = add("Car", o).AddComponent<PlayerCar>();
		level.startPoint = add("Start", o).transform;
		level.parkingSpot = add("Spot", o).transform;
		level.parkingSpot.position = spot;
		return level;
	}

	/// <summary>
	/// The invariant culture makes "30.5" parse with a dot on any machine; text that is not a
	/// number throws FormatException.
	/// </summary>
	static float number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Runs one typed command: OBJECT METHOD [ARG], wait SECONDS, drive X Z or crash.
	/// </summary>
	public void run(string line)
	{
		// RemoveEmptyEntries lets repeated spaces pass; an empty or blank line yields no words and
		// reaches only the closing zero-time frame.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The lookup runs for every line, keywords included, but only the last branch uses it.
		GameObject target = words.Length > 0 ? GameObject.Find(words[0]) : null;
		if (words.Length == 0)
		{
		}
		else if (words[0] == "wait")
		{
			// Time advances in 0.1-second frames: "wait 30.5" runs 305 frames and "wait 2.1" runs
			// 21. Math.Round rounds halves to even, so "wait 0.25" runs 2. A missing number throws
			// IndexOutOfRangeException.
			for (int i = (int)Math.Round(number(words[1]) * 10); i > 0; i--)
			{
				Time.RunFrame(0.1f);
			}
		}
		else if (words[0] == "drive")
		{
			// Moves the car straight to (X, 0, Z) with no time passing; hud.playerCar must already
			// be set by a started mission.
			hud.playerCar.transform.position = new Vector3(number(words[1]), 0, number(words[2]));
		}
		else if (words[0] == "crash")
		{
			// A crash is delivered as an OnCollisionEnter message carrying an empty Collision.
			hud.playerCar.gameObject.SendMessage("OnCollisionEnter", new Collision());
		}
		else if (target == null || words.Length < 2)
		{
			Console.WriteLine("No active object " + words[0] + ", or no method given.");
		}
		else
		{
			// The optional third word is passed as a string, so "Animation play true" hands the
			// method the text "true" and "Web moreGamesClick menu" the text "menu".
			target.SendMessage(words[1], words.Length > 2 ? words[2] : null);
		}
		// The engine draws the screen after each command, in a frame in which no time passes.
		Time.RunFrame(0f);
	}

	/// <summary>
	/// The screen: the active objects under each active root that holds any, with what they show.
	/// </summary>
	public string print()
	{
		// Only active roots with children are printed, in registry order, each as an indented
		// tree.
		StringBuilder text = new StringBuilder();
		foreach (GameObject o in GameObject.all)
		{
			if (o.transform.parent == null && o.activeSelf && o.transform.childCount > 0)
			{
				print(o.transform, "", text);
			}
		}
		if (garage.garageObject.activeSelf)
		{
			// The first texture of the paint material names the car shown; it is read only while
			// the showroom is active.
			text.AppendLine("Showroom: " + garage.material.GetTexture(0).name);
		}
		return text.ToString();
	}

	void print(Transform t, string indent, StringBuilder text)
	{
		UILabel label = t.GetComponent<UILabel>();
		UITexture texture = t.GetComponent<UITexture>();
		UISlider slider = t.GetComponent<UISlider>();
		// One line per object: a label's text wins over a texture's name, which wins over a
		// slider's value at two decimals, and an object with none of these shows its name alone.
		text.AppendLine(indent + t.gameObject.name + (label != null ? ": " + label.text : texture != null ? ": " + texture.mainTexture.name : slider != null ? ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) : ""));
		// Children are indented two more spaces; an inactive child is skipped together with
		// everything below it.
		for (int i = 0; i < t.childCount; i++)
		{
			if (t.GetChild(i).gameObject.activeSelf)
			{
				print(t.GetChild(i), indent + "  ", text);
			}
		}
	}
}
