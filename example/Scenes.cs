// The MainMenu and WorldMap scenes as Unity would load them: the objects the scripts find, wired as the game wires them; art is blank.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Program hands Load to Engine.SceneLoader, so the engine calls it for the first scene and for
/// every Application.LoadLevel. Each Build method creates the objects with Make, Label and Press
/// and then fills the public fields of the scripts the way the editor would. The object names
/// matter because Program's commands find their targets by name, so a policy button is reached as
/// "Option5" and a country by its name in the balancing file.
/// </summary>
public static class Scenes {

	// Each country's place on the map, longitude and latitude, and its rough size in map pixels.
	static readonly Dictionary<string, float[]> geography = new Dictionary<string, float[]> {
		{"Germany", new float[] {10, 51, 72, 64}}, {"USA", new float[] {-98, 39, 464, 200}},
		{"France", new float[] {2, 47, 80, 72}}, {"United Kingdom", new float[] {-2, 54, 64, 80}},
		{"Poland", new float[] {19, 52, 80, 48}}, {"Ukraine", new float[] {31, 49, 144, 64}},
		{"Russia", new float[] {45, 57, 1200, 320}}, {"China", new float[] {104, 35, 480, 280}},
		{"North Korea", new float[] {127, 40, 32, 40}}, {"South Korea", new float[] {128, 36, 24, 32}},
		{"Japan", new float[] {138, 36, 80, 120}}, {"India", new float[] {79, 22, 240, 240}},
		{"Pakistan", new float[] {70, 30, 120, 120}}, {"Iran", new float[] {53, 32, 160, 120}},
		{"Iraq", new float[] {44, 33, 80, 80}}, {"Israel", new float[] {35, 31, 16, 32}},
		{"Egypt", new float[] {30, 27, 96, 80}}, {"Saudi Arabia", new float[] {45, 24, 160, 144}},
		{"Brazil", new float[] {-52, -10, 320, 320}}, {"Mexico", new float[] {-102, 23, 240, 144}},
		{"Canada", new float[] {-100, 58, 640, 240}}, {"Nigeria", new float[] {8, 9, 96, 80}},
		{"South Africa", new float[] {25, -29, 120, 96}}, {"Australia", new float[] {134, -25, 320, 240}},
	};

	/// <summary>
	/// There are 26 names and 26 costs, matched by index. Index i becomes button "Option" + i,
	/// PoliticParameters.id i and costs[i], so both arrays must keep the same order and length. The
	/// last two entries cost 0.
	/// </summary>
	static readonly string[] policies = {
		"Birth reward", "Armed forces", "Infrastructure", "Propaganda", "Police", "Nuclear strike", "Declare war",
		"Diplomacy", "Fight terrorism", "Peace festival", "Soccer cup", "Military maneuver", "Blame for WMD",
		"Planetary laser", "Welfare", "Neutrality", "Infect", "Zombie squads", "Zombie bomber", "Spread disease",
		"H2O bomb", "Guerrilla", "Deterrence", "Open borders", "Change country", "Test influence"
	};
	static readonly int[] costs = {
		100, 150, 100, 150, 100, 400, 100, 100, 50, 100, 150, 100, 150, 500, 100, 200, 50, 100, 150, 100, 300, 100, 150, 100, 0, 0
	};

	/// <summary>
	/// Only the exact name "WorldMap" builds the map. Any other name, including "MainMenu" or an
	/// unknown one, builds the main menu.
	/// </summary>
	public static void Load(string name) {
		if (name == "WorldMap") {
			BuildWorldMap();
		} else {
			BuildMainMenu();
		}
	}

	/// <summary>
	/// SetParent is called with false, so the child keeps its own local position instead of a world
	/// one. The active flag is set after parenting, which means an object made with active false
	/// stays hidden until a script turns it on.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The text goes on a new child object named by the caller. The Text component is returned, not
	/// the object, so callers that need the object use .gameObject.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "", bool active = true) {
		Text t = Make(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// The Button sits on the object itself, and any label goes on a child named "Label". A null
	/// label gives no child at all, while an empty string still creates one with empty text.
	/// </summary>
	static Button Press(string name, GameObject parent, string label = null, bool active = true) {
		GameObject go = Make(name, parent, active);
		if (label != null) Label("Label", go, label);
		return go.AddComponent<Button>();
	}

	/// <summary>
	/// MakeAsset takes the object out of the scene, so only copies made by Instantiate take part in
	/// frames. Each copy removes itself after the delay given here through KillMe.
	/// </summary>
	static GameObject Prefab(string name, float delay) {
		GameObject go = Engine.MakeAsset(Make(name));
		go.AddComponent<KillMe>().delay = delay;
		return go;
	}

	/// <summary>
	/// The balancing table is an embedded resource named "balancing.csv" in the assembly that holds
	/// Country. Each call reads it again and returns a new TextAsset.
	/// </summary>
	public static TextAsset Balancing() {
		using (Stream s = typeof(Country).Assembly.GetManifestResourceStream("balancing.csv")) {
			return new TextAsset(new StreamReader(s).ReadToEnd());
		}
	}

	/// <summary>
	/// The Countries object carries CheckWars, which collects the references to nearly every panel
	/// built below. Most panels start inactive and are shown by the scripts when needed.
	/// </summary>
	static void BuildWorldMap() {
		GameObject cameraObj = Make("Main Camera");
		Camera camera = cameraObj.AddComponent<Camera>();
		camera.orthographic = true;
		// In an orthographic camera this is half the visible height. Country positions are degrees
		// times two, so latitudes from -90 to 90 fill y from -180 to 180, which fits inside the
		// 300 on either side of a centred camera.
		camera.orthographicSize = 300;
		cameraObj.AddComponent<ZoomMap>();
		cameraObj.AddComponent<PinchToZoom>().camera = camera;
		Make("Canvas3D");
		// 0.1 seconds equals five engine frames of 0.02 seconds each.
		Make("GameSpeed").AddComponent<WaitConfig>().waitTime = 0.1f;

		GameObject countries = Make("Countries");
		CheckWars world = countries.AddComponent<CheckWars>();
		world.worldObject = countries;

		// Figures is the first child of InfoPanel, and WarStatus sits nested inside it. Both start
		// hidden.
		GameObject info = Make("InfoPanel", null, false);
		Label("Figures", info);
		world.warStatus = Make("WarStatus", info, false);
		Label("WarsHeading", world.warStatus, "Wars started:");
		Label("Wars", world.warStatus);
		Label("AttackersHeading", world.warStatus, "Attacked by:");
		Label("Attackers", world.warStatus);
		Label("SupportersHeading", world.warStatus, "Supported by:");
		Label("Supporters", world.warStatus);
		world.difficultyPanel = Make("DifficultyPanel", info);
		Label("DifficultyText", world.difficultyPanel);
		Label("InfluenceText", world.difficultyPanel);
		world.selectButton = Press("Select Country", info).gameObject;
		world.cancelButton = Press("Cancel", info).gameObject;
		// Cancel closes the whole InfoPanel through CloseSelf.
		world.cancelButton.AddComponent<CloseSelf>().whatToClose = info;
		world.infPanel = info;
		world.selectTitle = Label("SelectTitle", null, "Select your country", false).gameObject;
		world.selectTargetTxt = Label("SelectTarget", null, "Select a target country", false).gameObject;

		TextAsset balancing = Balancing();
		string[,] grid = new CSVReader().SplitCsvGrid(balancing.text);
		for (int id = 0; id + 1 < grid.GetLength(1); id++) {
			string name = grid[0, id + 1];
			float[] geo = geography[name];
			GameObject c = Make(name, countries);
			// Longitude and latitude are doubled into map units, so Germany at (10, 51) stands at
			// (20, 102).
			c.transform.position = new Vector3(geo[0] * 2, geo[1] * 2, 0);
			((RectTransform)c.transform).sizeDelta = new Vector2(geo[2], geo[3]);
			// The country's click target is an unlabelled child Button. The Country script on the
			// parent receives Program's click after a frame of simulated mouse press.
			Press("Button", c);
			Country country = c.AddComponent<Country>();
			country.ID = id;
			country.infoDisplay = info;
			// Every country shares the one TextAsset loaded above.
			country.balancing = balancing;
		}

		GameObject intro = Make("Intro");
		intro.AddComponent<Text>();
		intro.AddComponent<ScenarioIntroText>();
		world.introPanel = intro;
		world.helpPanel = Make("Help", null, false);
		Label("HelpText", world.helpPanel, "Pick policies from the politics panel to lead your country to world peace.");
		world.helpPanel.AddComponent<CloseSelf>().whatToClose = world.helpPanel;

		GameObject hud = Make("HUD");
		world.year = Label("Year", hud);
		world.population = Label("Population", hud);
		world.countPop = Label("CountPop", hud);
		world.politicsDisplay = Label("Influence", hud);
		world.pprDisplay = Label("InfluenceRate", hud);
		// DontPan goes on the hidden bottom panel.
		world.bottomPanel = Make("BottomPanel", null, false);
		world.bottomPanel.AddComponent<DontPan>();

		GameObject politics = Make("Politics", null, false);
		GameObject tooltip = Make("Tooltip", null, false);
		Label("TooltipText", tooltip);
		world.politicsPanel = politics;
		world.politicOptions = new Button[26];
		world.costTexts = new Text[26];
		// The array is cloned so that cost changes made during a game never touch the static
		// costs. The next build of WorldMap therefore starts again from the base values.
		world.politicCosts = (int[])costs.Clone();
		// Each option gets its policy label, a separate "Cost" label filled later by the scripts,
		// and PoliticParameters for its tooltip. For i = 5 the description reads "Nuclear strike:
		// costs 400 influence."
		for (int i = 0; i < 26; i++) {
			world.politicOptions[i] = Press("Option" + i, politics, policies[i]);
			GameObject option = world.politicOptions[i].gameObject;
			world.costTexts[i] = Label("Cost", option);
			PoliticParameters parameters = option.AddComponent<PoliticParameters>();
			parameters.id = i;
			parameters.toolTipPanel = tooltip;
			parameters.description = policies[i] + ": costs " + costs[i] + " influence.";
			// Options 16 to 25 belong to scenarios. Their scenario ids are: 16 to 19 give 0, 20
			// gives 1, 21 and 22 give 2, 23 gives 3, and 24 and 25 give 4. As a trace, i = 22
			// fails "< 20" and "== 20", then passes "< 23", which gives 2.
			if (i >= 16) {
				ScenarioPolitics only = option.AddComponent<ScenarioPolitics>();
				only.scenId = i < 20 ? 0 : i == 20 ? 1 : i < 23 ? 2 : i == 23 ? 3 : 4;
				only.turnedOn = true;
			}
		}
		// This is option 16, "Infect", the first of the scenario options.
		world.zombiePolitic = world.politicOptions[16].gameObject;

		GameObject scroller = Make("ScrollerText");
		ScrollText news = scroller.AddComponent<ScrollText>();
		news.scrollText = Label("Ticker", scroller);
		news.speed = 4;
		// The slider runs from -2 to 0. Its listener ignores the new value and calls ChangeSpeed,
		// which reads the slider itself.
		news.speedSlide = Make("Speed", scroller).AddComponent<Slider>();
		news.speedSlide.minValue = -2;
		news.speedSlide.maxValue = 0;
		news.speedSlide.onValueChanged.AddListener(v => news.ChangeSpeed());
		world.scrollTextObj = scroller;
		world.newsLogPanel = Make("NewsLog", null, false);
		// The news log has ten fixed lines, News0 to News9.
		news.logTexts = new Text[10];
		for (int i = 0; i < 10; i++) news.logTexts[i] = Label("News" + i, world.newsLogPanel);

		GameObject relations = Make("Relations", null, false);
		world.relationsFor = Label("RelationsFor", relations);
		world.relationPanel = Make("RelationPanel", relations);
		world.relationPanel.AddComponent<AddCountryRelations>();
		world.panelFont = new Font();

		world.hintPanel = Make("Hints", null, false);
		world.hintText = Label("HintText", world.hintPanel);
		// All 13 hint buttons write into the one shared HintText label.
		for (int i = 0; i < 13; i++) {
			HintDisplay hint = Press("Hint" + i, world.hintPanel).gameObject.AddComponent<HintDisplay>();
			hint.hintID = i;
			hint.hintText = world.hintText;
		}

		world.peaceImg = Make("Peace", null, false);
		PeacePanel peace = world.peaceImg.AddComponent<PeacePanel>();
		peace.countryName = Label("PeaceCountry", world.peaceImg);
		peace.Level = Label("Level", world.peaceImg);
		peace.XPStatus = Make("XPStatus", world.peaceImg).AddComponent<Image>();
		// There are eight panels and seven displays. Result0 to Result3 each hold displays 2i and
		// 2i+1, and the "d < 7" check stops Result3 at Display6 alone. Panels 4 to 7 are the
		// Restart, Continue, Rate and Close buttons.
		peace.panels = new GameObject[8];
		peace.displays = new Text[7];
		for (int i = 0; i < 4; i++) {
			peace.panels[i] = Make("Result" + i, world.peaceImg, false);
			for (int d = 2 * i; d < 2 * i + 2 && d < 7; d++) peace.displays[d] = Label("Display" + d, peace.panels[i]);
		}
		peace.restartGame = Press("Restart", world.peaceImg, "Restart", false);
		peace.panels[4] = peace.restartGame.gameObject;
		peace.panels[5] = Press("Continue", world.peaceImg, "Continue", false).gameObject;
		peace.panels[6] = Press("Rate", world.peaceImg, "Rate", false).gameObject;
		peace.panels[7] = Press("Close", world.peaceImg, "Close", false).gameObject;
		peace.masterPoints = Label("PeaceMasterPoints", world.peaceImg, "Master points unlocked", false).gameObject;

		world.gameoverImg = Make("GameOver", null, false);
		Label("GameOverText", world.gameoverImg, "Your country was defeated.");
		world.rank = Label("Rank", world.gameoverImg);

		world.countryName = Make("CountryName", null, false);
		// The InputField shows its text through the child "Text" label. Program's "type" command
		// sets InputField.text on this object.
		InputField input = world.countryName.AddComponent<InputField>();
		Label("Placeholder", world.countryName, "Name your country");
		input.textComponent = Label("Text", world.countryName);

		world.planetTarget = Make("PlanetTarget", null, false);
		// The explosion copies vanish after 1 second, and the others after 2 seconds.
		world.explPrefab = Prefab("Explosion", 1f);
		world.nukePrefab = Prefab("Nuke", 2f);
		world.supplyPrefab = Prefab("Supply", 2f);
		world.planetPrefab = Prefab("PlanetExplosion", 2f);
		// The plate prefab has no KillMe, so its copies stay until a script destroys them.
		world.platePrefab = Engine.MakeAsset(Make("Plate"));
		world.platePrefab.AddComponent<Text>();
		world.flagSprite = new Sprite();

		// The map scene carries its own MainMenu, with only the exit question and loading text
		// filled in.
		GameObject exit = Make("Exit");
		MainMenu exitMenu = exit.AddComponent<MainMenu>();
		exitMenu.secQuestion = Label("ExitQuestion", exit, "Really leave this game?", false).gameObject;
		exitMenu.loading = Label("Loading", exit, "Loading...", false).gameObject;
	}

	/// <summary>
	/// Underworld and IAPEventHandler come first, ahead of MainMenu, in the order the engine visits
	/// scripts each frame.
	/// </summary>
	static void BuildMainMenu() {
		Make("Underworld").AddComponent<Underworld>();
		Make("IAP").AddComponent<IAPEventHandler>();

		GameObject menuObj = Make("MainMenu");
		MainMenu menu = menuObj.AddComponent<MainMenu>();
		menu.loading = Label("Loading", menuObj, "Loading...", false).gameObject;
		// ResumeGame and MainMenu share the same Loading object.
		menuObj.AddComponent<ResumeGame>().loading = menu.loading;
		menu.secQuestion = Label("SecQuestion", menuObj, "Really exit?", false).gameObject;
		menu.mainMenu = Make("Menu", menuObj);
		// The order of this array matters. Index 5 is Donate, which is used below, and
		// ScenarioWindow receives the whole array as menuBtns.
		GameObject[] buttons = {
			Press("NewGame", menu.mainMenu, "New Game").gameObject,
			Press("LodgeButton", menu.mainMenu, "Lodge").gameObject,
			Press("Scenarios", menu.mainMenu, "Scenarios").gameObject,
			Press("Facebook", menu.mainMenu, "Facebook").gameObject,
			Press("Exit", menu.mainMenu, "Exit").gameObject,
			Press("Donate", menu.mainMenu, "Donate").gameObject,
		};
		menu.donation = buttons[5];
		menu.gPlay = Press("GPlay", menuObj, "Google Play Games").gameObject;
		menu.download = Press("Download", menuObj, "Get it on Google Play", false).gameObject;
		menu.download.AddComponent<OpenPlayURL>();
		Press("FullScreen", menuObj, "Full screen").gameObject.AddComponent<FullScreen>();
		menu.world = Make("World", menuObj);
		menu.world.AddComponent<Animation>();

		GameObject lodge = Make("Lodge", menuObj, false);
		lodge.AddComponent<Image>();
		menu.lodge = Make("LodgeImg", lodge);
		menu.lodge.AddComponent<Image>();
		menu.lodge.AddComponent<SkillTree>();
		menu.levelTxt = Label("LevelText", lodge);
		// SendID passes ids 0 to 6. SkillTree.IncSkill lets id 6 rise only while its stored value
		// is below 1.
		for (int i = 0; i < 7; i++) Press("Skill" + i, menu.lodge).gameObject.AddComponent<SendID>().myId = i;

		GameObject screen = Make("ScenarioScreen");
		ScenarioWindow scenarios = screen.AddComponent<ScenarioWindow>();
		scenarios.menuBtns = buttons;
		scenarios.scScreen = Make("ScScreen", screen, false);
		scenarios.scScreen.AddComponent<FixWindow>();
		scenarios.scPanel = Make("ScPanel", screen, false);
		scenarios.locks = new GameObject[5];
		scenarios.unLocks = new GameObject[5];
		scenarios.scImgs = new Sprite[5];
		// Each scenario button carries its id and two hidden labels, "locked" and "unlocked", so
		// the scripts can show one of them.
		for (int i = 0; i < 5; i++) {
			GameObject pick = Press("Scenario" + i, scenarios.scPanel).gameObject;
			pick.AddComponent<ScenarioID>().id = i;
			scenarios.locks[i] = Label("Lock", pick, "locked", false).gameObject;
			scenarios.unLocks[i] = Label("Unlock", pick, "unlocked", false).gameObject;
			scenarios.scImgs[i] = new Sprite();
		}
		scenarios.scInfo = Make("ScInfo", screen, false);
		scenarios.scenTitle = Label("ScenarioTitle", scenarios.scInfo);
		scenarios.scenDesc = Label("ScenarioDescription", scenarios.scInfo);
		scenarios.scenImg = Make("ScenarioImage", scenarios.scInfo).AddComponent<Image>();
		scenarios.price = Label("Price", scenarios.scInfo);
		scenarios.buyButton = Press("BuyButton", scenarios.scInfo, "Buy").gameObject;
		scenarios.buyButton.AddComponent<BuyScenario>();
		scenarios.startButton = Press("StartButton", scenarios.scInfo, "Start", false).gameObject;
		scenarios.masterButton = Press("MasterButton", scenarios.scInfo, "Play with a master point").gameObject;
		scenarios.masterPoints = Make("MasterPoints", scenarios.scInfo);
		MasterPoints master = scenarios.masterPoints.AddComponent<MasterPoints>();
		master.display = Label("MasterPointsText", scenarios.masterPoints);
		// MasterPoints controls the same button that ScenarioWindow knows as masterButton.
		master.startBtn = scenarios.masterButton.GetComponent<Button>();

		GameObject donation = Make("Donation", null, false);
		DonationPanel donate = donation.AddComponent<DonationPanel>();
		// The empty labels are not null, so Press creates the "Label" children, and
		// GetComponentInChildren can find them for the prices.
		donate.btnTexts = new Text[] {
			Press("Small", donation, "").GetComponentInChildren<Text>(),
			Press("Medium", donation, "").GetComponentInChildren<Text>(),
			Press("Big", donation, "").GetComponentInChildren<Text>(),
		};
		// DonationPanel and MainMenu share the one Donate button from the menu.
		donate.donButton = menu.donation;
		donate.thankYou = Label("ThankYou", donation, "Thank you for your donation!", false).gameObject;
	}
}
