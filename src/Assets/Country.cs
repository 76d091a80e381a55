/*
 * Simulates one country on a map button, using stats read from a CSV balancing table and advanced
 * by a timed coroutine. Start loads the country's row, applies scenario-specific overrides and
 * subscribes to CheckWars.SelectedEvent, so the country whose info panel is open becomes the
 * player's when that event fires. StartSimulation launches CalculateTrendValues, which runs once
 * per wait interval until the country dies or the simulation flag is cleared. Each pass updates
 * happiness, stability, population, wealth, power, infrastructure, terror and zombies, recolors
 * the button, and reports defeat to CheckWars. ShowInfo routes clicks either to the info panel or
 * to the CheckWars action currently selected, and SaveData/LoadData copy state to and from a Data
 * slot indexed by ID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;


public class Country : MonoBehaviour {

	/// <summary>
	/// Selects the CSV data row (row ID+1, since row 0 is skipped) and the slot in
	/// Data.allCountries used by SaveData and LoadData.
	/// </summary>
	public int ID;
	public string name;
	public float power;
	/// <summary>
	/// Each start value is loaded from the CSV in Start; the matching trend is added to the live
	/// value on every simulation tick.
	/// </summary>
	private float startPower;
	private float powerTrend;
	public float powerTarget;

	public float defenseBudget;
	public float stability;
	private float startStability;
	private float stabilityTrend;
	public float wealth;
	private float startWealth;
	private float wealthTrend;
	public float aggro;
	private float startAggro;
	private float aggroTrend;
	public float happiness;
	/// <summary>
	/// Not a fixed start value: it forms the base of happiness on every tick and drifts by ±0.06
	/// per tick, or drops by 5 while wealth is below 5.
	/// </summary>
	public float startHappiness;
	private float happinessTrend;
	public float wealthdist;
	private float startDist;
	private float wealthdistTrend;
	public long people;
	public long startPeople;
	private int birthRate;
	public float infrastruct;
	private float startInfr;
	private float infraTrend;
	public float targetInfr;

	public float terrainDef;
	public float terror;
	/// <summary>
	/// Counts ticks while terror stays above zero, because it is reset whenever terror is exactly
	/// 0; after 500 such ticks terror decays faster.
	/// </summary>
	public float noTerrorInCountry;
	public bool isPlayerCountry;
	public float politicModifier;
	public string difficulty;
	/// <summary>
	/// birthBonus, happinessBonus, powerPolitics and neutrality are countdowns that the simulation
	/// loop decrements by one on each tick while they are positive.
	/// </summary>
	public int birthBonus;
	public int happinessBonus;


	public List<Country> attackingCountries;
	public List<Country> attackedCountries;
	public List<Country> supportCountries;
	public List<Country> militaryAlliance;
	private string[,] csvGrid;
	private bool isShown;
	public int monthSinceWar;
	private bool died;
	private float income;
	private float upkeep;
	private int yearOfDeath;

	public bool civilWar;
	public int powerPolitics;
	/// <summary>
	/// While positive, the player's button is shown yellow instead of blue.
	/// </summary>
	public int neutrality;
	private int skillPop;
	private bool simRunning;

	public GameObject infoDisplay;
	public TextAsset balancing;

	public int zombies;
	private int scenario;


	public float basePower;

	//for conquest
	public int conquestPointsPlayer;
	public int conquestPointsAI;
	public int cpNeeded;
	public bool conquerColor;
	public bool conquerable;
	public int conquered;//0= Not attacked, 1 = Attacked by player, 2 = Attacked by AI, 3 = Defeated
	public bool attackedByPlayer;
	public bool attackedByAI;
	public bool AIMainCountry;

	ColorBlock myColor;

	bool checkedAchiev;

	// Use this for initialization
	void Start ()
	{

		// Copies the button's ColorBlock once; every later recolor edits this copy and reassigns
		// it, because ColorBlock is a struct.
		myColor = GetComponentInChildren<Button> ().colors;
		myColor.normalColor = Color.white;
		GetComponentInChildren<Button> ().colors = myColor;
		conquerable = false;
		AIMainCountry = false;
		attackedByAI = false;
		attackedByPlayer = false;
		conquered = 0;
		conquerColor = false;
		scenario = PlayerPrefs.GetInt("scenario");
		powerPolitics = 0;
		birthBonus = 0;
		politicModifier = 1f; 

		defenseBudget = 0f;
		isPlayerCountry = false;
		isShown = false;
		monthSinceWar = 0;
		died = false;
		income = 0f;
		upkeep = 0f;
		yearOfDeath = 0;
		zombies = 0;
		conquestPointsAI = 0;
		conquestPointsPlayer = 0;
		civilWar = false;
		simRunning = false;
		// Extra population added only to the country the player picks: 3,000,000 per point of the
		// stored skill value.
		skillPop = 3000000 * PlayerPrefs.GetInt ("skill1");
		attackingCountries = new List<Country> ();
		attackedCountries = new List<Country> ();
		supportCountries = new List<Country> ();
		CSVReader theCSV = new CSVReader ();
		// The grid is indexed [column, row]. Columns 0–11, 13 and 15–19 are read below; columns 12
		// and 14 are not used.
		csvGrid = theCSV.SplitCsvGrid (balancing.text);

		name = csvGrid[0, ID+1];
		startPower = float.Parse(csvGrid[1, ID+1], CultureInfo.InvariantCulture);
		power = startPower;
		powerTrend = float.Parse(csvGrid[2, ID+1], CultureInfo.InvariantCulture);
		powerTarget = startPower;
		basePower = power;
		startStability = float.Parse(csvGrid[3, ID+1], CultureInfo.InvariantCulture);
		stability = startStability;
		stabilityTrend = float.Parse(csvGrid[4, ID+1], CultureInfo.InvariantCulture);
		startWealth = float.Parse(csvGrid[5, ID+1], CultureInfo.InvariantCulture);
		wealth = startWealth;
		wealthTrend = float.Parse(csvGrid[6, ID+1], CultureInfo.InvariantCulture);
		startAggro = float.Parse(csvGrid[7, ID+1], CultureInfo.InvariantCulture);
		aggro = startAggro;
		aggroTrend = float.Parse(csvGrid[8, ID+1], CultureInfo.InvariantCulture);
		startHappiness = float.Parse(csvGrid[9, ID+1], CultureInfo.InvariantCulture);
		happinessTrend = float.Parse(csvGrid[10, ID+1], CultureInfo.InvariantCulture);
		startDist = float.Parse(csvGrid[11, ID+1], CultureInfo.InvariantCulture);
		wealthdist = startDist;
		// Population is parsed as an int before being stored in the long field, so the CSV value
		// must fit in int range.
		people = int.Parse(csvGrid[13, ID+1]);
		startPeople = people;
		// The initial birth rate is a random per-tick change of at most ±0.001% of the population,
		// e.g. up to ±500 for 50,000,000 people.
		birthRate = Mathf.RoundToInt(people * Random.Range (-.00001f, .00001f));
		startInfr = float.Parse(csvGrid[15, ID+1], CultureInfo.InvariantCulture);
		infraTrend = float.Parse(csvGrid[16, ID+1], CultureInfo.InvariantCulture);
		terrainDef = float.Parse(csvGrid[17, ID+1], CultureInfo.InvariantCulture);
		difficulty = csvGrid [18, ID + 1];

		// Scenario 1 raises the displayed difficulty so that no country in it reads easier than
		// MEDIUM.
		if (scenario == 1) {
			if (difficulty == "VERY EASY" || difficulty == "EASY") {
				difficulty = "MEDIUM";
			}
		}
		politicModifier = float.Parse (csvGrid [19, ID + 1], CultureInfo.InvariantCulture);

		infrastruct = startInfr;
		targetInfr = startInfr;
		terror = 0f;

		if (scenario == 2) {
			// Conquest points needed grow with button area, power and terrain. Example: a 100×50
			// button (5000^0.7 ≈ 388), power 35 ((50)^0.9 ≈ 33.8) and terrainDef 1 give
			// 388·33.8/600 + 260 ≈ 282.
			cpNeeded = Mathf.RoundToInt (Mathf.Pow (gameObject.GetComponent<RectTransform> ().sizeDelta.x * gameObject.GetComponent<RectTransform> ().sizeDelta.y, .70f) * Mathf.Pow (power + 15f, .9f) * Mathf.Pow (terrainDef, 1.29f) / 600f + 260);
		}

		// In scenario 1 the country named here gets fixed, very high stats; the simulation loop
		// pins its power again on every tick.
		if (scenario == 1 && name == "North Korea") {
			people = 1000000000;
			infrastruct = 500f;
			targetInfr = 500f;
			power = 500f;
			powerTarget = 500f;
			stability = 100f;
			wealthdist = 100f;
			wealth = 500f;
			terrainDef = 3f;
		}


		// Subscribes the handler that makes this country the player's if its panel is open when a
		// country is selected.
		CheckWars.SelectedEvent += PlayerCountry;
	}
	public void StartSimulation()
	{
		simRunning = true;
		StartCoroutine (CalculateTrendValues ());
	}
	/// <summary>
	/// Unsubscribes first because Start subscribes again; without this, PlayerCountry would run
	/// twice per event after a restart.
	/// </summary>
	public void RestartCountry()
	{
		CheckWars.SelectedEvent -= PlayerCountry;
		Start ();
	}
	private void PlayerCountry()
	{
		// Only the country whose info panel is open accepts the selection; any other subscribed
		// country ignores the event.
		if (isShown) {
			isPlayerCountry = true;
			people = people + skillPop;
			infoDisplay.SetActive (false);
			// A large value that puts the player's own country far beyond normal conquest
			// thresholds.
			cpNeeded = 100000;
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			// Clicks above 115/600 of the screen height close the panel, so clicks in the bottom
			// band, where the panel's controls sit, leave it open.
			if (Input.mousePosition.y > 115f * Screen.height / 600f && isShown) {
				infoDisplay.SetActive (false);
				isShown = false;
			}
		}
		// The panel also hides while an object named Politics exists and is active.
		if(GameObject.Find ("Politics") != null)
			if (GameObject.Find ("Politics").activeSelf && isShown) {
				infoDisplay.SetActive (false);
				isShown = false;
			}
	}

	IEnumerator CalculateTrendValues()
	{
		// One pass equals one simulation tick, which the code treats as a month (monthSinceWar is
		// counted in ticks). The loop stops once the country has died or simRunning is cleared.
		while (!died && simRunning) {
			// Base happiness is (clamp(2·wealth·(wealthdist+1) − 15, 1, 1000))^0.75. Example:
			// wealth 50 and wealthdist 0 give 85^0.75 ≈ 28; wealth 10 gives 5^0.75 ≈ 3.3. The
			// result always lies between 1 and about 178.
			float baseHappy = Mathf.Pow (capVal (wealth * (2 * (wealthdist + 1)) - 15, 1000f, 1f), .75f);

			happiness = baseHappy + startHappiness - 2.5f * terror;
			happiness = capVal (happiness);
			// startHappiness creeps down while base happiness is below 10 and up while it is above
			// 10, stopping at 100. At exactly 10 it does not change.
			if (baseHappy < 10)
				startHappiness = startHappiness - .06f;
			if (baseHappy > 10 && startHappiness < 100)
				startHappiness = startHappiness + .06f;

			if (happinessBonus > 0) {
				// This is integer arithmetic, e.g. a bonus of 100 adds 3, and any bonus of 33 or
				// less adds 0.
				happiness = happiness + 30 * happinessBonus / 1000;
				happinessBonus--;
			}
			happiness = capVal (happiness);


			// Stability moves toward happiness − 10 (floored at 0): upward at 1% of the gap per
			// tick, downward at only 0.1%. Example: stability 40 and happiness 80 give +0.3.
			if (happiness - 10 > stability) {
				stability = stability + .01f * (Mathf.Max (happiness - 10, 0) - stability);
			} else {
				stability = stability - .001f * (stability - Mathf.Max (happiness - 10, 0));
			}
			stability = capVal (stability);
			if (neutrality > 0)
				neutrality--;

			// A small stability boost from military power, e.g. power 200 adds 0.01 per tick.
			stability = stability + .000050f * power;
			stability = capVal (stability);

			//STATIC TRENDS
			power = power + powerTrend;
			basePower = basePower + powerTrend;
			power = capVal (power);
			wealth = wealth + wealthTrend;
			wealth = capVal (wealth);
			// Countries under 10,000,000 people have their infrastructure trend set to zero.
			if (people < 10000000) {
				infraTrend = 0;
			}
			happiness = happiness + happinessTrend;
			happiness = capVal (happiness);

			wealthdistTrend = Random.Range (-0.001f, 0.001f);
			wealthdist = wealthdist + wealthdistTrend;
			// The wealth distribution does a random walk of ±0.001 per tick within −50 to 50; this
			// is the only capVal call that allows negative values.
			wealthdist = capVal (wealthdist, 50f, -50f);
			// The birth rate does a random walk, biased slightly upward, clamped to ±0.001% of the
			// population, e.g. ±500 per tick for 50,000,000 people.
			birthRate = birthRate + Mathf.RoundToInt (people * Random.Range (-.00001f, .000011f));
			if (birthRate > people * .00001f) {
				birthRate = Mathf.RoundToInt (people * .00001f);
			}
			if (birthRate < people * -.00001f) {
				birthRate = Mathf.RoundToInt (people * -.00001f);
			}



			if (birthBonus > 0) {
				if (scenario == 3) {
					// In scenario 3 the bonus replaces the rate with people^0.2·10 (≈398 for
					// 100,000,000 people), applied after the clamp above, so it can exceed that
					// limit.
					birthRate = Mathf.RoundToInt (Mathf.Pow ((float)people, .2f) * 10);
				} else {
					birthRate = birthRate + 1000;
				}
				birthBonus--;
			}





			people = people + birthRate;
			// Happiness below 100 raises aggro and happiness above 100 lowers it. Below 50 the
			// factor is ten times smaller, e.g. happiness 20 adds only 0.00016 per tick.
			if (happiness > 50) {
				aggro = aggro - .000020f * (happiness - 100);
			} else {
				aggro = aggro - .0000020f * (happiness - 100);
			}
			if (happiness > 300 && monthSinceWar > 24) {
				aggro = aggro - .02f;
			}
			aggro = capVal (aggro, 20);

			if (scenario == 1 && name == "North Korea" && wealth < 10) {
				wealth = 10;
			}
			if (scenario == 2 && AIMainCountry && wealth < 10) {
				wealth = 10;
			}

			// Poverty kills 0.03% of the population plus 500–5000 people each tick, and cuts
			// startHappiness by 5.
			if (wealth < 5) {
				people = people - Mathf.CeilToInt (.0003f * people + Random.Range (500, 5000));

				startHappiness = startHappiness - 5;
				startHappiness = capVal (startHappiness);

			}

			if (terror > 0){
				terror = terror - .0003f;
			}
			++noTerrorInCountry;
			if (noTerrorInCountry > 500 && terror > 0) {
				terror = terror - 0.003f;
			}
			terror = capVal (terror);
			if (terror == 0) {
				noTerrorInCountry = 0;
			}

			//DYNAMIC TRENDS
			powerTarget = Mathf.Pow ((aggro + defenseBudget) * 19, .9f) + terror;
			powerTarget = capVal (powerTarget);
			powerTarget = powerTarget + .95f * (infrastruct - 70);
			powerTarget = capVal (powerTarget);

			if (powerPolitics > 0) {
				// Integer arithmetic: powerPolitics 300 adds 30, and values below 10 add 0.
				powerTarget = powerTarget + 30 * powerPolitics / 300;
				powerPolitics--;
			}
			powerTarget = capVal (powerTarget);

			if (powerTarget < 5) {
				// The integer overload of Random.Range excludes the maximum, so a weak target
				// becomes 1, 2, 3 or 4.
				powerTarget = Random.Range(1, 5);
			}




			// Being attacked turns the button red (purple in scenario 2 when conquerColor is set),
			// drains wealth by power/2000, raises aggro and the defense budget, erodes the
			// infrastructure target and resets the peace counter.
			if (attackingCountries.Count > 0) {
				myColor.normalColor = Color.red;
				GetComponentInChildren<Button> ().colors = myColor;
				if (scenario == 2 && conquerColor) {
					myColor.normalColor = new Color(.62f, .48f, 1f);
					GetComponentInChildren<Button> ().colors = myColor;
				}
				wealth = wealth - power / 2000;
				wealth = capVal (wealth);
				aggro = aggro + .01f;
				aggro = capVal (aggro, 20);
				monthSinceWar = 0;
				defenseBudget = defenseBudget + .01f;
				defenseBudget = capVal (defenseBudget, 10f);
				targetInfr = targetInfr - .02f;
				targetInfr = capVal (targetInfr);
			} else {
				if (isPlayerCountry) {
					if (neutrality == 0)
						myColor.normalColor = new Color (.6f, .68f, 1f);
					if (neutrality > 0)
						myColor.normalColor = Color.yellow;
				} else {
					myColor.normalColor = Color.white;
					if (scenario == 2 && conquered == 2 || AIMainCountry)
						myColor.normalColor = new Color (1f, .68f, .6f);
					
					if (scenario == 2 && conquerColor) {
						myColor.normalColor = new Color (.62f, .48f, 1f);
					}

					if(scenario == 2 && conquered == 1)
						myColor.normalColor = new Color (.6f, .68f, 1f);

					if (zombies > 300) {
						// The red and blue channels fade as zombies pass 1000 and the green
						// channel as they pass 10,000. Example: 5000 zombies give (0.28, 1.0,
						// 0.28), a green tint.
						Color zombieColor = new Color (.1f + .9f / Mathf.Max (1, zombies / 1000f), .3f + .7f / Mathf.Max (1, zombies / 10000f), .1f + .9f / Mathf.Max (1, zombies / 1000f));
						myColor.normalColor = zombieColor;
					}
				}
				++monthSinceWar;
			}
			// Civil war overrides every color set above, and it ends as soon as stability is above
			// 5. Each tick it lasts costs 0.06% of the population plus 500–5000 people.
			if (civilWar) {
				myColor.normalColor = new Color (.9f, 0f, 1f);
				if (stability > 5) {
					if (isPlayerCountry) {
						Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_1", 100d, success => {});
					}
					civilWar = false;
				}
				people = people - Mathf.CeilToInt (.0006f * people + Random.Range (500, 5000));

			}

			// Copies the normal color to the highlight color so that hovering does not show a
			// different color from the state color.
			myColor.highlightedColor = myColor.normalColor;
			GetComponentInChildren<Button> ().colors = myColor;


			if (attackedCountries.Count == 0) {
			} else {
				// Each country being attacked costs power/200 + 1 wealth and 0.03 power per tick,
				// so waging several wars multiplies the drain.
				foreach (Country c in attackedCountries) {
					wealth = wealth - power / 200;
					wealth = wealth - 1;
					wealth = capVal (wealth);
					power = power - .03f;
					basePower = basePower - .03f;
					power = capVal (power);
					basePower = capVal (basePower);
					monthSinceWar = 0;
				}
			}
			// After 120 peaceful ticks, infrastructure closes 0.2% of its gap to the target per
			// tick. Wealth is charged on the gap that remains after this step.
			if (monthSinceWar > 120 && infrastruct < targetInfr && wealth > 7 && people > 10000000) {
				infrastruct = infrastruct + (targetInfr - infrastruct) * .002f;
				infrastruct = capVal (infrastruct);
				wealth = wealth - (targetInfr - infrastruct) * .0008f;
				wealth = capVal (wealth);
			}
			if (monthSinceWar > 350 && aggro >= 3) {
				if (aggro > 7)
					aggro = aggro - .03f;
				else
					aggro = aggro - .01f;
				// Keeps a very unhappy country's aggro from settling below 3 during long peace.
				if (happiness < 5 && aggro < 3.1f) {
					aggro = Random.Range (3.01f, 3.06f);
				}
			}
			aggro = capVal (aggro, 20);

			if (infrastruct < 5) {
				infrastruct = infrastruct + .003f;
				infrastruct = capVal (infrastruct);
			}
			if (wealth > 20 && infrastruct < 25) {
				infrastruct = infrastruct + .000020f * wealth;
				infrastruct = capVal (infrastruct);
			}
			// Upkeep is (0.0001·power + 1)^2.6 + 0.02, e.g. about 1.02 at power 0 and 1.155 at
			// power 500.
			upkeep = Mathf.Pow (.000100f * power + 1, 2.6f) + .02f;
			wealth = wealth - upkeep;
			wealth = capVal (wealth);
			// Income is (2.25e-7·people + 1)^0.45 · infrastructure / 190. Example: 100,000,000
			// people and infrastructure 100 give about 4.14·100/190 ≈ 2.18 per tick.
			income = (Mathf.Pow (.000000225f * people + 1, .45f) * infrastruct) / 190;
			wealth = wealth + income;
			wealth = capVal (wealth);
			if (monthSinceWar > 2) {
				defenseBudget = defenseBudget - .005f;
				defenseBudget = capVal (defenseBudget, 10f);
			}
			// Power moves 0.2% of its gap toward the target per tick. It rises only if wealth is
			// above 15 or powerPolitics is still positive, and rising costs wealth; falling is
			// free. basePower follows the same target, so alliances can be added on top of it
			// below.
			if (powerTarget > power) {
				if (wealth > 15 || powerPolitics > 0) {
					power = power + (powerTarget - power) * .002f;
					basePower = basePower + (powerTarget - basePower) * .002f;
					power = capVal (power);
					basePower = capVal (basePower);
					wealth = wealth - (powerTarget - power) * .005f;
					wealth = capVal (wealth);
				}
			}
			if (powerTarget <= power) {
				power = power - (power - powerTarget) * .002f;
				power = capVal (power);
				basePower = basePower - (basePower - powerTarget) * .002f;
				basePower = capVal (basePower);
			}
			// When both infrastructure values are below 5, a country with wealth of at least 10
			// pays 2.5 wealth per tick to raise each by 0.1.
			if (targetInfr < 5 && infrastruct < 5 && wealth >= 10) {
				wealth = wealth - 2.5f;
				wealth = capVal (wealth);
				if (wealth <= 0) {
					wealth = 0;
				}
				targetInfr = targetInfr + .1f;
				targetInfr = capVal (targetInfr);
				infrastruct = infrastruct + .1f;
				infrastruct = capVal (infrastruct);
			}
			// Scenario 1 adds each ally's power, rounded to a whole number, to basePower. Scenario
			// 2 adds half of each ally's power. Both read militaryAlliance, which this class never
			// assigns.
			if (scenario == 1) {
				float sumAllyPower = 0f;
				foreach (Country ally in militaryAlliance) {
					sumAllyPower += Mathf.RoundToInt (ally.power);
				}
				power = basePower + sumAllyPower;
				power = capVal (power);
			}

			if (scenario == 2 && militaryAlliance.Count > 0) {
				float sumAllyPower = 0f;
				foreach (Country ally in militaryAlliance) {
					sumAllyPower += ally.power * .50f;
				}
				power = basePower + sumAllyPower;
				power = capVal (power);
			}

			if (scenario == 2 && AIMainCountry) {
				cpNeeded = 1000000;
			}

			if (zombies > 0) {
				// Between 3% and 10% of the zombie count dies among the living population each
				// tick.
				int zombiedeaths = Mathf.RoundToInt (Random.Range (.03f * zombies, .100f * zombies));
				people = people - zombiedeaths;
				aggro = aggro + zombies / (20000000f);
				aggro = capVal (aggro, 20);

				if (zombies < 1000) {
					if (zombies < 300) {
						// zombies/200 is integer division, so below 200 zombies the count grows
						// with a 1-in-5 chance per tick, and from 200 to 299 with a 1-in-4 chance.
						// From 300 to 999 it grows by one every tick; from 1000 on it grows by 1%
						// of the deaths.
						if (Random.Range (0, 5 - zombies / 200) == 0)
							zombies += 1;
					}
					else {
						zombies += 1;
					}
				}
				else {
					zombies = zombies + Mathf.RoundToInt (.01f * zombiedeaths);

				}
			}
			// Scenario overrides run last so they win over every change made earlier in the tick.
			if (scenario == 1 && name == "North Korea") {
				power = 500f;
				powerTarget = 500f;
				if (aggro < 5) {
					aggro = 5;
				}
				if (targetInfr < 50) {
					targetInfr = 50;
				}
			}
			if (scenario == 2 && AIMainCountry) {
				power = 200f;
				powerTarget = 200f;
				if (targetInfr < 50) {
					targetInfr = 50;
				}
			}


			if (!checkedAchiev && scenario == 3 && isPlayerCountry && infrastruct >= 50f) {
				checkedAchiev = true;
				Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_2", 100d, success => {});
			}

			// The scenario 2 AI main country can never drop below 10,000,000 people, so it cannot
			// die.
			if (AIMainCountry && people <= 10000000) {
				people = 10000000;
			}

			// Death runs once, guarded by died, which also ends the loop. It zeroes the stats,
			// greys the button and reports to CheckWars; only non-player defeats go to the
			// scrolling ticker.
			if (people <= 0 && !died) {
				conquered = 3;
				people = 0;
				wealth = 0;
				stability = 0;
				wealthdist = 0;
				happiness = 0;
				power = 0;
				aggro = 0;
				civilWar = false;
				myColor.normalColor = new Color (.25f, .25f, .25f);
				GetComponentInChildren<Button> ().colors = myColor;
				died = true;

				yearOfDeath = GameObject.Find ("Countries").GetComponent<CheckWars> ().currentYear;
				GameObject.Find ("Countries").GetComponent<CheckWars> ().CountryDefeated (this);
				if (!isPlayerCountry) {
					GameObject.Find ("ScrollerText").GetComponent<ScrollText> ().AttachText (name + " was defeated.", false);
				}
			}


			// Keeps isShown in step with the panel, because other code may hide the shared panel
			// directly.
			if (infoDisplay.activeSelf) {
				if (isShown) {
					SetInfoTexts ();
				}
			} else {
				isShown = false;
			}
			float waitTime = 0f;
			// The tick length comes from a GameSpeed object if one exists; otherwise it is 0.1
			// seconds.
			if (GameObject.Find ("GameSpeed") != null) {
				waitTime = GameObject.Find ("GameSpeed").GetComponent<WaitConfig> ().waitTime;
			} else {
				waitTime = .1f;
			}
			yield return new WaitForSeconds (waitTime);
		}
	}



	/// <summary>
	/// All three overloads clamp their input. The default range is 0–500; the second overload uses
	/// 0–max; the third takes max before min.
	/// </summary>
	private float capVal(float input)
	{
		return Mathf.Min (Mathf.Max (input, 0), 500f);
	}
	private float capVal(float input, float max)
	{
		return Mathf.Min (Mathf.Max (input, 0), max);
	}
	private float capVal(float input, float max, float min)
	{
		return Mathf.Min (Mathf.Max (input, min), max);
	}
	/// <summary>
	/// Text children are addressed by position: 0 holds the stats, and 2, 4 and 6 hold the
	/// attacked, attacking and supporting lists. Changing the order of Text components under the
	/// panel breaks this.
	/// </summary>
	private void SetInfoTexts()
	{
		string infoText = string.Empty;
		string actionText = string.Empty;
		infoText += "Name: " + name + "\n";
		if (yearOfDeath != 0)
			infoText += "Year of Downfall: " + yearOfDeath + "\n";
		infoText += "Population: " + people.ToString ("N0") + "\n";
		if(scenario == 0)
			infoText += "Zombies: " + zombies.ToString ("N0") + "\n";
		
		infoText += "Happiness: " + happiness.ToString ("F2") + "\n";
		infoText += "Stability: " + stability.ToString ("F2") + "\n";
		infoText += "Wealth: " + wealth.ToString ("F2") + "\n";
		infoText += "Infrastructure: " + infrastruct.ToString ("F2") + "\n";
		infoText += "Wealth Distribution: " + wealthdist.ToString ("F2") + "\n";
		infoText += "---Military---\n";
		infoText += "Force: " + power.ToString ("F2") + "\n";
		infoText += "Aggro: " + aggro.ToString ("F2") + "\n";
		if (scenario == 2)
			infoText += "Resistance: " + (cpNeeded - conquestPointsPlayer) + "\n";
		infoText += "Terror: " + terror.ToString ("F2") + "\n";
		infoText += "Terrain Advantage: " + terrainDef.ToString ("F2") + "\n";

		// During the simulation the panel lists relations. Before it starts, the panel serves
		// country selection and fills the difficulty, influence and select-button widgets instead.
		if (simRunning) {
			if (attackedCountries.Count > 0) {
				foreach (Country c in attackedCountries) {
					actionText += c.name + "\n";
				}
			}

			if (civilWar)
				actionText = "Civil War!";
			infoDisplay.GetComponentsInChildren<Text> () [2].text = actionText;
			actionText = string.Empty;

			if (attackingCountries.Count > 0) {
				foreach (Country c in attackingCountries) {
					actionText += c.name + "\n";
				}
			}

			if (civilWar)
				actionText = "Civil War!";
			infoDisplay.GetComponentsInChildren<Text> () [4].text = actionText;
			actionText = string.Empty;

			if (supportCountries.Count > 0) {
				foreach (Country c in supportCountries) {
					actionText += c.name + "\n";
				}
			}

			if (civilWar)
				actionText = "Civil War!";
			infoDisplay.GetComponentsInChildren<Text> () [6].text = actionText;
		} else {

			GameObject.Find ("DifficultyText").GetComponent<Text> ().text = difficulty;
			GameObject.Find ("InfluenceText").GetComponent<Text> ().text = politicModifier + " / round";
			if (scenario == 1 && name == "North Korea") {
				GameObject.Find ("Select Country").GetComponent<Button> ().interactable = false;
			} else {
				GameObject.Find ("Select Country").GetComponent<Button> ().interactable = true;
			}
			// Scenario 3 hides the real stats during selection and shows only the name
			// placeholder, zeros and terrain advantage.
			if (scenario == 3) {
				GameObject.Find ("DifficultyText").GetComponent<Text> ().text = "???";
				GameObject.Find ("InfluenceText").GetComponent<Text> ().text = "0 / round";
				infoText = string.Empty;
				infoText += "Name: tbd\n";
				if (yearOfDeath != 0)
					infoText += "Year of Downfall: " + yearOfDeath + "\n";
				infoText += "Population: 0\n";
				if (scenario == 0)
					infoText += "Zombies: " + zombies.ToString ("N0") + "\n";

				infoText += "Happiness: 0\n";
				infoText += "Stability: 0\n";
				infoText += "Wealth: 0\n";
				infoText += "Infrastructure: 0\n";
				infoText += "Wealth Distribution: 0\n";
				infoText += "---Military---\n";
				infoText += "Force: 0\n";
				infoText += "Aggro: 0\n";
				if (scenario == 2)
					infoText += "Resistance: " + (cpNeeded - conquestPointsPlayer) + "\n";
				infoText += "Terror: 0\n";
				infoText += "Terrain Advantage: " + terrainDef.ToString ("F2") + "\n";
			}
		}

		infoDisplay.GetComponentsInChildren<Text> () [0].text = infoText;




	}
	/// <summary>
	/// Action 0 toggles the info panel, unless a name-entry prompt is open. Actions 1–14 each
	/// forward to a CheckWars method, but only for living countries that are not the player's.
	/// </summary>
	public void ShowInfo()
	{


		int targetAction = GameObject.Find ("Countries").GetComponent<CheckWars> ().targetAction;
		if(targetAction == 0){
			if(!infoDisplay.activeSelf && !GameObject.Find("Countries").GetComponent<CheckWars>().nameEnterShown) {
				infoDisplay.SetActive(true);
				isShown = true;
				SetInfoTexts();
				GameObject.Find("Countries").GetComponent<CheckWars>().LastCountryShown(this);
			}
			else {
				infoDisplay.SetActive (false);
				isShown = false;
			}
		}
		if (!isPlayerCountry && people>0) {
			if(targetAction == 1){
				GameObject.Find("Countries").GetComponent<CheckWars>().NukeCountry (this, null);
			}
			if(targetAction == 2){
				GameObject.Find("Countries").GetComponent<CheckWars>().StartWar (null, this);
			}
			if(targetAction == 3){
				GameObject.Find("Countries").GetComponent<CheckWars>().Diplomacy (this);
			}
			if(targetAction == 4){
				GameObject.Find("Countries").GetComponent<CheckWars>().StartManeuver (this);
			}
			if(targetAction == 5){
				GameObject.Find("Countries").GetComponent<CheckWars>().BlameCountry (this);
			}
			if(targetAction == 6){
				GameObject.Find("Countries").GetComponent<CheckWars>().PlanetaryLaser (this);
			}
			if(targetAction == 7){
				GameObject.Find("Countries").GetComponent<CheckWars>().InfectCountry (this);
			}
			if(targetAction == 8){
				GameObject.Find("Countries").GetComponent<CheckWars>().ZombieBomber (this);
			}
			if(targetAction == 9){
				GameObject.Find("Countries").GetComponent<CheckWars>().SpreadDisease (this);
			}
			if (targetAction == 10) {
				GameObject.Find ("Countries").GetComponent<CheckWars> ().H2OBomb (this);
			}
			if (targetAction == 11) {
				GameObject.Find ("Countries").GetComponent<CheckWars> ().Guerilla (this);
			}
			if (targetAction == 12) {
				GameObject.Find ("Countries").GetComponent<CheckWars> ().Deterrence (this);
			}
			if (targetAction == 13) {
				GameObject.Find ("Countries").GetComponent<CheckWars> ().OpenBorders (this);
			}
			if (targetAction == 14) {
				GameObject.Find ("Countries").GetComponent<CheckWars> ().ChangeCountry (this);
			}
		}
	}


	/// <summary>
	/// Copies the simulation state field by field into this country's slot. The country lists,
	/// isShown and the achievement flag are not part of the copy.
	/// </summary>
	public void SaveData(Data dataObj)
	{

		dataObj.allCountries [ID].aggroTrend = aggroTrend;
		dataObj.allCountries [ID].aggro = aggro;
		dataObj.allCountries [ID].AIMainCountry = AIMainCountry;
		dataObj.allCountries [ID].attackedByAI = attackedByAI;
		dataObj.allCountries [ID].attackedByPlayer = attackedByPlayer;
		dataObj.allCountries [ID].basePower = basePower;
		dataObj.allCountries [ID].birthBonus = birthBonus;
		dataObj.allCountries [ID].birthRate = birthRate;
		dataObj.allCountries [ID].civilWar = civilWar;
		dataObj.allCountries [ID].conquerable = conquerable;
		dataObj.allCountries [ID].conquerColor = conquerColor;
		dataObj.allCountries [ID].conquered = conquered;
		dataObj.allCountries [ID].conquestPointsAI = conquestPointsAI;
		dataObj.allCountries [ID].conquestPointsPlayer = conquestPointsPlayer;
		dataObj.allCountries [ID].cpNeeded = cpNeeded;
		dataObj.allCountries [ID].defenseBudget = defenseBudget;
		dataObj.allCountries [ID].died = died;
		dataObj.allCountries [ID].difficulty = difficulty;
		dataObj.allCountries [ID].happiness = happiness;
		dataObj.allCountries [ID].happinessBonus = happinessBonus;
		dataObj.allCountries [ID].happinessTrend = happinessTrend;
		dataObj.allCountries [ID].income = income;
		dataObj.allCountries [ID].infrastruct = infrastruct;
		dataObj.allCountries [ID].infraTrend = infraTrend;
		dataObj.allCountries [ID].isPlayerCountry = isPlayerCountry;
		dataObj.allCountries [ID].monthSinceWar = monthSinceWar;
		dataObj.allCountries [ID].name = name;
		dataObj.allCountries [ID].neutrality = neutrality;
		dataObj.allCountries [ID].noTerrorInCountry = noTerrorInCountry;
		dataObj.allCountries [ID].people = people;
		dataObj.allCountries [ID].politicModifier = politicModifier;
		dataObj.allCountries [ID].power = power;
		dataObj.allCountries [ID].powerPolitics = powerPolitics;
		dataObj.allCountries [ID].powerTarget = powerTarget;
		dataObj.allCountries [ID].powerTrend = powerTrend;
		dataObj.allCountries [ID].scenario = scenario;
		dataObj.allCountries [ID].skillPop = skillPop;
		dataObj.allCountries [ID].stability = stability;
		dataObj.allCountries [ID].stabilityTrend = stabilityTrend;
		dataObj.allCountries [ID].startAggro = startAggro;
		dataObj.allCountries [ID].startDist = startDist;
		dataObj.allCountries [ID].startHappiness = startHappiness;
		dataObj.allCountries [ID].startInfr = startInfr;
		dataObj.allCountries [ID].startPeople = startPeople;
		dataObj.allCountries [ID].startPower = startPower;
		dataObj.allCountries [ID].startStability = startStability;
		dataObj.allCountries [ID].startWealth = startWealth;
		dataObj.allCountries [ID].targetInfr = targetInfr;
		dataObj.allCountries [ID].terrainDef = terrainDef;
		dataObj.allCountries [ID].terror = terror;
		dataObj.allCountries [ID].upkeep = upkeep;
		dataObj.allCountries [ID].wealth = wealth;
		dataObj.allCountries [ID].wealthdist = wealthdist;
		dataObj.allCountries [ID].wealthdistTrend = wealthdistTrend;
		dataObj.allCountries [ID].wealthTrend = wealthTrend;
		dataObj.allCountries [ID].yearOfDeath = yearOfDeath;
		dataObj.allCountries [ID].zombies = zombies;

	}


	/// <summary>
	/// Mirrors SaveData field for field. Since Start has already run, the values loaded here
	/// overwrite the CSV values, and only the grey dead color is reapplied; other colors are
	/// refreshed by the next tick.
	/// </summary>
	public void LoadData(Data dataObj)
	{
		aggroTrend = dataObj.allCountries [ID].aggroTrend;
		aggro = dataObj.allCountries [ID].aggro;
		AIMainCountry = dataObj.allCountries [ID].AIMainCountry;
		attackedByAI = dataObj.allCountries [ID].attackedByAI;
		attackedByPlayer = dataObj.allCountries [ID].attackedByPlayer;
		basePower = dataObj.allCountries [ID].basePower;
		birthBonus = dataObj.allCountries [ID].birthBonus;
		birthRate = dataObj.allCountries [ID].birthRate;
		civilWar = dataObj.allCountries [ID].civilWar;
		conquerable = dataObj.allCountries [ID].conquerable;
		conquerColor = dataObj.allCountries [ID].conquerColor;
		conquered = dataObj.allCountries [ID].conquered;
		conquestPointsAI = dataObj.allCountries [ID].conquestPointsAI;
		conquestPointsPlayer = dataObj.allCountries [ID].conquestPointsPlayer;
		cpNeeded = dataObj.allCountries [ID].cpNeeded;
		defenseBudget = dataObj.allCountries [ID].defenseBudget;
		died = dataObj.allCountries [ID].died;
		difficulty = dataObj.allCountries [ID].difficulty;
		happiness = dataObj.allCountries [ID].happiness;
		happinessBonus = dataObj.allCountries [ID].happinessBonus;
		happinessTrend = dataObj.allCountries [ID].happinessTrend;
		income = dataObj.allCountries [ID].income;
		infrastruct = dataObj.allCountries [ID].infrastruct;
		infraTrend = dataObj.allCountries [ID].infraTrend;
		isPlayerCountry = dataObj.allCountries [ID].isPlayerCountry;
		monthSinceWar = dataObj.allCountries [ID].monthSinceWar;
		name = dataObj.allCountries [ID].name;
		neutrality = dataObj.allCountries [ID].neutrality;
		noTerrorInCountry = dataObj.allCountries [ID].noTerrorInCountry;
		people = dataObj.allCountries [ID].people;
		politicModifier = dataObj.allCountries [ID].politicModifier;
		power = dataObj.allCountries [ID].power;
		powerPolitics = dataObj.allCountries [ID].powerPolitics;
		powerTarget = dataObj.allCountries [ID].powerTarget;
		powerTrend = dataObj.allCountries [ID].powerTrend;
		scenario = dataObj.allCountries [ID].scenario;
		skillPop = dataObj.allCountries [ID].skillPop;
		stability = dataObj.allCountries [ID].stability;
		stabilityTrend = dataObj.allCountries [ID].stabilityTrend;
		startAggro = dataObj.allCountries [ID].startAggro;
		startDist = dataObj.allCountries [ID].startDist;
		startHappiness = dataObj.allCountries [ID].startHappiness;
		startInfr = dataObj.allCountries [ID].startInfr;
		startPeople = dataObj.allCountries [ID].startPeople;
		startPower = dataObj.allCountries [ID].startPower;
		startStability = dataObj.allCountries [ID].startStability;
		startWealth = dataObj.allCountries [ID].startWealth;
		targetInfr = dataObj.allCountries [ID].targetInfr;
		terrainDef = dataObj.allCountries [ID].terrainDef;
		terror = dataObj.allCountries [ID].terror;
		upkeep = dataObj.allCountries [ID].upkeep;
		wealth = dataObj.allCountries [ID].wealth;
		wealthdist = dataObj.allCountries [ID].wealthdist;
		wealthdistTrend = dataObj.allCountries [ID].wealthdistTrend;
		wealthTrend = dataObj.allCountries [ID].wealthTrend;
		yearOfDeath = dataObj.allCountries [ID].yearOfDeath;
		zombies = dataObj.allCountries [ID].zombies;

		if (people == 0) {
			myColor.normalColor = new Color (.25f, .25f, .25f);
			GetComponentInChildren<Button> ().colors = myColor;
		}


	}

	/// <summary>
	/// Removes the static-event subscription so that a destroyed country is no longer called when a
	/// selection is made.
	/// </summary>
	void OnDestroy(){
		CheckWars.SelectedEvent -= PlayerCountry;
	}
}
