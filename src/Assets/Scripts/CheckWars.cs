/*
 * Runs the world-war simulation for a map whose countries are the children of worldObject, and
 * drives its UI and save state. Start collects the Country components, sorts them so that an array
 * index equals a country's ID, and builds square matrices of distance, relations, support and
 * peace treaties over those indices. It then either restores a save or colours the map by
 * difficulty. Once CountrySelected runs, DelayedStart launches the CheckWarStatus coroutine, which
 * ticks the calendar, fights every war, rolls random events and ends the run through WorldPeace or
 * CountryDefeated. Policy buttons call ActivatePolitic, which either applies an effect at once or
 * stores a targetAction so that a later call such as StartWar, NukeCountry or Diplomacy gets the
 * chosen country; all state is written to a Data object on pause or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using UnityEngine.Analytics;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

/// <summary>
/// MonoBehaviour that owns the shared simulation state (matrices, war lines, politic points,
/// cooldowns) that the Country objects and UI buttons read and change through its public methods.
/// </summary>
public class CheckWars : MonoBehaviour {

	public delegate void CountryAction();
	/// <summary>
	/// Invoked by CountrySelected only while playerID is still -1; it must have a subscriber by
	/// then, because invoking a null delegate throws.
	/// </summary>
	public static CountryAction SelectedEvent;

	public GameObject worldObject;

	public Text year;
	public Text population;
	public Text countPop;

	public GameObject peaceImg;

	public GameObject gameoverImg;
	public Text rank;

	public Text politicsDisplay;
	public Text pprDisplay;

	public GameObject relationPanel;
	public Font panelFont;

	public GameObject infPanel;
	public GameObject scrollTextObj;

	public GameObject explPrefab;
	public GameObject nukePrefab;
	public GameObject supplyPrefab;
	public GameObject planetPrefab;
	public GameObject planetTarget;

	public GameObject selectTargetTxt;

	public GameObject introPanel;
	public GameObject hintPanel;
	public Text hintText;

	public GameObject difficultyPanel;

	public GameObject warStatus;
	public GameObject bottomPanel;

	public GameObject selectTitle;
	public GameObject selectButton;
	public GameObject cancelButton;

	public Text relationsFor;

	/// <summary>
	/// After SortWorldByID, theWorld[k].ID == k, which lets every matrix below and every saved ID
	/// be used directly as an array index.
	/// </summary>
	public Country[] theWorld;
	private Country peaceAC;
	private Country peaceBC;
	/// <summary>
	/// Centre-to-centre distance divided by a size factor built from both countries' rect areas, so
	/// large countries count as closer; used as the reach test for wars, support and zombie spread.
	/// </summary>
	private float[,] distanceMatrix;

	/// <summary>
	/// Pairwise relation scores; the code clamps them mostly to the range -3 to 5, treats 3 or more
	/// as peace and 5 as full alliance, and writes both directions in most places.
	/// </summary>
	private float[,] relations;
	/// <summary>
	/// Set once a pair first reaches relations of 3 or more, so the treaty news line is posted only
	/// once per pair.
	/// </summary>
	private bool[,] peaceTreaty;
	/// <summary>
	/// supporting[i,e] is true while country i sends power to defender e; StopWar and
	/// ImmediatePeace clear the column of the defender.
	/// </summary>
	private bool[,] supporting;

	public int currentYear;
	private int currentMonth;
	/// <summary>
	/// Sub-month tick counter from 0 to 9; ten ticks make a month and it also yields the displayed
	/// day.
	/// </summary>
	private int delayYearMonth;

	/// <summary>
	/// -1 before StartGame, 0 when nothing is pending, and a positive code set by ActivatePolitic
	/// while the player must still pick a target country.
	/// </summary>
	public int targetAction = -1;

	/// <summary>
	/// One AttackLine per running war; CheckWarStatus counts down each line and ends the war
	/// through StopWar.
	/// </summary>
	private List<AttackLine> attackLines;

	public GameObject helpPanel;
	public GameObject newsLogPanel;

	/// <summary>
	/// Recomputed each tick; the coroutine keeps running only while it is true, and a tick that
	/// leaves it false ends the run with WorldPeace.
	/// </summary>
	private bool riskOfWar;
	private bool relShown;

	/// <summary>
	/// Order in which countries fell, written by CountryDefeated from currentRank.
	/// </summary>
	private int[] countryRank;
	private int currentRank;

	private bool gameOver;
	private bool gameWon;

	/// <summary>
	/// Fractional politic points; costs are subtracted here and politics is its rounded copy used
	/// to enable buttons.
	/// </summary>
	private float precisePolitics;
	private int politics;
	public GameObject politicsPanel;
	public Button[] politicOptions;
	/// <summary>
	/// Indexed by the same option number as politicOptions, costTexts and the switch in
	/// ActivatePolitic; some entries grow after each use.
	/// </summary>
	public int[] politicCosts;
	public Text[] costTexts;

	/// <summary>
	/// Index of the player's country in theWorld, -1 until one is selected; ChangeCountry can move
	/// it.
	/// </summary>
	private int playerID;

	public GameObject zombiePolitic;

	public Sprite flagSprite;
	public GameObject countryName;
	public GameObject platePrefab;
	public bool nameEnterShown;

	/// <summary>
	/// (n+1)x(n+1) grid built by CreateRelationPanel, with row 0 and column 0 as name headers.
	/// </summary>
	private GameObject[,] panelFields;
	private Text[,] panelTexts;

	/// <summary>
	/// Each cooldown counts ticks down to zero in RunCooldowns; the matching CDBase field is the
	/// next cooldown length and several actions raise it after each use.
	/// </summary>
	private int warCooldown;
	private int warCDBase;
	private int maneuverCooldown;
	private int manCDBase;
	private int planetaryCooldown;
	private int planCDBase;
	private int diploCooldown;
	private int zombieCooldown;

	private int diseaseCooldown;
	private int diseaseCDBase;
	private int h2oCooldown;
	private int guerillaCooldown;
	/// <summary>
	/// Country whose info was opened last; the relation panel shows its row.
	/// </summary>
	private Country lastCountry;

	/// <summary>
	/// First seen inspector value of each escalating cost, kept so that RestartGame, which calls
	/// Start again, can put the grown costs back.
	/// </summary>
	private int startCostPropaganda;
	private int startCostWelfare;
	private int startCostNeutrality;
	private int startCostZombiesquad;
	private int startCostDeterrence;

	private int borderCDBase;
	private int borderCooldown;

	private bool threat;
	private int playerScore;

	/// <summary>
	/// Bonuses read from PlayerPrefs skill levels in Start; reduceCooldownSkill multiplies
	/// cooldowns and casualtiesSkill multiplies casualties the player inflicts.
	/// </summary>
	private float influenceSkillMod;
	private float reduceCooldownSkill;
	private float casualtiesSkill;
	private int neutralitySkill;
	private float diplomacySkill;
	private bool nukeRelSkill;
	/// <summary>
	/// One character per country index, '1' once that country has won a game; drives the flags and
	/// the first-win achievements.
	/// </summary>
	private string countriesWon;

	private int scenario;
	/// <summary>
	/// Counts up once per tick in scenario 0; reaching 10000 seeds a new outbreak and resets it to
	/// 0.
	/// </summary>
	private int newInfection;
	private int nrOfFriends;
	private List<GameObject> flags;

	/// <summary>
	/// Sum of zombies over all countries, rebuilt each tick and reported to a leaderboard on a win.
	/// </summary>
	private long zombiePop; 

	private bool infectedUsed;

	/// <summary>
	/// Scenario 2 totals: population of the player plus allies, and of all AI empire countries.
	/// </summary>
	private long playerEmpire;
	private long AIEmpire;
	private int AIID;
	/// <summary>
	/// Ticks since the AI empire last attacked or conquered; compared with a threshold that shrinks
	/// as AIAgression grows.
	/// </summary>
	private int AIAttack;
	private int AIAgression;
	/// <summary>
	/// Countries belonging to the AI empire in scenario 2, including its main country AIID.
	/// </summary>
	private List<Country> aiCountries;

	/// <summary>
	/// Scenario 2 win test: stays true for a tick only if every country other than the two empire
	/// cores has been conquered.
	/// </summary>
	private bool allConquered;
	/// <summary>
	/// Difficulty penalty set in CountrySelected; scales the random worsening of relations with the
	/// player.
	/// </summary>
	private float difModifier;
	/// <summary>
	/// Scratch list reused for lines to end, so that no line is removed from attackLines while that
	/// list is being enumerated.
	/// </summary>
	private List<AttackLine> toDelete;


	private Data saveFile;
	private bool gameLoaded;

	/// <summary>
	/// Resets every field to a fresh game and builds the per-country arrays; RestartGame also calls
	/// it, so each step must tolerate a second run.
	/// </summary>
	void Start () {
		// Analytics events are sent with empty parameter dictionaries.
		Analytics.CustomEvent ("startMap", new Dictionary<string, object>
    		{
    		});

		infectedUsed = false;
		difModifier = 0.0f;
		allConquered = false;
		toDelete = new List<AttackLine> ();

		aiCountries = new List<Country> ();
		nrOfFriends = 0;
		playerEmpire = 0;

		AIEmpire = 0;
		// Scenario 2 starts AIAttack at 700 against an initial threshold of 981, so the first AI
		// attack comes about 281 ticks in.
		AIAttack = 700;
		AIAgression = 1;

		// Starting at 9500 makes the first scenario 0 outbreak appear 500 ticks after the
		// simulation begins.
		newInfection = 9500;

		// param: scenario -1: none, 0: zombie, 1: North Korea, 2: empire, 3: Last Hope, 4: test mode
		scenario = PlayerPrefs.GetInt("scenario");

		delayYearMonth = 0;
		playerID = -1;

		diploCooldown = 0;

		playerScore = 0;

		warCDBase = 50;
		warCooldown = 0;

		manCDBase = 300;
		maneuverCooldown = 0;

		h2oCooldown = 0;

		planCDBase = 1500;

		diseaseCDBase = 500;
		diseaseCooldown = 0;

		zombieCooldown = 0;
		guerillaCooldown = 0;

		planetaryCooldown = 0;
		borderCooldown = 0;
		borderCDBase = 150;

		// The first Start keeps -1 until StartGame sets 0; a Start called from RestartGame turns
		// any other value back to 0.
		if (targetAction != -1) {
			targetAction = 0;
		}
		gameOver = false;
		gameWon = false;
		riskOfWar = false;
		relShown = false;
		currentRank = 0;

		currentMonth = 1;

		// Both politic values begin at 200 points.
		politics = 200;
		precisePolitics = 200;

		// Example: skill0 level 2 adds 0.1 politic points per tick, skill4 level 2 gives a
		// cooldown factor of 0.8, skill5 level 2 raises player-inflicted casualties by 30%.
		influenceSkillMod = 0.05f * PlayerPrefs.GetInt("skill0");
		diplomacySkill = 1 * PlayerPrefs.GetInt("skill2");
		neutralitySkill = 250 * PlayerPrefs.GetInt("skill3");
		reduceCooldownSkill = 1.0f - 0.1f * PlayerPrefs.GetInt("skill4");
		casualtiesSkill = 1.0f + 0.15f * PlayerPrefs.GetInt("skill5");
		nukeRelSkill = false;
		if (PlayerPrefs.GetInt("skill6") == 1) {
			nukeRelSkill = true;
		}

		// Marks that the intro has been seen.
		PlayerPrefs.SetInt ("intro", 1);

		// A first run gets an all-'0' record, meaning no country has been won yet.
		if (PlayerPrefs.GetString ("countries") == string.Empty) {
			PlayerPrefs.SetString ("countries","00000000000000000000000000000000000000000000000000000");
		}
		countriesWon = PlayerPrefs.GetString ("countries");

		attackLines = new List<AttackLine> ();

		// set back modded costs
		if (startCostPropaganda == 0) {
			// Only the first Start sees 0 here and captures the original value; later calls
			// restore that value over any grown cost.
			startCostPropaganda = politicCosts[3];
		}
		politicCosts [3] = startCostPropaganda;

		if (startCostWelfare == 0) {
			startCostWelfare = politicCosts[14];
		}
		politicCosts [14] = startCostWelfare;

		if (startCostNeutrality == 0) {
			startCostNeutrality = politicCosts[15];
		}
		politicCosts [15] = startCostNeutrality;

		if (startCostZombiesquad == 0) {
			startCostZombiesquad = politicCosts[17];
		}
		politicCosts [17] = startCostZombiesquad;

		if (startCostDeterrence == 0) {
			startCostDeterrence = politicCosts[22];
		}
		politicCosts [22] = startCostDeterrence;

		// overwrite diplomacy costs for the North Korea scenario
		if(scenario == 1) {
			// North Korea scenario sets diplomacy (option 7) to a fixed cost of 100.
			politicCosts[7] = 100;
		}

		// calc distance matrix
		theWorld = new Country[worldObject.transform.childCount];
		// All matrices are sized by the child count, so theWorld and every ID-indexed array share
		// one index space.
		distanceMatrix = new float[worldObject.transform.childCount,worldObject.transform.childCount];
		relations = new float[worldObject.transform.childCount,worldObject.transform.childCount];
		supporting = new bool[worldObject.transform.childCount, worldObject.transform.childCount];
		peaceTreaty = new bool[worldObject.transform.childCount, worldObject.transform.childCount];

		countryRank = new int[worldObject.transform.childCount];

		int index = 0;
		// Children arrive in hierarchy order, not by ID; the sort that follows fixes that.
		foreach (Transform child in worldObject.transform) {
			theWorld[index] = child.GetComponent<Country>();
			index++; 
		}
		SortWorldByID();

		for (int t = 0; t < worldObject.transform.childCount; t++) {
			for (int e = 0; e < worldObject.transform.childCount; e++) {
				// Distance is symmetric in t and e and so is the size factor, so the resulting
				// matrix is symmetric.
				distanceMatrix[t,e] = Vector3.Distance(theWorld[t].gameObject.transform.position, theWorld[e].gameObject.transform.position);
				
				// divide by size (approx)
				float sizeFactor = theWorld[t].GetComponent<RectTransform>().sizeDelta.x * theWorld[t].GetComponent<RectTransform>().sizeDelta.y;
				// Example: two 100x100 rects give 20000, 20000^0.2 ≈ 7.25, divided by 7 ≈ 1.04, so
				// their distance shrinks by about 4%; bigger rects shrink it further.
				sizeFactor += theWorld[e].GetComponent<RectTransform>().sizeDelta.x * theWorld[e].GetComponent<RectTransform>().sizeDelta.y;
				sizeFactor = Mathf.Pow(sizeFactor,0.2f);
				sizeFactor = sizeFactor/7.0f;
				
				distanceMatrix[t,e] = distanceMatrix[t,e]/sizeFactor;
				
				relations[t,e] = 0;
				supporting[t,e] = false;
				peaceTreaty[t,e] = false;
			}
		}

		// The game calendar starts ten years after the real current year.
		currentYear = System.DateTime.Now.Year + 10;
		year.text = "Date: " + currentMonth.ToString("D2") + "/" + "01/" + currentYear;
	
		// The Data object is created for every run so that SaveGameState always has somewhere to
		// write.
		saveFile = new Data ();
		saveFile.InitData (theWorld.Length);
		// Both paths are delayed by 0.1 s so that the Country components have finished their own
		// setup first.
		if (PlayerPrefs.GetInt ("gamerunning") == 1) {
			// wait a bit to load everything
			Invoke("LoadGameState",0.1f);
		} else {
			Invoke ("ColorDifficulty",0.1f);
		}
	}

	/// <summary>
	/// Colours each country's button by its difficulty text and places a flag sprite over countries
	/// already won; the flags list is cleared again when a country is selected.
	/// </summary>
	void ColorDifficulty() {
		
		flags = new List<GameObject> ();

		for( int t = 0; t < theWorld.Length; t++) {
			Color toSet = Color.white;
			// A difficulty text not listed here leaves the button white.
			switch( theWorld[t].difficulty ) {
			case "VERY EASY":
				toSet = new Color(0.0f, 1.0f, 0.0f);
				break;
			case "EASY":
				toSet = new Color(0.0f, 0.6f, 0.0f);
				break;
			case "MEDIUM":
				toSet = new Color(1.0f, 1.0f, 0.1f);
				break;
			case "HARD":
				toSet = new Color(0.95f, 0.6f, 0.1f);
				break;
			case "VERY HARD":
				toSet = new Color(0.95f, 0.1f, 0.15f);
				break;
			case "IMPOSSIBRU":
				toSet = new Color(0.6f, 0.0f, 0.01f);
				break;
			case "UNKNOWN":
				toSet= Color.white;
				break;
			}			

			ColorBlock buttonColor = theWorld[t].gameObject.GetComponentInChildren<Button>().colors;
			buttonColor.normalColor = toSet;
			// Scenario overrides come after the difficulty colour: North Korea is grey in scenario
			// 1 and every country is white in scenario 3.
			if(scenario == 1 && theWorld[t].name == "North Korea") {
				buttonColor.normalColor = new Color(0.2f, 0.2f, 0.2f);
			}
			if(scenario == 3) {
				buttonColor.normalColor = Color.white;
			}
			theWorld[t].gameObject.GetComponentInChildren<Button>().colors = buttonColor;

			// put a flag on all countries that were won in the past
			if(countriesWon[t] == '1') {
				GameObject flag = new GameObject();
				flag.name = "Flag" + t;
				flag.transform.SetParent( GameObject.Find("Canvas3D").transform , false);
				flag.AddComponent<RectTransform>();
				flag.GetComponent<RectTransform>().sizeDelta = new Vector2(350,373);
				// Flag scale grows with the country's width plus height; example: 200+200 →
				// 400^0.4 ≈ 11, /40 ≈ 0.27, so the 350x373 flag is drawn at about 96x102.
				float ratio = Mathf.Pow(theWorld[t].GetComponent<RectTransform>().sizeDelta.x + theWorld[t].GetComponent<RectTransform>().sizeDelta.y , 0.4f) / 40.0f;  
				
				Vector2 worldanc = theWorld[t].GetComponent<RectTransform>().anchoredPosition;
				// The offsets are half the flag size times the ratio, moving the flag up and right
				// by half its scaled size.
				worldanc.x += ratio * 175; 
				worldanc.y += ratio * 186; 
				
				flag.GetComponent<RectTransform>().sizeDelta = ratio * flag.GetComponent<RectTransform>().sizeDelta;
				flag.GetComponent<RectTransform>().anchoredPosition = worldanc;
				Image flagimg = flag.AddComponent<Image>();
				flagimg.sprite = flagSprite;
				
				flags.Add(flag);
			}
		}
	}

	/// <summary>
	/// Starts the tick coroutine after CountrySelected, and on a fresh scenario 2 game marks AIID
	/// as the empire core; setting gamerunning makes later launches resume from the save.
	/// </summary>
	void DelayedStart() {
		StartCoroutine(CheckWarStatus());
		if (scenario == 2 && PlayerPrefs.GetInt ("gamerunning") != 1) {
			theWorld[AIID].AIMainCountry = true;
			scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[AIID].name + " proclaims to form a new empire.", false);
			aiCountries.Add(theWorld[AIID]);
		}
		PlayerPrefs.SetInt ("gamerunning", 1);
	}

	/// <summary>
	/// Called when a country falls; ranks grow upward from 0 in order of defeat, so an early defeat
	/// gives a low stored rank.
	/// </summary>
	public void CountryDefeated( Country which ) {
		countryRank[which.ID] = currentRank;

		relationPanel.GetComponent<AddCountryRelations>().ReInit();

		if (which.isPlayerCountry ){
			// game over
			gameoverImg.SetActive(true);
			PlayerPrefs.SetInt("gamerunning", 0);
			politicsPanel.SetActive(false);
			// Shown rank counts from the end: with 50 countries, falling first (currentRank 0)
			// shows Rank 50.
			rank.text = "Rank: " + (theWorld.Length - currentRank);
			gameOver = true;

			ResetStuff();
		}
		// Increment comes last so the player's shown rank uses the current value.
		currentRank++;
	}

	void ResetStuff() {
		bottomPanel.SetActive (false);
		infPanel.SetActive(false);
	}

	/// <summary>
	/// Restarts the coroutine after the peace screen; because gameWon is already true,
	/// CheckWarStatus forces riskOfWar on and keeps running.
	/// </summary>
	public void Continue() {
		// keep running after peace
		peaceImg.SetActive(false);
		bottomPanel.SetActive(true);
		DelayedStart();
	}

	/// <summary>
	/// Clears all wars and country state and calls Start again; scenario 3 loads the main menu
	/// instead, though the rest still runs before the scene changes.
	/// </summary>
	public void RestartGame() {
		foreach (AttackLine a in attackLines) {
			// delete object
			Destroy (a.gameObject);
		}
		attackLines.Clear();

		if (scenario == 3) {
			Application.LoadLevel("MainMenu");
		}

		gameoverImg.SetActive(false);
		peaceImg.SetActive(false);

		for (int i = 0; i < theWorld.Length; i++) {
			theWorld[i].RestartCountry();
		}

		warStatus.SetActive(false);

		selectTitle.SetActive(true);
		selectButton.SetActive(true);
		cancelButton.SetActive(true);
		difficultyPanel.SetActive(true);
				  
		scrollTextObj.GetComponent<ScrollText>().ClearText();
		Start ();
	}

	/// <summary>
	/// Ends a won run: adds score for difficulty, population kept and enemies left, reports
	/// achievements and leaderboards, records the first win with this country and shows the results
	/// panel.
	/// </summary>
	void WorldPeace() {
		PlayerPrefs.SetInt("gamerunning", 0);
		politicsPanel.SetActive(false);

		switch(theWorld[playerID].difficulty) {
		case "VERY EASY":
			playerScore += 100;
			break;
		case "EASY":
			playerScore += 200;
			break;
		case "MEDIUM":
			playerScore += 500;
			break;
		case "HARD":
			playerScore += 700;
			break;
		case "VERY HARD":
			playerScore += 1000;
			break;
		case "IMPOSSIBRU":
			playerScore += 2000;
			break;
		case "UNKNOWN":
			playerScore += 200;
			break;
		}
		// difScore is the running score right after the difficulty bonus, before any population or
		// enemy terms.
		int difScore = playerScore;

		long enemies = 0;

		int survScore = 0;
		long popscore = 0;
		long enemyScore = 0;
		long compScore = 0;


		// Scenario 2 - empire sizes count
		if (scenario == 2) {
			popscore = playerEmpire;
			// Integer division first: 35,000,000 people gives 5 points and anything under
			// 7,000,000 gives 0.
			survScore = UnityEngine.Mathf.RoundToInt(playerEmpire / 7000000);
			playerScore += survScore;

			enemies = AIEmpire;
			// The AI empire's size is subtracted in the same 7,000,000-people steps.
			enemyScore = -1 * UnityEngine.Mathf.RoundToInt(AIEmpire / 7000000);
			playerScore += (int) enemyScore;
		} else {

			// Integer percentage of starting population kept; example: 8,000,000 of 10,000,000
			// gives 80, which adds 400 points, and values above 100 are capped.
			popscore = 100 * theWorld [playerID].people / theWorld [playerID].startPeople;
			popscore = UnityEngine.Mathf.RoundToInt (popscore);
			popscore = UnityEngine.Mathf.RoundToInt (UnityEngine.Mathf.Min (popscore, 100));
			playerScore += UnityEngine.Mathf.RoundToInt (5 * popscore);
			// survScore is taken before the enemy loop, so it holds only the population points.
			survScore = playerScore - difScore;

			for (int i = 0; i < theWorld.Length; i++) {
				if (theWorld [i].people > 0 && i != playerID) {
					// Each other country still alive costs 20 points; with MEDIUM (500), 80% kept
					// (400) and 3 survivors the total is 840.
					playerScore -= 20;
					enemies++;
				}
			}
		}

		// The total is raised to at least 50, and compScore absorbs the difference.
		if (playerScore < 50) {
			playerScore = 50;
		}

		// Whatever is neither survival nor difficulty score: the enemy penalty plus any raise to
		// 50; in the 840 example this is -60.
		compScore = playerScore - survScore - difScore;

		peaceImg.SetActive(true);


		// achievements
		if (enemies == 0) {
			Social.ReportProgress ("ACHIEVEMENT_ID_NO_ENEMIES_LEFT", 100.0f, (bool success) => {
			});
		}

		// only few survivors left
		if (theWorld [playerID].people <= 1000000) {
			Social.ReportProgress ("ACHIEVEMENT_ID_FEW_SURVIVORS", 100.0f, (bool success) => {
			});
		}

		// huge zombie population
		if (theWorld [playerID].zombies >= 1000000) {
			Social.ReportProgress ("ACHIEVEMENT_ID_ZOMBIE_MILLION", 100.0f, (bool success) => {
			});
		}

		// Zombie Hope
		if (scenario == 0) {
			Social.ReportScore (zombiePop, "LEADERBOARD_ID_ZOMBIE_HOPE", (bool success) => {
			});
		}

		if (scenario == 3) {
			Social.ReportScore (theWorld [playerID].people, "LEADERBOARD_ID_LAST_HOPE", (bool success) => {
			});
		}

		// first win with this country
		if (countriesWon [playerID] == '0') {

			PlayerPrefs.SetInt ("nrcountries", PlayerPrefs.GetInt ("nrcountries") + 1);

			// mark this country as won
			countriesWon = countriesWon.Remove (playerID, 1);
			// Remove deletes the old character and the Substring concatenation inserts '1' at the
			// same index, so the string keeps its length.
			countriesWon = countriesWon.Substring (0, playerID) + "1" + countriesWon.Substring (playerID);
			PlayerPrefs.SetString ("countries", countriesWon);

			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement (
				"ACHIEVEMENT_ID_COUNTRIES_WON_1", 1, (bool success) => {
				});
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement (
				"ACHIEVEMENT_ID_COUNTRIES_WON_2", 1, (bool success) => {
				});
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement (
				"ACHIEVEMENT_ID_COUNTRIES_WON_3", 1, (bool success) => {
				});
		}

		Analytics.CustomEvent ("gameWon", new Dictionary<string, object>
                       {
                       });
		peaceImg.GetComponent<PeacePanel> ().ShowResults (theWorld [playerID].name, theWorld[playerID].difficulty, difScore, popscore, survScore, enemies, (int)compScore, playerScore);
		gameWon = true;

		ResetStuff();
	}

	/// <summary>
	/// Main simulation tick: advances time, applies war damage and conquest, rolls random events
	/// and starts wars, then waits waitTime seconds; it loops while riskOfWar is true and the game
	/// is not over.
	/// </summary>
	IEnumerator CheckWarStatus() {
		do {
			if (scenario == 3) {
				// Scenario 3 pulls the player's politic gain toward 0.3 by 0.05% of the gap each
				// tick; from 0 the first step adds 0.00015.
				theWorld[playerID].politicModifier += 0.0005f * (0.3f - theWorld[playerID].politicModifier);

				if (!threat) {
					// Scenario 3 makes the world turn against the player once, 90 years after the
					// real current year.
					if (currentYear > System.DateTime.Now.Year + 90) {
						// the country is too mighty
						threat = true;
						scrollTextObj.GetComponent<ScrollText>().AttachText("The world starts to see the new Empire of " + theWorld[playerID].name + " as a threat.", true);
						for (int t = 0; t < theWorld.Length; t++) {
							if (t != playerID) {
								// Every other country loses 3 relation points with the player,
								// clamped at -3 and mirrored in both directions.
								relations[t,playerID] -= 3.0f;
								relations[playerID,t] = relations[t,playerID];
								
								if (relations[t,playerID] < -3.0f) {
									relations[t,playerID] = -3.0f;
									relations[playerID,t] = -3.0f;
								}
							}
						}
					}
				}
			}

			delayYearMonth++;
			if (scenario == 2) {
				AIAttack++;
			}

			// Ten ticks form a month, twelve months a year.
			if (delayYearMonth == 10) {
				currentMonth++;
				delayYearMonth = 0;
			}

			if (currentMonth == 13) {
			
				currentYear++;
				currentMonth = 1;

				if (currentYear == System.DateTime.Now.Year + 30) {
					Analytics.CustomEvent ("twentyYears", new Dictionary<string, object>
                       {
                       });
				}
				if (currentYear == System.DateTime.Now.Year + 60) {
					Analytics.CustomEvent ("fiftyYears", new Dictionary<string, object>
                       {
                       });
				}
				if (currentYear == System.DateTime.Now.Year + 110) {
					Analytics.CustomEvent ("hundredYears", new Dictionary<string, object>
                       {
                       });
				}
			}
			// Shown day is (delayYearMonth + 1) * 3, so ticks 0 to 9 show days 03 to 30; example:
			// tick 4 shows day 15.
			year.text = "Date: " + currentMonth.ToString("D2") + "/" + ((delayYearMonth + 1) * 3).ToString("D2") + "/" + currentYear;

			if (scenario == 0) {
				// zombie hope - new infection sighted
				newInfection++;
				if (newInfection == 10000) {
					int randomCountry = UnityEngine.Random.Range (0, theWorld.Length);
					// Picks random countries until one has people; this keeps looping while no
					// country has people left.
					while (theWorld[randomCountry].people < 1) {
						randomCountry = UnityEngine.Random.Range (0, theWorld.Length);
					}
					theWorld[randomCountry].zombies += UnityEngine.Random.Range (5, 26);
					if (theWorld[randomCountry] == theWorld[playerID]) {
						scrollTextObj.GetComponent<ScrollText> ().AttachText ("Conspiracy theorists claim that a virus escaped in " + theWorld [randomCountry].name + " turning people to zombies.", true);
					} else {
						scrollTextObj.GetComponent<ScrollText> ().AttachText ("Conspiracy theorists claim that a virus escaped in " + theWorld [randomCountry].name + " turning people to zombies.", false);
					}
					
					newInfection = 0;
				}
			}

			toDelete.Clear();
			// Counts down every war; a war ends when its timer reaches 0, either side has no
			// people, or the attacker's power drops below 5.
			foreach (AttackLine a in attackLines) {
				a.warLength--;
				if (a.warLength == 0 || a.attacked.people == 0 || a.attacker.people == 0 || a.attacker.power < 5.0f) {
					toDelete.Add(a);
				}

			}
			// Removal happens in a second pass because StopWar removes lines from attackLines.
			foreach (AttackLine a in toDelete) {
				StopWar(a);
				
			}


			// Applies one tick of damage for every attacker of country i, then handles scenario 2
			// conquests, civil war and player politic income.
			for (int i = 0; i < theWorld.Length; i++) {

				toDelete.Clear();
				foreach (Country attacker in theWorld[i].attackingCountries) {
					
					// Example: attacker power 50 against defender power 24 → (50/25)^0.8 ≈ 1.74,
					// capped at 2.
					float powerFactor = Mathf.Min( Mathf.Pow(attacker.power / (theWorld[i].power+1.0f),0.8f) , 2.0f );
					// Defender loses 0.005% of its people times powerFactor, clamped between 1000
					// and 100000, then divided by terrain defence; example: 100,000,000 people and
					// factor 1.74 → 8705 before terrain.
					float casualties = Mathf.Max( Mathf.Min(theWorld[i].people * 0.00005f * powerFactor, 100000.0f) , 1000.0f );
					casualties /= theWorld[i].terrainDef;
					if (attacker.isPlayerCountry) {
						casualties = Mathf.RoundToInt(casualties * casualtiesSkill);
					}
					theWorld[i].people -= Mathf.RoundToInt(casualties);
					if (theWorld[i].people < 0)
						theWorld[i].people = 0;

					// The attacker's own losses use the inverse power ratio with exponent 1.1, so
					// a stronger attacker loses fewer people.
					powerFactor = Mathf.Min( Mathf.Pow(theWorld[i].power / (attacker.power+1.0f),1.1f) , 2.0f );
					casualties = Mathf.Max( Mathf.Min(attacker.people * 0.00005f * powerFactor, 100000.0f) , 1000.0f );

					// North Special
					if(scenario == 1 && attacker.name == "North Korea") {
						casualties = Mathf.RoundToInt(casualties/10.0f);
					}

					attacker.people -= Mathf.RoundToInt(casualties);
					if (attacker.people < 0)
						attacker.people = 0;

					// Plunder is not balanced: the attacker gains 0.03% and the defender loses
					// 0.1% of the defender's wealth, both scaled by the power ratio.
					attacker.wealth += 0.0003f * theWorld[i].wealth * (attacker.power/(theWorld[i].power+1.0f));
					theWorld[i].wealth -= 0.001f * theWorld[i].wealth * (attacker.power/(theWorld[i].power+1.0f));
					theWorld[i].infrastruct -= 0.003f * theWorld[i].infrastruct;
					// Defender power loss per attacker is capped at 0.15 per tick, and both powers
					// are floored at 0.
					theWorld[i].power -= Mathf.Min( 0.05f * (attacker.power/(theWorld[i].power+1.0f)) , 0.15f );
					theWorld[i].power = Mathf.Max(theWorld[i].power, 0.0f);

					attacker.power -= 0.05f * (theWorld[i].power/(attacker.power+1.0f));
					attacker.power = Mathf.Max(attacker.power, 0.0f);

					// Player conquest counts only for defenders marked attackedByPlayer and
					// conquerable in scenario 2, one point per tick of war.
					if (scenario == 2 && theWorld[i].attackedByPlayer && attacker.ID == playerID && theWorld[i].conquerable) {
						theWorld[i].conquestPointsPlayer += 1;
						
						if (theWorld[i].conquestPointsPlayer >= theWorld[i].cpNeeded) {
							scrollTextObj.GetComponent<ScrollText>().AttachText(attacker.name + " conquered " + theWorld[i].name + ".", true);
						
							if(theWorld[i].conquered == 2) {
								Social.ReportProgress ("ACHIEVEMENT_ID_RECONQUEST", 100.0f, (bool success) => {
								});
							}

							GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
								"ACHIEVEMENT_ID_CONQUEST", 1, (bool success) => {
								});

							// After a conquest the country joins the player's alliance, its next
							// conquest needs twice the points, and it leaves the AI alliance.
							theWorld[i].conquered = 1;
							theWorld[i].conquerable = false;
							theWorld[i].cpNeeded *= 2;
							theWorld[i].conquestPointsPlayer = 0;
							
							attacker.militaryAlliance.Add(theWorld[i]);
							relations[attacker.ID,i] = 5.0f;
							relations[i,attacker.ID] = 5.0f;
						
							theWorld[AIID].militaryAlliance.Remove(theWorld[i]);

							// The new member gets relations 5 with every player ally, so allies
							// stay at peace with each other.
							foreach (Country allied in attacker.militaryAlliance) {
								relations[allied.ID, theWorld[i].ID] = 5.0f;
								relations[theWorld[i].ID, allied.ID] = 5.0f;
							}
							// The war against the conquered country is ended after this loop
							// through toDelete.
							foreach (AttackLine line in attackLines) {
								if (line.attacked == theWorld[i] && line.attacker == theWorld[playerID]) {
									toDelete.Add(line);
								}
							}
						}
					}

					// AI conquest mirrors the player's, but also needs no conquerable flag, since
					// the AI picks its own targets.
					if (scenario == 2 && theWorld[i].attackedByAI && attacker.ID == AIID) {
						theWorld[i].conquestPointsAI += 1;

						if (theWorld[i].conquestPointsAI >= theWorld[i].cpNeeded) {

							if(theWorld[i].conquered == 1) {
								scrollTextObj.GetComponent<ScrollText>().AttachText(attacker.name + " conquered " + theWorld[i].name + ".", true);
							} else {
								scrollTextObj.GetComponent<ScrollText>().AttachText(attacker.name + " conquered " + theWorld[i].name + ".", false);
							}

							// Each AI conquest raises aggression and resets AIAttack, which
							// shortens the wait until the next AI attack.
							AIAgression++;
							AIAttack = 0;
							aiCountries.Add( theWorld[i] );
							theWorld[i].cpNeeded *= 2;
							theWorld[i].attackedByAI = false;
							theWorld[i].conquered = 2;

							relations[attacker.ID,i] = 5.0f;
							relations[i,attacker.ID] = 5.0f;
							theWorld[playerID].militaryAlliance.Remove(theWorld[i]);

							foreach (Country allied in aiCountries) {
								relations[allied.ID, theWorld[i].ID] = 5.0f;
								relations[theWorld[i].ID, allied.ID] = 5.0f;
							}
							foreach (AttackLine line in attackLines) {
								// The Contains check stops a line already marked by the player
								// branch from being added twice.
								if (theWorld[i] == line.attacked && attacker == line.attacker && !toDelete.Contains(line)) {
									toDelete.Add(line);
								}
							}
						}
					}

				}
				// Ends the wars marked during the loop over attackers, after that enumeration has
				// finished.
				foreach (AttackLine line in toDelete) {
					StopWar(line);
				}
				
				// Civil war needs people, no current war either way and stability below 3, then
				// happens with a 1 in 500 chance per tick.
				if (theWorld[i].people > 0 && !theWorld[i].civilWar && theWorld[i].attackingCountries.Count == 0 && theWorld[i].attackedCountries.Count == 0 && theWorld[i].stability < 3.0f && UnityEngine.Random.Range(0,500) == 5) {
					theWorld[i].civilWar = true;
					if (i == playerID) {
						scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[i].name + " descends into Civil War.", true);
					} else {
						scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[i].name + " descends into Civil War.", false);
					}
				}

				// update player politics
				if (theWorld[i].isPlayerCountry) {
					// Player income per tick is politicModifier plus the skill bonus; example: 0.2
					// + 0.1 adds 0.3 points.
					precisePolitics += theWorld[i].politicModifier + influenceSkillMod;
					politics = Mathf.RoundToInt(precisePolitics);
					politicsDisplay.text = politics.ToString("N0");
					pprDisplay.text = (theWorld[i].politicModifier + influenceSkillMod).ToString("F2") + "/round";
				} 
			}
				
			
			riskOfWar = false;
			allConquered = true;

			long worldPop = 0;

			int countGoodRelations = 0;

			zombiePop = 0;

			// Second pass over all countries: totals, population labels, the per-pair events and
			// war starts.
			for (int i = 0; i < theWorld.Length; i++) {
				worldPop += theWorld[i].people;
				zombiePop += theWorld[i].zombies;

				// The label is rewritten on every iteration, so after the loop it shows the full
				// totals; scenario 2 recomputes AIEmpire from aiCountries on each iteration.
				switch (scenario) {
				case -1:
					population.text = "World Population: " + worldPop.ToString("N0");
					break;
				case 0:
					population.text = "Zombie Population: " + zombiePop.ToString("N0");
					break;
				case 1:
					population.text = "World Population: " + worldPop.ToString ("N0");
					break;
				case 2:
					AIEmpire = 0;
					foreach (Country empireCountry in aiCountries) {
						AIEmpire += empireCountry.people;
					}
					population.text = "Enemy's Empire: " + AIEmpire.ToString ("N0");
					break;
				case 3:
					population.text = "World Population: " + worldPop.ToString ("N0");
					break;
				case 4:
					population.text = "World Population: " + worldPop.ToString("N0");
					break;
				}

				if (theWorld[i].isPlayerCountry) {
					if (scenario == 2) {
						// Scenario 2 player empire is the player's people plus everyone in its
						// military alliance.
						playerEmpire = theWorld[i].people;
						foreach (Country empireCountry in theWorld[playerID].militaryAlliance) {
							playerEmpire += empireCountry.people;
						}
						countPop.text = "Your Empire: " + playerEmpire.ToString("N0");
					} else {
						countPop.text = "Country Population: " + theWorld[i].people.ToString ("N0");
					}
				}

				for (int e = 0; e < theWorld.Length; e++) {
					if (i != e) {
						// update player relation happyness 
						if (i == playerID && relations[i,e] >= 3.0f) {
							countGoodRelations++;
						}
												
						// Any non-player country with aggro above 3, or any country in civil war,
						// keeps the simulation running.
						if (theWorld[i].aggro > 3 && i != playerID) {
							riskOfWar = true;
						}

						if (theWorld[i].civilWar) {
							// something got be troubled there, ey?
							riskOfWar = true;
						}

						// Pairs below peace (or all pairs in scenario 3) drift at random: 1 in 100
						// per tick, by -0.01 to +0.015.
						if (relations[i, e] < 3.0f || scenario == 3) {
							// random relation change when nothing's going on
							if (theWorld [i].people > 0 && theWorld [e].people > 0 && !theWorld [i].attackedCountries.Contains (theWorld [e]) && !theWorld [i].attackingCountries.Contains (theWorld [e]) && Random.Range (0, 100) == 5) {
								relations [i, e] += Random.Range (-0.01f, 0.015f);

								// difficulty worsens relations with the player
								if ((i == playerID || e == playerID) && Random.Range (0, 15) == 5) {
									// Extra drift against the player, 1 in 15 of those rolls;
									// example: HARD (0.5) lowers the relation by 0.0125, floored
									// at -3 and mirrored.
									relations [i, e] -= difModifier * 0.025f;

									if (relations [i, e] < -3.0f) {
										relations [i, e] = -3.0f;
									}
									relations [e, i] = relations [i, e];
								}
							}
						}
						// perform a support action
						if (supporting [i,e]) {
							theWorld [e].power += theWorld [i].power * 0.0005f;
							theWorld [i].power = Mathf.Max( theWorld [i].power - theWorld [i].power * 0.0005f, 0.0f);

							relations [i, e] += 0.005f;
							// The reverse direction is set from the forward one plus 0.005, so e's
							// view of i ends up slightly higher.
							relations [e, i] = relations [i, e] + 0.005f;

							if (relations [i, e] > 5.0f) {
								relations [i, e] = 5.0f;
							}
							if (relations [e, i] > 5.0f) {
								relations [e, i] = 5.0f;
							}
						}

						// terrorism event
						if (relations [i,e] < -1.5f && theWorld [i].people > 0 && theWorld[i].power < 5 && theWorld [i].aggro > 5 && theWorld [e].wealth > 50.0f && Random.Range (0, 5050) == 5) {
							theWorld [e].terror += 5.0f;
							if (theWorld[e].terror > 100) {
								theWorld[e].terror = 100;
							}
							// A fixed 50,000 people are removed here without a floor at 0.
							theWorld [e].people -= 50000;

							if (theWorld [e].people > 0) {
								theWorld [e].aggro += 10.0f;
								if (theWorld[e].aggro > 20) {
									theWorld[e].aggro = 20;
								}
							}

							relations [i, e] -= 0.1f;

							if (relations [i, e] < -3.0f) {
								relations [i, e] = -3.0f;
							}
							if (i == playerID || e == playerID) {
								scrollTextObj.GetComponent<ScrollText> ().AttachText (theWorld [i].name + " launched a Terrorist Attack on " + theWorld [e].name + ".", true);
							} else {
								scrollTextObj.GetComponent<ScrollText> ().AttachText (theWorld [i].name + " launched a Terrorist Attack on " + theWorld [e].name + ".", false);
							}

							GameObject expl = GameObject.Instantiate (explPrefab) as GameObject;
							expl.transform.position = new Vector3 (theWorld [e].transform.position.x, theWorld [e].transform.position.y, -8);				
							theWorld [e].noTerrorInCountry = 0.0f;
							// Every country, including both parties, gains 0.5 to 1.5 terror and
							// lowers its relations with the attacker.
							for (int t = 0; t < theWorld.Length; t++) {
								theWorld [t].terror += Random.Range (0.5f, 1.5f);
								theWorld [t].noTerrorInCountry = 0.0f;
								relations [i, t] -= 0.2f;
								relations [t, i] = relations [i, t] - 0.2f;
							}
						} 

						// North Korea scenario makes nuclear strikes ten times more likely.
						int topChance = 30000;
						if (scenario == 1) {
							topChance = 3000;
						}
						// destruction event
						if (theWorld [i].power >= 100 && theWorld [i].aggro >= 10 && relations [i, e] < -1.0f && theWorld[e].people > 0 && Random.Range (0, topChance) == 5) {
							// rare event executed
							NukeCountry(theWorld[e], theWorld[i]);
						} 

						// supply event
						if (theWorld [i].wealth > 150.0f && theWorld [e].people > 0 && theWorld[e].wealth < 5.0f && theWorld [e].infrastruct < 8.0f && relations [i, e] > -1.5f && Random.Range (0, 18000) == 5) {
							// rare event executed
							if ( i == playerID || e == playerID) {
								scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[i].name + " send humanitary support to " + theWorld[e].name + ".", true);
							} else {
								scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[i].name + " send humanitary support to " + theWorld[e].name + ".", false);
							}

							GameObject supplyAni = GameObject.Instantiate(supplyPrefab) as GameObject;
							supplyAni.transform.position = new Vector3(theWorld[e].transform.position.x, theWorld[e].transform.position.y, -1);
							theWorld[e].infrastruct += 5.0f;
							theWorld[e].targetInfr += 5.0f;
							theWorld[i].wealth -= 50.0f;
							theWorld[e].wealth += 15.0f;

							// happy political growth
							relations[i,e] = Mathf.Min(relations[i,e] + 2.0f,3.0f);
							relations[e,i] = Mathf.Min(relations[e,i] + 2.0f,3.0f);
						}

						// zombie hope mode, spread zombies
						if (scenario == 0 && theWorld[i].zombies > 2000 && distanceMatrix[i,e] < 40.0f && theWorld[e].zombies == 0 && Random.Range(0,1000) == 5 && theWorld[e].people > 0) {
							// start zombie attack
							theWorld[e].zombies = Random.Range(4,26);
							if (e == playerID) {
								scrollTextObj.GetComponent<ScrollText>().AttachText("First sightings of zombies in " + theWorld[e].name , true);
							} else {
								scrollTextObj.GetComponent<ScrollText>().AttachText("First sightings of zombies in " + theWorld[e].name , false);
							}
						}
						// large outbreaks sour relations and spread further
						if (scenario == 0 && theWorld[i].zombies > 25000) {
							// Large outbreaks slowly sour relations; the reverse direction is
							// derived from the freshly lowered forward value.
							relations[i,e] = Mathf.Max(relations[i,e] - 0.0003f,-3.0f);
							relations[e,i] = Mathf.Max(relations[i,e] - 0.0003f,-3.0f);

							if (distanceMatrix[i,e] < 70.0f && theWorld[e].zombies == 0 && Random.Range(0,1000) == 5 && theWorld[e].people > 0) {
								// start zombie attack
								theWorld[e].zombies = Random.Range(4,26);
								if (e == playerID) {
									scrollTextObj.GetComponent<ScrollText>().AttachText("First sightings of zombies in " + theWorld[e].name , true);
								} else {
									scrollTextObj.GetComponent<ScrollText>().AttachText("First sightings of zombies in " + theWorld[e].name , false);
								}
							}
						}
						// zombiegrid
						if (scenario == 0 && theWorld[i].zombies > 200000 && distanceMatrix[i,e] < 150.0f && theWorld[e].zombies == 0 && Random.Range(0,3000) == 5 && theWorld[e].people > 0) {
							// start zombie attack
							theWorld[e].zombies = Random.Range(4,26);
							if (e == playerID) {
								scrollTextObj.GetComponent<ScrollText>().AttachText("First sightings of zombies in " + theWorld[e].name , true);
							} else {
								scrollTextObj.GetComponent<ScrollText>().AttachText("First sightings of zombies in " + theWorld[e].name , false);
							}
						}

						// Any unconquered country other than the two empire cores keeps
						// allConquered false for this tick.
						if (scenario == 2 && i != playerID && i != AIID && theWorld[i].conquered == 0) {
							allConquered = false;
						}
						
						// begin new war

						// only if aggresive, no cease-fire and they aren't attacking each other already
						if (theWorld[i].aggro >= 3.0f && !theWorld[i].attackedCountries.Contains(theWorld[e]) && !theWorld[e].attackedCountries.Contains(theWorld[i])) {
							// calculate likelyness for war
							float chanceWar = 0f;
							// military strength helps
							chanceWar += Mathf.Min(0.02f * theWorld[i].power / (theWorld[e].power+1.0f),0.1f);

							// wealth helps
							chanceWar += Mathf.Max( Mathf.Min(0.003f * (theWorld[e].wealth - 110f),0.15f)  , -0.5f );
							// stability hurts
							chanceWar += Mathf.Max( Mathf.Min(100.0f / (theWorld[e].stability + 1.0f) - 1.0f, 0.1f), -0.25f );
							// aggro helps
							chanceWar += Mathf.Max( Mathf.Min(theWorld[i].aggro / 10.0f - 0.5f, 0.1f), -0.3f );
							// relations helps
							if (relations[i,e] < 0.0f) {
								// Negative relations count eight times as strongly as positive
								// ones: -1 adds 0.25, while +1 subtracts only 0.033.
								chanceWar -= relations[i,e] / 4.0f;
							} else {
								chanceWar -= relations[i,e] / 30.0f;
							}

							if (chanceWar < 0.0f) {
								chanceWar = 0.0f;
							}

							// At 3 or more a pair never goes to war, and the first time this is
							// reached the peace treaty is recorded for both directions.
							if (relations[i,e] >= 3.0f) {
								chanceWar = -1.0f;

								// assure peace was established
								if (!peaceTreaty[i,e]) {
									// initial contact
									if(scenario != 2) {
										if (i == playerID || e == playerID) {
											scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[i].name + " and " + theWorld[e].name + " sign a preace treaty.", true);
										} else {
											scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[i].name + " and " + theWorld[e].name + " sign a preace treaty.", false);
										}
									}
				
									peaceTreaty[i,e] = true;
									peaceTreaty[e,i] = true;
								}
							}

							// lowest possible power will fight
							// assure distance beeing more than null
							if (e != playerID && theWorld[i].power / (distanceMatrix[i,e] + 0.000001f) < 1.0f) {
								chanceWar = -1.0f;
							}
							if (e == playerID &&  theWorld[i].power / (distanceMatrix[i,e] + 0.000001f) < 0.5f) {
								chanceWar = -1.0f;
							}
							// don't attack much stronger countries
							if (theWorld[e].power > theWorld[i].power * 2) {
								// greater dissent: ignore this for north
								if(scenario == 1 && theWorld[e].name == "North Korea") {
									// the North is attacked anyway
								} else {
									chanceWar = -1.0f;
								}
							} 
							// limit the number of wars at the same time
							if (theWorld[i].attackedCountries.Count > 6) {
								chanceWar = -1.0f;
							}
							// no more people, no more war
							if (theWorld[e].people == 0) {
								chanceWar = -1.0f;
							}
							// civilWar
							if (theWorld[e].civilWar || theWorld[i].civilWar) {
								chanceWar = -1.0f;
							}
							// neutrality
							if (theWorld[i].neutrality > 0) {
								chanceWar = -1.0f;
							}
							if (theWorld[e].neutrality > 0) {
								chanceWar = -1.0f;
							}

							// Turns the score into a per-tick probability; the 0.54 example
							// becomes 0.0027.
							chanceWar /= 200.0f;

							// do not attack these steadfast countries
							if (scenario == 2 && AIID == i) {
								chanceWar = -1.0f;
							}
							if (scenario == 2 && AIID == e) {
								chanceWar = -1.0f;
							}

							// Vetoed pairs hold a negative chance, which a roll from 0 to 1 never
							// reaches.
							if (Random.Range(0.0f,1.0f) <= chanceWar) {
								// start the war
								StartWar(theWorld[i], theWorld[e]);
							}
						} 

						// a country is gone, remove relations and support
						if (theWorld[i].people == 0 || theWorld[e].people == 0) {
							relations[i,e] = 0.0f;
							relations[e,i] = 0.0f;
							supporting[i,e] = false;
							supporting[e,i] = false;
						}
					}
				}

				// Counts relations of 3 or more held by the player; the achievement fires once ten
				// are reached, outside scenarios 0, 2 and 3.
				if (scenario != 0 && scenario != 2 && scenario != 3 && countGoodRelations >= 10) {
					Social.ReportProgress ("ACHIEVEMENT_ID_GOOD_RELATIONS", 100.0f, (bool success) => {
					});
				}
			}

			// handle Scenario 2 Empire
			if (scenario == 2 && AIAttack == Mathf.Max(UnityEngine.Mathf.RoundToInt(1000 - 19 * Mathf.Pow(AIAgression, 1.2f)), 200)) {
				AIAttack = 0;

				// I'll need a list to memorize possible attack targets
				List<Country> toAttack = new List<Country>();

				for (int j = 0; j < theWorld.Length; j++) {
					foreach (Country target in aiCountries) { 
						// Candidates are living countries within 36 distance units of any empire
						// member that are not yet members and not already attacked by the AI; the
						// Contains check removes duplicates.
						if (distanceMatrix [j, target.ID] < 36 && !aiCountries.Contains (theWorld [j]) && theWorld [j].people > 0 && !toAttack.Contains (theWorld [j]) && !theWorld [j].attackedByAI) {
							toAttack.Add (theWorld [j]);
						}
					}
				}
				
				// pick a random country to attack
				if (toAttack.Count > 0) {
					Country selected = toAttack [UnityEngine.Random.Range (0, toAttack.Count)];
					selected.attackedByAI = true;

					// AI wars use the endless flag, so their lines last up to 99999 ticks.
					StartWar (theWorld[AIID], selected, true);
				}
			}

			if (scenario == 2) {
				// In scenario 2 only conquest matters: the run goes on until allConquered is true.
				riskOfWar = ( ! allConquered );
			}

			if (gameWon) {
				// After a win the loop keeps running, which is what lets Continue resume play.
				riskOfWar = true;
			}
			
			// Test scenario 4 never ends in peace.
			if (!riskOfWar && scenario != 4) {
				// the war is over...
				WorldPeace();
			}

			float waitTime = 0.0f;
			// The tick length comes from a GameSpeed object if the scene has one, else half a
			// second.
			if (GameObject.Find ("GameSpeed") != null) {
				waitTime = GameObject.Find ("GameSpeed").GetComponent<WaitConfig> ().waitTime;
			} else {
				waitTime = 0.5f;
			}

			// Cooldowns and policy buttons update every tick, after the simulation step.
			RunCooldowns ();
			UpdatePoliticOptions ();
			yield return new WaitForSeconds(waitTime);
		} while (riskOfWar && !gameOver);
	}

	/// <summary>
	/// Sorts theWorld by ascending ID with repeated adjacent swaps until a full pass swaps nothing.
	/// </summary>
	void SortWorldByID() {
		
		Country swap;
		
		while (true) {
			
			bool fin = true;
			for (int i = 0; i < theWorld.Length-1; i++) {
				if (theWorld[i].ID > theWorld[i+1].ID) {
					swap = theWorld[i+1];
					theWorld[i+1] = theWorld[i];
					theWorld[i] = swap;
					fin = false;
					i = 0;
				}
			}
			if (fin) {
				break;
			}
		}
	}

	/// <summary>
	/// Ends one war: destroys the line, removes the pair from both countries' war lists, and drops
	/// every supporter of the defender, even if other attackers are still at war with it.
	/// </summary>
	void StopWar(AttackLine which) {
		Destroy(which.gameObject);
		attackLines.Remove(which);
		which.attacked.attackedByPlayer = false;
		which.attacked.attackingCountries.Remove(which.attacker);
		which.attacker.attackedCountries.Remove(which.attacked);

		foreach (Country supports in which.attacked.supportCountries) {
			supporting[supports.ID, which.attacked.ID] = false;
		}
		which.attacked.supportCountries.Clear();
	}

	/// <summary>
	/// Same removal as StopWar for a batch; the list passed in must not be attackLines itself,
	/// since lines are removed from it while this iterates.
	/// </summary>
	void ImmediatePeace(List<AttackLine> war) {
		foreach (AttackLine at in war) {
			Destroy(at.gameObject);
			attackLines.Remove(at);
			at.attacked.attackedByPlayer = false;
			at.attacked.attackingCountries.Remove(at.attacker);
			at.attacker.attackedCountries.Remove(at.attacked);
			
			foreach (Country supports in at.attacked.supportCountries) {
				supporting[supports.ID, at.attacked.ID] = false;
			}
			at.attacked.supportCountries.Clear();
		}
	}

	/// <summary>
	/// Builds a text grid of (n+1)x(n+1) cells, 50 px wide and 21 px tall; row 0 and column 0 hold
	/// names cut to 5 characters, and the panel is then shown far off screen.
	/// </summary>
	void CreateRelationPanel() {
		panelFields = new GameObject[theWorld.Length+1,theWorld.Length+1];
		panelTexts = new Text[theWorld.Length+1,theWorld.Length+1];
		
		// Example: with 10 countries the panel is 550 by 260 px.
		relationPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(theWorld.Length * 50 + 50,theWorld.Length * 21 + 50);
		for (int i = 0; i < theWorld.Length+1; i++) {
			for (int f = 0; f < theWorld.Length+1; f++) {
				panelFields[i,f] = new GameObject("Panel");
				panelFields[i,f].transform.parent = relationPanel.transform;
				panelTexts[i,f] = panelFields[i,f].AddComponent<Text>();
				panelTexts[i,f].font = panelFont;
				panelTexts[i,f].GetComponent<RectTransform>().anchorMin = new Vector2(0f,1f);
				panelTexts[i,f].GetComponent<RectTransform>().anchorMax = new Vector2(0f,1f);
				panelTexts[i,f].GetComponent<RectTransform>().anchoredPosition = new Vector2(i*50 + 50, -f*21 - 50);
			}
		}
		
		for (int i = 1; i <= theWorld.Length; i++) {
			panelTexts[i,0].fontStyle = FontStyle.Bold;
			panelTexts[0,i].fontStyle = FontStyle.Bold;
			
			if (theWorld[i - 1].name.Length > 5) {
				panelTexts[i,0].text = theWorld[i-1].name.Substring(0,5);
				panelTexts[0,i].text = theWorld[i-1].name.Substring(0,5);
			}
			else {
				panelTexts[i,0].text = theWorld[i-1].name;
				panelTexts[0,i].text = theWorld[i-1].name;
			}
		}
		
		(relationPanel.transform.parent).gameObject.SetActive(true);
		(relationPanel.transform.parent).GetComponent<RectTransform>().anchoredPosition = new Vector2(-2000, 289);
	}

	/// <summary>
	/// Records which country's info was opened and closes the other panels, which also turns map
	/// zoom back on.
	/// </summary>
	public void LastCountryShown ( Country which ) {
		lastCountry = which;
		if (playerID == -1) {
			selectTitle.SetActive(false);
		}
		
		politicsPanel.SetActive(false);

		(relationPanel.transform.parent).gameObject.SetActive(false);
		relShown = false;
		newsLogPanel.SetActive(false);
		hintPanel.SetActive(false);

		UnityEngine.GameObject.Find("Main Camera").GetComponent<ZoomMap>().changeActive(true);
	}

	/// <summary>
	/// Reads the column of relations toward which, that is every country's view of it, and hands it
	/// to the panel.
	/// </summary>
	void UpdateRelationPanel( Country which ) {
		float[] rel = new float[theWorld.Length];
		for (int w = 0; w < theWorld.Length; w++) {
			rel[w] = relations[w,which.ID];
		}
		relationPanel.GetComponent<AddCountryRelations>().SetRelations(theWorld, rel);
	}

	/// <summary>
	/// Toggles the relation panel for lastCountry; showing it disables map zoom and hides the
	/// politics, news and hint panels.
	/// </summary>
	public void ShowRelationPanel() {
		if (!relShown) {
			(relationPanel.transform.parent).gameObject.SetActive(true);
			relationsFor.text = "Relations for: " + lastCountry.name;
			UpdateRelationPanel(lastCountry);
			relShown = true;

			UnityEngine.GameObject.Find("Main Camera").GetComponent<ZoomMap>().changeActive(false);

			if (infPanel.activeSelf) {
				// display panel again
				lastCountry.ShowInfo();
			}

			politicsPanel.SetActive(false);
			newsLogPanel.SetActive(false);
			hintPanel.SetActive(false);
		} else {
			(relationPanel.transform.parent).gameObject.SetActive(false);
			relShown = false;

			UnityEngine.GameObject.Find("Main Camera").GetComponent<ZoomMap>().changeActive(true);
		}
	}

	/// <summary>
	/// Confirms the chosen country: swaps the selection UI for the game UI and, when the tutorial
	/// has been seen, starts every country and schedules DelayedStart; LoadGameState also ends
	/// here.
	/// </summary>
	public void CountrySelected() {
		difficultyPanel.SetActive(false);
		warStatus.SetActive(true);
		bottomPanel.SetActive(true);
		selectTitle.SetActive(false);
		selectButton.SetActive(false);
		cancelButton.SetActive(false);

		Analytics.CustomEvent ("countrySelected", new Dictionary<string, object>
                       {
                       });

		if (playerID == -1) {
			SelectedEvent();
		}

		// With the tutorial unseen only the help panel opens and nothing starts; HelpShown sets
		// the flag and calls back in.
		if (PlayerPrefs.GetInt ("tutorial") == 0) {
			helpPanel.SetActive(true);
		} else {
			for (int i = 0; i < theWorld.Length; i++) {
				// In scenario 3 a new game starts the countries only after a name is entered, in
				// CountryNameEntered.
				if (scenario != 3 || gameLoaded) {
					theWorld [i].StartSimulation ();
				}
				if (theWorld[i].isPlayerCountry) {
					playerID = i;
				}
			}
			// Scenario 2: pick the AI empire
			if (scenario == 2) {
				// AI core is either index 1 or 7, rerolled until it differs from the player.
				AIID = Random.Range (0, 2);
				if (AIID == 0) {
					AIID = 1;
				} else {
					AIID = 7;
				}
				while(playerID == AIID) {
					AIID = Random.Range (0, 2);
						if (AIID == 0) {
							AIID = 1;
						} else {
							AIID = 7;
						}
				}
			}

			// Difficulties below MEDIUM keep difModifier at 0, so no extra relation penalty.
			if (theWorld [playerID].difficulty == "MEDIUM") {
				difModifier = 0.2f;
			} else if (theWorld [playerID].difficulty == "HARD") {
				difModifier = 0.5f;
			} else if (theWorld [playerID].difficulty == "VERY HARD") {
				difModifier = 0.75f;
			} else if (theWorld [playerID].difficulty == "IMPOSSIBRU") {
				difModifier = 1.3f;
			}

			lastCountry = theWorld[playerID];
			if (flags != null) {
				foreach (GameObject flag in flags) {
					Destroy(flag);
				}
				flags.Clear();
			}

			if (scenario == 3) {
				if (PlayerPrefs.GetInt ("gamerunning") != 1) {
					// new game
					countryName.SetActive (true);
					countryName.GetComponent<InputField> ().Select ();
					nameEnterShown = true;
				}
				else {
					// continue game
					if (theWorld[playerID].gameObject.transform.childCount < 2) {
						GameObject plate = GameObject.Instantiate(platePrefab) as GameObject;
						plate.transform.SetParent( GameObject.Find("Canvas3D").transform , false);
						plate.transform.position = theWorld[playerID].gameObject.transform.position;
						plate.GetComponentInChildren<Text>().text = theWorld[playerID].name;
					} else {
						theWorld[playerID].gameObject.transform.GetChild(1).gameObject.SetActive(true);
						theWorld[playerID].gameObject.transform.GetComponentInChildren<Text>().text = theWorld[playerID].name;
					}
					Invoke ("DelayedStart", 0.5f);
				}
			} else {
				Invoke ("DelayedStart", 0.5f);
			}
		}
	}

	/// <summary>
	/// Scenario 3 setup after naming: the player becomes a tiny new country of 2 people at peace
	/// with everyone, then all countries start.
	/// </summary>
	public void CountryNameEntered() {
		// The second Text under the input field holds the typed name; an empty name does nothing.
		if (countryName.GetComponentsInChildren<Text>()[1].text != string.Empty) {
			nameEnterShown = false;
			theWorld [playerID].name = countryName.GetComponentsInChildren<Text>()[1].text;
			countryName.GetComponent<InputField> ().interactable = false;
			countryName.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1000,-1000);

			// set relations to player
			for (int t = 0; t < theWorld.Length; t++) {
				// Relations of 3.25 sit above the peace threshold of 3, so no country will start a
				// war with the player.
				relations[playerID,t] = 3.25f;
				relations[t,playerID] = 3.25f;
				peaceTreaty[t,playerID] = true;
				peaceTreaty[playerID,t] = true;
			}

			// scenario 3 values for the player
			theWorld[playerID].politicModifier = 0.0f;
			theWorld[playerID].people = 2; 
			theWorld[playerID].aggro = 0.0f;
			theWorld[playerID].infrastruct = 0.0f;
			theWorld[playerID].targetInfr = 0.0f;
			theWorld[playerID].power = 0.0f;
			theWorld[playerID].powerTarget = 0.0f;
			theWorld[playerID].basePower = 0.0f;
			theWorld[playerID].startHappiness = 100.0f;
			theWorld[playerID].wealth = 100.0f;
			theWorld[playerID].wealthdist = 0.0f;
			theWorld[playerID].stability = 50.0f;
			theWorld[playerID].startPeople = 2;

			if (theWorld[playerID].gameObject.transform.childCount < 2) {
				GameObject plate = GameObject.Instantiate(platePrefab) as GameObject;
				plate.transform.SetParent( GameObject.Find("Canvas3D").transform , false);
				plate.transform.position = theWorld[playerID].gameObject.transform.position;
				plate.GetComponentInChildren<Text>().text = theWorld[playerID].name;
			} else {
				theWorld[playerID].gameObject.transform.GetChild(1).gameObject.SetActive(true);
				theWorld[playerID].gameObject.transform.GetComponentInChildren<Text>().text = theWorld[playerID].name;
			}

			for (int i = 0; i < theWorld.Length; i++) {
				theWorld [i].StartSimulation ();
			}
			Invoke ("DelayedStart", 0.5f);
		}
	}

	/// <summary>
	/// Marks the tutorial as seen, finds the player index and reruns CountrySelected, which now
	/// takes the start path.
	/// </summary>
	public void HelpShown() {
		PlayerPrefs.SetInt ("tutorial", 1);
		
		for (int i = 0; i < theWorld.Length; i++) {
			if (theWorld[i].isPlayerCountry) {
				playerID = i;
			}
		}
		
		CountrySelected ();
	}

	/// <summary>
	/// Toggles the politics panel, closes the relation, news and hint panels, and refreshes button
	/// states at once.
	/// </summary>
	public void ShowPolitics() {
		politicsPanel.SetActive(!politicsPanel.activeSelf);
		relShown = false;
		UnityEngine.GameObject.Find("Main Camera").GetComponent<ZoomMap>().changeActive(true);
		
		(relationPanel.transform.parent).gameObject.SetActive(false);
		if (infPanel.activeSelf) {
			// display panel again
			lastCountry.ShowInfo();
		}

		UpdatePoliticOptions();
		newsLogPanel.SetActive(false);
		hintPanel.SetActive(false);
	}

	/// <summary>
	/// Toggles the news log and closes the other overlays; Update also calls it to close the log on
	/// a click.
	/// </summary>
	public void ShowNewsLog() {
		newsLogPanel.SetActive(!newsLogPanel.activeSelf);
		relShown = false;
		UnityEngine.GameObject.Find("Main Camera").GetComponent<ZoomMap>().changeActive(true);
		
		(relationPanel.transform.parent).gameObject.SetActive(false);
		if (infPanel.activeSelf) {
			// display panel again
			lastCountry.ShowInfo();
		}
		
		politicsPanel.SetActive(false);
		hintPanel.SetActive(false);
	}

	/// <summary>
	/// Toggles the hint panel with a fixed warning text and closes the other overlays.
	/// </summary>
	public void ShowHints() {
		hintPanel.SetActive(!hintPanel.activeSelf);
		hintText.text = "Spoiler Warning! You might ruin the challenge and fun to find out how the simulation works for yourself.";
		relShown = false;
		UnityEngine.GameObject.Find("Main Camera").GetComponent<ZoomMap>().changeActive(true);
		
		(relationPanel.transform.parent).gameObject.SetActive(false);
		if (infPanel.activeSelf) {
			// display panel again
			lastCountry.ShowInfo();
		}
		
		politicsPanel.SetActive(false);
		newsLogPanel.SetActive(false);
	}

	/// <summary>
	/// Enables each affordable option, then disables some again for active effects, weak power and
	/// cooldowns; later checks overwrite the labels of earlier ones.
	/// </summary>
	void UpdatePoliticOptions() {
		if (politicsPanel.activeSelf) {
			for (int i = 0; i < politicCosts.Length; i++) {
				costTexts[i].text = "Cost: " + politicCosts[i];
				if (politicCosts[i] > politics) {
					politicOptions[i].interactable = false;
				} else {
					politicOptions[i].interactable = true;
				}
			}

			// Timed effects show their remaining value instead of a cost.
			if (theWorld[playerID].birthBonus > 0) {
				politicOptions[0].interactable = false;
				costTexts[0].text = "Active: " + theWorld[playerID].birthBonus;
			}
			if (theWorld[playerID].happinessBonus > 0) {
				politicOptions[10].interactable = false;
				costTexts[10].text = "Active: " + theWorld[playerID].happinessBonus;
			}
			if (theWorld[playerID].neutrality > 0) {
				politicOptions[15].interactable = false;
				politicOptions[6].interactable = false;
				costTexts[15].text = "Active: " + theWorld[playerID].neutrality;
				costTexts[6].text = "Neutral";
			}

			// War needs power 20 and the H2O bomb needs power 200.
			if (theWorld[playerID].power < 20.0f) {
				costTexts[6].text = "Weak force";
				politicOptions[6].interactable = false;
			}

			// cooldown
			if (warCooldown > 0) {
				costTexts[6].text = "Cooldown: " + warCooldown;
				politicOptions[6].interactable = false;
			}
			if (maneuverCooldown > 0) {
				costTexts[11].text = "Cooldown: " + maneuverCooldown;
				politicOptions[11].interactable = false;
			}
			if (planetaryCooldown > 0) {
				costTexts[13].text = "Cooldown: " + planetaryCooldown;
				politicOptions[13].interactable = false;
			}
			if (diploCooldown > 0) {
				costTexts[7].text = "Cooldown: " + diploCooldown;
				politicOptions[7].interactable = false;
			}
			if (zombieCooldown > 0) {
				costTexts[16].text = "Cooldown: " + zombieCooldown;
				politicOptions[16].interactable = false;
			}
			if (diseaseCooldown > 0) {
				costTexts[19].text = "Cooldown: " + diseaseCooldown;
				politicOptions[19].interactable = false;
			}
			if (h2oCooldown > 0) {
				costTexts[20].text = "Cooldown: " + h2oCooldown;
				politicOptions[20].interactable = false;
			}
			if (theWorld[playerID].power < 200.0f) {
				costTexts[20].text =  "Weak force";
				politicOptions[20].interactable = false;
			}
			if (guerillaCooldown > 0) {
				costTexts[21].text = "Cooldown: " + guerillaCooldown;
				politicOptions[21].interactable = false;
			}
			if (borderCooldown > 0) {
				costTexts[23].text = "Cooldown: " + borderCooldown;
				politicOptions[23].interactable = false;
			}
		}
	}

	/// <summary>
	/// Counts every cooldown down by one per tick; test scenario 4 clears several of them every
	/// tick.
	/// </summary>
	void RunCooldowns () {
		if (diploCooldown > 0) {
			diploCooldown--;
		}
		if (maneuverCooldown > 0) {
			maneuverCooldown--;
		}
		if (planetaryCooldown > 0) {
			planetaryCooldown--;
		}
		if (warCooldown > 0) {
			warCooldown--;
		}
		if (zombieCooldown > 0) {
			zombieCooldown--;
		}
		if (diseaseCooldown > 0) {
			diseaseCooldown--;
		}
		if (h2oCooldown > 0) {
			h2oCooldown--;
		}
		if (guerillaCooldown > 0) {
			guerillaCooldown--;
		}
		if (borderCooldown > 0) {
			borderCooldown--;
		}

		// TEST MODE!
		if (scenario == 4) {
			diploCooldown = 0;
			maneuverCooldown = 0;
			planetaryCooldown = 0;
			warCooldown = 0;
			h2oCooldown = 0;
		}
	}

	/// <summary>
	/// Runs the policy at index which; immediate ones pay here, targeted ones only set targetAction
	/// and charge when their target method runs.
	/// </summary>
	public void ActivatePolitic( int which ) {
		if (politics >= -politicCosts[which]) {
			Analytics.CustomEvent ("politicsUsed", new Dictionary<string, object>
                       {
                       });

			switch (which) {
			case 0:
				// birth
				precisePolitics -= politicCosts[which];
				theWorld[playerID].birthBonus = 1000;
				scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " pays a reward for every born child.", true); 
				break;
			case 1:
				// army
				precisePolitics -= politicCosts[which];
				theWorld[playerID].power += 30.0f;
				theWorld[playerID].basePower += 30.0f;
				theWorld[playerID].powerPolitics += 300;
				scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " increased military efforts to support armed forces.", true); 
				break;
			case 2:
				// infrastructure
				precisePolitics -= politicCosts[which];
				theWorld[playerID].infrastruct += 10.0f;
				theWorld[playerID].targetInfr += 10.0f;
				scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " invested heavily in infrastructure.", true); 
				break;
			case 3:
				// propaganda
				precisePolitics -= politicCosts[which];
				theWorld[playerID].politicModifier += 0.01f;
				// Propaganda cost grows by half each use; example: 100 → 150 → 225.
				politicCosts[which] = UnityEngine.Mathf.RoundToInt(politicCosts[which] * 1.5f);
				scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + "'s president broadens his influence to make it easier to pass laws.", true);
				break;
			case 4:
				// defense force
				precisePolitics -= politicCosts[which];
				theWorld[playerID].stability += 30.0f;
				scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " reinforces their police to provide stability.", true); 
				break;
			case 5:
				// destruction
				targetAction = 1;
				politicsPanel.SetActive(false);
				selectTargetTxt.SetActive(true);
								break;
			case 6:
				// war
				targetAction = 2;
				selectTargetTxt.SetActive(true);
				politicsPanel.SetActive(false);
				// mark the countries in reach as conquerable
				if (scenario == 2) {
					for (int f = 0; f < theWorld.Length; f++) {
						theWorld[f].conquerable = false;
					}

					for (int t = 0; t < theWorld.Length; t++) {
						for (int e = 0; e < theWorld.Length; e ++) {

							if (theWorld[playerID].militaryAlliance.Contains(theWorld[t]) || t == playerID) {
								if (e != playerID && theWorld[e].people > 0 && theWorld[playerID].power / distanceMatrix[t,e] > 2.5f && !theWorld[playerID].militaryAlliance.Contains(theWorld[e])) {
									theWorld[e].conquerColor = true;
									theWorld[e].conquerable = true;
								} 
							}
						}
					}
				}
				break;
			case 7:
				// diplomacy
				targetAction = 3;
				selectTargetTxt.SetActive(true);
				politicsPanel.SetActive(false);
				break;
			case 8:
				// terrorism
				precisePolitics -= politicCosts[which];
				theWorld[playerID].terror = UnityEngine.Mathf.Max(theWorld[playerID].terror - 5.0f, 0.0f);
				scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " upgraded their surveillance systems to fight terrorism.", true); 
				break;
			case 9:
				// peacefestival
				precisePolitics -= politicCosts[which];
				theWorld[playerID].aggro = UnityEngine.Mathf.Max(theWorld[playerID].aggro - 5.0f, 0.0f);
				scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " hosts a huge national peace festival to reduce increased aggro-levels.", true);
				// Peace festival ends every war the player started, but not wars against the
				// player.
				toDelete.Clear();
				if (theWorld [playerID].attackedCountries.Count > 0) {
					foreach (AttackLine line in attackLines) {
						if (line.attacker == theWorld[playerID]) {
							toDelete.Add(line);
						}
					}
					if (toDelete.Count > 0) {
						ImmediatePeace(toDelete);
					}
				}
				break;
			case 10:
				// soccerCup
				precisePolitics -= politicCosts[which];
				theWorld[playerID].happinessBonus = theWorld[playerID].happinessBonus + 1000;
				scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " makes its people happy by hosting the Earth Soccer Cup " + currentYear + ".", true); 
				break;
			case 11:
				// maneuvre
				targetAction = 4;
				selectTargetTxt.SetActive(true);
				politicsPanel.SetActive(false);
				break;
			case 12:
				// blame for weapons of mass destruction
				targetAction = 5;
				selectTargetTxt.SetActive(true);
				politicsPanel.SetActive(false);
				break;
			case 13:
				// planetary laser
				targetAction = 6;
				selectTargetTxt.SetActive(true);
				politicsPanel.SetActive(false);
				break;
			case 14:
				// welfare
				precisePolitics -= politicCosts[which];
				theWorld[playerID].wealthdist = theWorld[playerID].wealthdist + 0.5f;
				politicCosts[which] = UnityEngine.Mathf.RoundToInt(politicCosts[which] * 1.5f);
				scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " starts a welfare program to fight wealth inequality.", true); 
				break;
			case 15:
				// neutrality
				precisePolitics -= politicCosts[which];
				// Neutrality lasts 1000 ticks plus the skill bonus, doubles in cost, and ends
				// every war on either side.
				theWorld[playerID].neutrality = 1000 + neutralitySkill;
				politicCosts[which] *= 2;
				scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " declares itself neutral in any conflict and demands instant cease-fire.", true); 
				toDelete.Clear();
				if (theWorld [playerID].attackedCountries.Count > 0 || theWorld[playerID].attackingCountries.Count > 0) {
					foreach (AttackLine line in attackLines) {
						if (line.attacker == theWorld[playerID] || line.attacked == theWorld[playerID]) {
							toDelete.Add(line);
						}
					}
					if (toDelete.Count > 0) {
						ImmediatePeace(toDelete);
					}
				}
				break;
			case 16:
				// infect
				targetAction = 7;
				selectTargetTxt.SetActive(true);
				politicsPanel.SetActive(false);
				break;
			case 17:
				// zombiesquad
				int massacre = Mathf.Min(theWorld[playerID].zombies, UnityEngine.Random.Range(900, 1600));
				theWorld [playerID].zombies -= massacre;
				precisePolitics -= politicCosts[which];
				scrollTextObj.GetComponent<ScrollText>().AttachText("The anti-zombie squads in " + theWorld[playerID].name + " killed " + massacre + " zombies.", true); 
				politicCosts[which] = UnityEngine.Mathf.RoundToInt(politicCosts[which] * 1.5f);
				break;
			case 18:
				// zombiebomber
				targetAction = 8;
				selectTargetTxt.SetActive(true);
				politicsPanel.SetActive(false);
				break;
			case 19:
				// disease
				targetAction = 9;
				selectTargetTxt.SetActive(true);
				politicsPanel.SetActive(false);
				break;
			case 20:
				// h2o
				targetAction = 10;
				selectTargetTxt.SetActive(true);
				politicsPanel.SetActive(false);
				break;
			case 21:
				// guerrilla
				targetAction = 11;
				selectTargetTxt.SetActive(true);
				politicsPanel.SetActive(false);
				break;
			case 22:
				// deterrence
				targetAction = 12;
				selectTargetTxt.SetActive(true);
				politicsPanel.SetActive(false);
				break;
			case 23:
				// open borders
				targetAction = 13;
				selectTargetTxt.SetActive(true);
				politicsPanel.SetActive(false);
				break;
			case 24:
				// change country
				targetAction = 14;
				selectTargetTxt.SetActive(true);
				politicsPanel.SetActive(false);
				break;
			case 25:
				// test
				precisePolitics += 1000;
				break;
			}
		}
		// Re-rounds after every change so the buttons update at once.
		politics = UnityEngine.Mathf.RoundToInt (precisePolitics);
		UpdatePoliticOptions();
	}

	/// <summary>
	/// Open-borders target action: pays cost 23, adds 20 * sqrt(target people) to the player and
	/// removes far fewer from the target.
	/// </summary>
	public void OpenBorders( Country who) {
		precisePolitics -= politicCosts[23];
		targetAction = 0;
		selectTargetTxt.SetActive(false);

		// Example: a target of 4,000,000 people gives the player 40,000, while the target loses
		// only round(0.02 * 4,000,000^0.3) ≈ 2.
		theWorld[playerID].people = theWorld[playerID].people + Mathf.RoundToInt(20.0f * Mathf.Pow((float)who.people,0.5f));
		if (Mathf.RoundToInt(20.0f * Mathf.Pow((float)who.people,0.5f)) > 500000) {
			Social.ReportProgress ("ACHIEVEMENT_ID_OPEN_BORDERS", 100.0f, (bool success) => {
			});
		}
		who.people = who.people - Mathf.RoundToInt(0.02f * Mathf.Pow((float)who.people,0.3f));

		relations[playerID,who.ID] += 0.2f;
		relations[who.ID,playerID] = relations[playerID,who.ID] + 0.2f;

		// Cooldown uses the current base and the base then doubles: 150, then 300.
		borderCooldown = Mathf.RoundToInt(borderCDBase * reduceCooldownSkill);
		borderCDBase = Mathf.RoundToInt(2.0f * borderCDBase);

		scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " opened its borders to " + who.name + " allowing people to enter the country.", true); 
	}

	/// <summary>
	/// Nuclear strike on who; a null attacker means the player, which pays the cost and adds an
	/// extra 1 to 5 million casualties before the common 300,000 to 1,500,000.
	/// </summary>
	public void NukeCountry(Country who, Country attacker) {
		if (attacker == null) {
			// the player launches the nuke
			attacker = theWorld [playerID];

			targetAction = 0;
			precisePolitics -= politicCosts[5];
			selectTargetTxt.SetActive(false);
			who.people -= UnityEngine.Random.Range(1000000,5000000);
			if (who.people < 0) {
				who.people = 0;
			}
		}

		if (scenario != 1) {
			if (attacker.ID == playerID || who.ID == playerID) {
				scrollTextObj.GetComponent<ScrollText> ().AttachText (attacker.name + " launched a Nuclear Attack on " + who.name + ".", true);
			} else {
				scrollTextObj.GetComponent<ScrollText> ().AttachText (attacker.name + " launched a Nuclear Attack on " + who.name + ".", false);
			}
		}
		GameObject nuke = GameObject.Instantiate (nukePrefab) as GameObject;
		nuke.transform.position = new Vector3 (who.transform.position.x, who.transform.position.y, -1);
		
		who.people -= UnityEngine.Random.Range(300000,1500000);
		if (who.people < 0) {
			who.people = 0;
		}

		// The world turns against any non-player attacker; the player avoids this with the skill
		// or in scenario 1, and scenario 1 also raises no aggro.
		if ((!attacker.isPlayerCountry) || (!nukeRelSkill && scenario != 1)) {
			// the world turns against the attacker
			for (int t = 0; t < theWorld.Length; t++) {
				relations[attacker.ID,t] = Mathf.Max(relations[attacker.ID,t] - 1.0f, -3.0f);
				relations[t,attacker.ID] = Mathf.Max(relations[t,attacker.ID] - 1.0f, -3.0f);
			
				if (scenario != 1 && theWorld[t].people > 0) {
					theWorld[t].aggro = theWorld[t].aggro + 1.0f;
				}
			}
		}
	}

	/// <summary>
	/// Public entry for war; a null attacker means the player and is refused against an ally or a
	/// country already under attack.
	/// </summary>
	public void StartWar( Country attacker, Country defender ) {
		if (scenario == 2 && attacker == null) {
			defender.attackedByPlayer = true;
			for (int f = 0; f < theWorld.Length; f++) {
				theWorld[f].conquerColor = false;
			}
		}

		if ( (attacker == null) && theWorld[playerID].militaryAlliance.Contains(defender) ) {
			targetAction = 0;
			selectTargetTxt.SetActive(false);
			scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " assured a misunderstanding. It's not going to attack " + defender.name + ".", true);
		}
		else if ( (attacker == null) && theWorld[playerID].attackedCountries.Contains(defender) || defender.people <= 0 ) {
			targetAction = 0;
			selectTargetTxt.SetActive(false);
			scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " assured a misunderstanding. It's not going to attack " + defender.name + ".", true);
		}
		else {
			StartWar( attacker, defender, false);
		}
	}

	/// <summary>
	/// Records the war in both countries, lowers relations, rolls support for the defender and
	/// draws an AttackLine whose length sets the war duration.
	/// </summary>
	void StartWar( Country attacker, Country defender, bool endless) {
		bool byPlayer = false;
		if (attacker == null) {
			selectTargetTxt.SetActive(false);
			attacker = theWorld[playerID];
			targetAction = 0;
			byPlayer = true;
			if (attacker.ID == playerID || defender.ID == playerID) {
				scrollTextObj.GetComponent<ScrollText> ().AttachText (attacker.name + " declares war on " + defender.name + ".", true);
			} else {
				scrollTextObj.GetComponent<ScrollText> ().AttachText (attacker.name + " declares war on " + defender.name + ".", false);
			}
			precisePolitics -= politicCosts[6];
			// Example: base 50 with factor 0.8 gives 40 ticks of cooldown, after which the base
			// grows to 75, except in scenarios 1 and 2.
			warCooldown = Mathf.RoundToInt(warCDBase * reduceCooldownSkill);
			if (scenario != 1 && scenario != 2) {
				warCDBase = Mathf.RoundToInt(1.5f * warCDBase);
			}
		} 

		attacker.attackedCountries.Add(defender);
		defender.attackingCountries.Add(attacker);
		
		relations[attacker.ID,defender.ID] -= Random.Range(0.2f,0.7f);
		// A drop below -1 snaps straight to the floor of -3.
		if (relations[attacker.ID,defender.ID] < -1.0f) {
			relations[attacker.ID,defender.ID] = -3.0f;
		}
		relations[defender.ID,attacker.ID] = relations[attacker.ID,defender.ID];

		// nearby friendly countries may support the defender
		for (int i = 0; i < theWorld.Length; i++) {

			// Countries within 180 units with relation above -0.25 toward the defender and power
			// above 20 may help; example: relation 3 gives a chance of 0.217.
			if (relations[defender.ID,i] > -0.25f && distanceMatrix[defender.ID,i] < 180f && theWorld[i].power > 20.0f && !theWorld[i].attackingCountries.Contains(defender)) {
				float supportChance = relations[defender.ID,i] / 15f + 0.017f;
				if (UnityEngine.Random.Range(0.0f,1.0f) < supportChance) {
					// this country supports the defender
					defender.supportCountries.Add( theWorld[i] );
					supporting[i,defender.ID] = true;
				}
			}
		}

		
		GameObject g = new GameObject("Line");
		
		AttackLine line = g.AddComponent<AttackLine>();
		if (!byPlayer) {
			// Lengths in ticks: AI wars 50 to 699, empire wars up to 99998, player wars 200 to
			// 699.
			if (endless) {
				// practically endless
				line.DrawLine(attacker, defender, UnityEngine.Random.Range(50, 99999));
			} else {
				line.DrawLine(attacker, defender, UnityEngine.Random.Range(50, 700));
			}
		} else {
			line.DrawLine(attacker, defender, UnityEngine.Random.Range(200, 700));
		}
		attackLines.Add(line);
	}

	/// <summary>
	/// Diplomacy toward target; the cost and cooldown apply only when relations are below 5.
	/// </summary>
	public void Diplomacy(Country target) {
		selectTargetTxt.SetActive(false);
		if (relations [theWorld [playerID].ID, target.ID] < 5.0f) {

			if (scenario == 1) {
				// Scenario 1 turns the target into a full ally at once, and North Korea refuses
				// it.
				if (target.name != "North Korea") {
					// NK join is something special
					relations [target.ID, theWorld [playerID].ID] = 5.0f;
					relations [theWorld [playerID].ID, target.ID] = relations [target.ID, theWorld [playerID].ID];
					theWorld [playerID].militaryAlliance.Add (target);
					scrollTextObj.GetComponent<ScrollText> ().AttachText (target.name + " joined " + theWorld [playerID].name + " in a military alliance.", true);

					diploCooldown = Mathf.RoundToInt (1000f * reduceCooldownSkill);

					precisePolitics -= politicCosts[7];

					nrOfFriends++;
					if (nrOfFriends == 5) {
						Social.ReportProgress (
							"ACHIEVEMENT_ID_FIVE_ALLIES", 100.0f, (bool success) => {
							});
					}
				} else {
					scrollTextObj.GetComponent<ScrollText> ().AttachText ("Kim Jong refuses to receive diplomats from " + theWorld [playerID].name + ".", true);
				}
			} else {
				// normal
				scrollTextObj.GetComponent<ScrollText> ().AttachText ("The president of " + theWorld [playerID].name + " visits " + target.name + " to improve relations." , true);
				// Normal diplomacy raises relations by 2 plus the skill, capped at 5; example: -1
				// with skill 1 becomes 2.
				relations [target.ID, theWorld [playerID].ID] = UnityEngine.Mathf.Min (relations [target.ID, theWorld [playerID].ID] + 2.0f + diplomacySkill, 5.0f);
				relations [theWorld [playerID].ID, target.ID] = relations [target.ID, theWorld [playerID].ID];

				diploCooldown = Mathf.RoundToInt (500f * reduceCooldownSkill);

				precisePolitics -= politicCosts [7];
			}
		} else {
			scrollTextObj.GetComponent<ScrollText>().AttachText(target.name + " and " + theWorld[playerID].name + " already have a fully developed relationship.", true);
		}
		
		targetAction = 0;
	}

	public void StartManeuver(Country target) {
		selectTargetTxt.SetActive(false);
		scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " started a military maneuver near " + target.name + " provoking aggro.", true);
		targetAction = 0;
		// Maneuver adds 5 aggro to the target (max 20) and resets its months since war.
		target.aggro = UnityEngine.Mathf.Min(target.aggro+5.0f,20);
		target.monthSinceWar = 0;
		precisePolitics -= politicCosts[11];
		maneuverCooldown = Mathf.RoundToInt(manCDBase * reduceCooldownSkill);
		manCDBase = Mathf.RoundToInt(1.5f * manCDBase);
	}

	public void BlameCountry(Country target) {
		selectTargetTxt.SetActive(false);
		scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " claims that " + target.name + " is developing weapons of mass-destruction.", true);
		targetAction = 0;
		precisePolitics -= politicCosts[12];
		// Every third country lowers its relation with the target by 1, floored at -3 and
		// mirrored.
		for (int i = 0; i < theWorld.Length; i++) {
			if (i != playerID && i != target.ID) {
				relations[i,target.ID] = Mathf.Max(relations[i,target.ID] - 1.0f, -3.0f);
				relations[target.ID,i] = relations[i,target.ID];
			}
		}
	}

	/// <summary>
	/// Laser kills 1 to 15 million (never more than the target has) and shows the explosion 1.5 s
	/// later through PlanetExplosion.
	/// </summary>
	public void PlanetaryLaser(Country target) {
		planetTarget.SetActive(true);
		planetTarget.transform.position = target.gameObject.transform.position;
		selectTargetTxt.SetActive(false);
		targetAction = 0;
		precisePolitics -= politicCosts[13];
		int killed = UnityEngine.Random.Range(1000000,15000000);
		killed = Mathf.RoundToInt(Mathf.Min(killed,target.people));
		target.people = Mathf.RoundToInt(Mathf.Max(target.people - killed, 0));
		if (target.people == 0) {
			Social.ReportProgress (
				"ACHIEVEMENT_ID_LASER_WIPEOUT", 100.0f, (bool success) => {
				});
		}
		scrollTextObj.GetComponent<ScrollText>().AttachText("A devastating beam of light hits " + target.name + " killing " + killed.ToString("N0") + " people.", true);
		planetaryCooldown = Mathf.RoundToInt(planCDBase * reduceCooldownSkill);
		planCDBase = Mathf.RoundToInt(1.5f * planCDBase);

		Invoke ("PlanetExplosion",1.5f);
	}
	
	/// <summary>
	/// Plays the delayed explosion at the marker PlanetaryLaser placed and hides the marker.
	/// </summary>
	void PlanetExplosion() {
		GameObject expl = GameObject.Instantiate (planetPrefab) as GameObject;
		expl.transform.position = planetTarget.transform.position;

		planetTarget.SetActive(false);
	}

	/// <summary>
	/// Seeds 800 to 1199 zombies and hides the infect option for the rest of the game; infectedUsed
	/// is saved.
	/// </summary>
	public void InfectCountry(Country target) {
		selectTargetTxt.SetActive(false);
		scrollTextObj.GetComponent<ScrollText>().AttachText("Conspiracy theorists claim that a virus escaped in " + target.name + " turning people to zombies.", true);
		target.zombies += UnityEngine.Random.Range(800,1200);
		infectedUsed = true;
		zombiePolitic.SetActive(false);
		precisePolitics -= politicCosts[16];
		targetAction = 0;
	}

	public void ZombieBomber(Country target) {
		selectTargetTxt.SetActive(false);
		// Bombing halves the target's zombies; example: 60,000 becomes 30,000, enough for the
		// achievement.
		int killed = Mathf.RoundToInt(0.5f * target.zombies);
		if (killed >= 25000) {
			Social.ReportProgress (
				"ACHIEVEMENT_ID_ZOMBIE_BOMBER", 100.0f, (bool success) => {
				});
		}
		target.zombies -= killed;
		scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " bombs " + killed + " zombies in " + target.name + ".", true);
		targetAction = 0;
		precisePolitics -= politicCosts[18];
	}

	public void SpreadDisease(Country target) {
		selectTargetTxt.SetActive(false);
		// Disease multiplies zombies by 1.5 and adds no zombies where there are none.
		target.zombies = Mathf.RoundToInt(target.zombies * 1.5f);
		scrollTextObj.GetComponent<ScrollText>().AttachText("As the disease spreads the number of zombies in " + target.name + " rises to " + target.zombies + ".", true);
		targetAction = 0;
		precisePolitics -= politicCosts[19];
		diseaseCooldown = Mathf.RoundToInt(diseaseCDBase * reduceCooldownSkill);
		diseaseCDBase = Mathf.RoundToInt(1.5f * diseaseCDBase);
	}

	public void H2OBomb(Country target) {
		selectTargetTxt.SetActive(false);
		// The H2O bomb kills 50 to 150 million, clamped to the target's people, with a fixed
		// 800-tick base cooldown.
		long killed = UnityEngine.Random.Range(50000000,150000000);
		killed = Mathf.RoundToInt(Mathf.Min(killed,target.people));
		target.people = (long) Mathf.Round(Mathf.Max(target.people - killed, 0));
		if (target.people == 0 && target.name == "North Korea") {
			Social.ReportProgress (
				"ACHIEVEMENT_ID_H2O_NORTH", 100.0f, (bool success) => {
				});
		}
		scrollTextObj.GetComponent<ScrollText>().AttachText("A 50 megaton thermonuclear explosion killed " + killed.ToString("N0") + " people in " + target.name + ".", true);
		targetAction = 0;
		precisePolitics -= politicCosts[20];
		h2oCooldown = Mathf.RoundToInt(800.0f * reduceCooldownSkill);

		GameObject nuke = GameObject.Instantiate (nukePrefab) as GameObject;
		nuke.transform.localScale = 2.0f * nuke.transform.localScale;
		nuke.transform.position = new Vector3(target.gameObject.transform.position.x, target.gameObject.transform.position.y, -1);
	}

	public void Guerilla(Country target) {
		selectTargetTxt.SetActive(false);
		// Resistance support makes the target 50% harder to conquer; Deterrence below halves the
		// requirement.
		target.cpNeeded = Mathf.RoundToInt(target.cpNeeded * 1.5f);
		scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " supports the Resistance troops in " + target.name + ".", true);
		targetAction = 0;
		precisePolitics -= politicCosts[21];
		guerillaCooldown = 2000;
	}

	public void Deterrence(Country target) {
		selectTargetTxt.SetActive(false);
		target.cpNeeded = Mathf.RoundToInt(target.cpNeeded * 0.5f);
		scrollTextObj.GetComponent<ScrollText>().AttachText(theWorld[playerID].name + " threatens " + target.name + " to weaken their resistance.", true);
		targetAction = 0;
		precisePolitics -= politicCosts[22];
		// Deterrence cost rises by 20% each use.
		politicCosts[22] = Mathf.RoundToInt(politicCosts[22] * 1.2f);
	}

	/// <summary>
	/// Moves player control to target by swapping the isPlayerCountry flags and playerID.
	/// </summary>
	public void ChangeCountry(Country target) {
		selectTargetTxt.SetActive(false);
		scrollTextObj.GetComponent<ScrollText>().AttachText("Rumors say the government of " + target.name + " now stands under the influence of the Illuminati.", true);
		
		theWorld[playerID].isPlayerCountry = false;
		playerID = target.ID;
		theWorld[playerID].isPlayerCountry = true;

		targetAction = 0;
	}

	public void OpenPlayerCountry() {
		theWorld[playerID].ShowInfo ();
	}

	/// <summary>
	/// Drops a pending target action and the scenario 2 conquest highlighting.
	/// </summary>
	public void CancelTarget() {
		targetAction = 0;
		selectTargetTxt.SetActive(false);
		
		if (scenario == 2) {
			for (int f = 0; f < theWorld.Length; f++) {
				theWorld[f].conquerColor = false;
			}
		}
	}

	/// <summary>
	/// Leaves the intro: targetAction moves from -1 to 0 and the selection title is shown.
	/// </summary>
	public void StartGame() {
		targetAction = 0;
		selectTitle.SetActive(true);
		introPanel.SetActive(false);
	}

	/// <summary>
	/// Restores a saved run into the fields and countries, then goes through CountrySelected with
	/// gameLoaded set.
	/// </summary>
	void LoadGameState() {		
		saveFile.Load ();
		foreach (Country c in theWorld) {
			c.LoadData(saveFile);
		}

		targetAction = 0;

		// The matrices are taken from the save object as they are, not copied element by element.
		relations = saveFile.relations;
		precisePolitics = saveFile.precisePolitics;

		currentYear = saveFile.currentYear;
		currentMonth = saveFile.currentMonth;
		delayYearMonth = saveFile.delayYearMonth;

		supporting = saveFile.supporting;
		peaceTreaty = saveFile.peaceTreaty;


		// other eventish stuff
		currentRank = saveFile.currentRank;
		politicCosts = saveFile.politicCosts;

		warCooldown = saveFile.warCooldown;
		warCDBase = saveFile.warCDBase;

		maneuverCooldown = saveFile.maneuverCooldown;
		manCDBase = saveFile.manCDBase;

		planetaryCooldown = saveFile.planetaryCooldown;
		planCDBase = saveFile.planCDBase;

		diploCooldown = saveFile.diploCooldown;
		zombieCooldown = saveFile.zombieCooldown;

		diseaseCooldown = saveFile.diseaseCooldown;
		diseaseCDBase = saveFile.diseaseCDBase;
		h2oCooldown = saveFile.h2oCooldown;
		guerillaCooldown = saveFile.guerillaCooldown;

		newInfection = saveFile.newInfection;
		nrOfFriends = saveFile.nrOfFriends;

		AIID = saveFile.AIID;
		AIAttack = saveFile.AIAttack;
		AIAgression = saveFile.AIAgression;

		playerID = saveFile.playerID;

		borderCooldown = saveFile.borderCooldown;
		borderCDBase = saveFile.borderCDBase;

		if (saveFile.infectionUsed) {
			zombiePolitic.SetActive(false);
		}

		// Saved IDs index theWorld directly, which relies on the sort by ID done in Start.
		for (int t = 0; t < saveFile.aiCountriesID.Length; t++) {
			aiCountries.Add(theWorld[saveFile.aiCountriesID[t]]);
		}
		for (int t = 0; t < saveFile.playerAlliesID.Length; t++) {
			theWorld[playerID].militaryAlliance.Add( theWorld[saveFile.playerAlliesID[t]]);
		}
		// gameLoaded must be set before CountrySelected so that scenario 3 starts its countries at
		// once.
		gameLoaded = true;
		CountrySelected ();

		introPanel.SetActive(false);
	}

	/// <summary>
	/// Writes each country and every field that LoadGameState reads back into saveFile and saves
	/// it; called on pause and on quit.
	/// </summary>
	void SaveGameState() {
		foreach (Country c in theWorld) {
			c.SaveData(saveFile);
		}

		saveFile.playerID = playerID;

		saveFile.relations = relations;
		saveFile.precisePolitics = precisePolitics;

		saveFile.currentYear = currentYear;
		saveFile.currentMonth = currentMonth;
		saveFile.delayYearMonth = delayYearMonth;

		saveFile.supporting = supporting;
		saveFile.peaceTreaty = peaceTreaty;
	
		// other eventish stuff
		saveFile.currentRank = currentRank;
		saveFile.politicCosts = politicCosts;
		
		saveFile.warCooldown = warCooldown;
		saveFile.warCDBase = warCDBase;
		
		saveFile.maneuverCooldown = maneuverCooldown;
		saveFile.manCDBase = manCDBase;
		
		saveFile.planetaryCooldown = planetaryCooldown;
		saveFile.planCDBase = planCDBase;
		
		saveFile.diploCooldown = diploCooldown;
		saveFile.zombieCooldown = zombieCooldown;
		
		saveFile.diseaseCooldown = diseaseCooldown;
		saveFile.diseaseCDBase = diseaseCDBase;
		saveFile.h2oCooldown = h2oCooldown;
		saveFile.guerillaCooldown = guerillaCooldown;
		
		saveFile.newInfection = newInfection;
		saveFile.nrOfFriends = nrOfFriends;
		
		saveFile.AIID = AIID;
		saveFile.AIAttack = AIAttack;
		saveFile.AIAgression = AIAgression;
		
		saveFile.infectionUsed = infectedUsed;

		saveFile.borderCooldown = borderCooldown;
		saveFile.borderCDBase = borderCDBase;

		// Lists are saved as arrays of country IDs, rebuilt against theWorld on load.
		saveFile.aiCountriesID = new int[aiCountries.Count];
		for (int t = 0; t < aiCountries.Count; t++) {
			saveFile.aiCountriesID[t] = aiCountries[t].ID;
		}

		// Reads theWorld[playerID], so it runs with a selected player index.
		saveFile.playerAlliesID = new int[theWorld[playerID].militaryAlliance.Count];
		for (int t = 0; t < theWorld[playerID].militaryAlliance.Count; t++) {
			saveFile.playerAlliesID[t] = theWorld[playerID].militaryAlliance[t].ID;
		}



		saveFile.Save ();
	}	

	/// <summary>
	/// Saves only when the app is paused, not when it resumes.
	/// </summary>
	void OnApplicationPause(bool isPaused) {
		// save the game!
		if (isPaused) {
			SaveGameState();
		}
	}

	void OnApplicationQuit() {
		SaveGameState();
	}

	/// <summary>
	/// A left click in the area above 115/600 of the screen height closes an open news log through
	/// its toggle.
	/// </summary>
	void Update() {
		if(Input.GetMouseButtonDown(0)) {
			if(Input.mousePosition.y > 115.0f * Screen.height / 600.0f && newsLogPanel.activeSelf) {
				ShowNewsLog(); 
			}
		}
	}
}
