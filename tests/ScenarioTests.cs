// The five scenarios' own rules.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests load each scenario through the shared Game fixture and check its intro, its extra policy
/// buttons and its own rules. The scenario comes from PlayerPrefs, or from the number passed to
/// Game.Play or Game.OpenMap. The rules covered are zombie spread, the North Korea campaign,
/// conquest against an AI empire, a newly named country and the sandbox. Private world fields such
/// as newInfection and AIAttack are set by name, so timed events happen within a frame.
/// </summary>
public class ScenarioTests {

	[Fact]
	public void EachScenarioHasItsIntroAndItsOwnPolicies() {
		// Scenario s expects intros[s] as its intro prefix and exactly the options in own[s] among
		// options 16 to 25.
		string[] intros = { "Spread the zombie plague", "Find allies with diplomacy", "To conquer a country", "Give your country a name", "This is the Almighty Sandbox" };
		int[][] own = { new[] {16, 17, 18, 19}, new[] {20}, new[] {21, 22}, new[] {23}, new[] {24, 25} };
		// s = -1 is the plain game: StartsWith("") always passes, and none of options 16 to 25 may
		// exist.
		for (int s = -1; s < 5; s++) {
			Game.Fresh();
			PlayerPrefs.SetInt("intro", 1);
			PlayerPrefs.SetInt("scenario", s);
			Game.Load("WorldMap");
			Assert.StartsWith(s < 0 ? "" : intros[s], Game.Text("Intro"));
			// The politics panel is activated and a frame is run so its options exist before the
			// search.
			Game.World.politicsPanel.SetActive(true);
			Engine.Frame();
			int[] shown = Enumerable.Range(16, 10).Where(i => Game.Find("Option" + i) != null).ToArray();
			Assert.Equal(s < 0 ? new int[0] : own[s], shown);
		}
	}

	[Fact]
	public void ZombiesAppearSpreadAndAreFoughtByPolicies() {
		Game.Fresh(2);
		Game.Play("Germany", 0);
		Assert.StartsWith("Zombie Population: ", Game.Text("Population"));
		Country france = Game.Country("France"), germany = Game.Country("Germany");
		Game.Click("Countries", "ActivatePolitic", 16);
		Game.Click("France", "ShowInfo");
		// One infection gives France between 800 and 1200 zombies, and the policy's button is
		// hidden afterwards.
		Assert.InRange(france.zombies, 800, 1200);
		Assert.False(Game.World.zombiePolitic.activeSelf);
		// With 300000 zombies, 60 seconds is enough for the plague to reach a second country and
		// make the news.
		france.zombies = 300000;
		Engine.Run(60f);
		Assert.Contains(Game.News, n => n.StartsWith("First sightings of zombies in "));
		Assert.True(Game.World.theWorld.Count(c => c.zombies > 0) > 1);

		// A large newInfection value triggers the conspiracy message within 0.1 seconds.
		Game.SetField(Game.World, "newInfection", 9999);
		Engine.Run(0.1f);
		Assert.StartsWith("Conspiracy theorists claim that a virus escaped in ", Game.News[0]);

		Game.World.ActivatePolitic(25);
		germany.zombies = 5000;
		Game.World.ActivatePolitic(17);
		// Policy 17 cuts 5000 zombies to between 3400 and 4100, and it then costs 150.
		Assert.InRange(germany.zombies, 3400, 4100);
		Assert.Equal(150, Game.World.politicCosts[17]);
		france.zombies = 1000;
		Game.World.ActivatePolitic(18);
		france.ShowInfo();
		// Policy 18 halves 1000 to 500, policy 19 then moves 500 to 750, and diseaseCDBase reads
		// 750.
		Assert.Equal(500, france.zombies);
		Game.World.ActivatePolitic(19);
		france.ShowInfo();
		Assert.Equal(750, france.zombies);
		Assert.Equal(750, Game.Field<int>(Game.World, "diseaseCDBase"));
	}

	[Fact]
	public void NorthKoreaIsASuperpowerFoughtWithAlliesAndTheH2OBomb() {
		Game.Fresh();
		PlayerPrefs.SetInt("tutorial", 1);
		Game.OpenMap(1);
		Game.Click("Countries", "StartGame");
		Game.Click("North Korea", "ShowInfo");
		// North Korea cannot be chosen. Clicking it again and then Germany enables the choice,
		// with MEDIUM difficulty.
		Assert.False(Game.Find("Select Country").GetComponent<Button>().interactable);
		Game.Click("North Korea", "ShowInfo");
		Game.Click("Germany", "ShowInfo");
		Assert.Equal("MEDIUM", Game.Text("DifficultyText"));
		Game.Click("Countries", "CountrySelected");
		Engine.Run(0.6f);
		Country korea = Game.Country("North Korea"), germany = Game.Country("Germany");
		// In this scenario North Korea starts with 500 power, and the alliance policy costs 100.
		Assert.Equal(500f, korea.power);
		Assert.Equal(100, Game.World.politicCosts[7]);

		Game.World.ActivatePolitic(7);
		Game.Country("France").ShowInfo();
		Assert.Contains(Game.Country("France"), germany.militaryAlliance);
		Assert.Equal("France joined Germany in a military alliance.", Game.News[0]);
		// A 0.1-second run after France joins lifts Germany's power above basePower.
		Engine.Run(0.1f);
		Assert.True(germany.power > germany.basePower);
		Game.World.ActivatePolitic(7);
		korea.ShowInfo();
		Assert.Equal("Kim Jong refuses to receive diplomats from Germany.", Game.News[0]);

		long people = korea.people;
		Game.World.ActivatePolitic(20);
		korea.ShowInfo();
		// The H2O bomb kills 50 to 150 million people, sets h2oCooldown to 800 and uses a Nuke
		// clone scaled by 2.
		Assert.InRange(people - korea.people, 50000000, 150000000);
		Assert.Equal(800, Game.Field<int>(Game.World, "h2oCooldown"));
		Assert.Equal(2f, Game.Find("Nuke(Clone)").transform.localScale.x);
	}

	[Fact]
	public void TheAIEmpireAndThePlayerConquerCountries() {
		Game.Fresh();
		Game.Play("Germany", 2);
		CheckWars world = Game.World;
		int ai = Game.Field<int>(world, "AIID");
		// The AI empire is country 1 or 7, flagged AIMainCountry and announced in the newest news
		// item.
		Assert.Contains(ai, new[] {1, 7});
		Assert.True(world.theWorld[ai].AIMainCountry);
		Assert.EndsWith(" proclaims to form a new empire.", Game.News[0]);
		Engine.Run(0.1f);
		Assert.StartsWith("Enemy's Empire: ", Game.Text("Population"));

		Country germany = Game.Country("Germany"), france = Game.Country("France");
		world.ActivatePolitic(6);
		// War makes France conquerable, while Australia stays unconquerable.
		Assert.True(france.conquerable);
		Assert.False(Game.Country("Australia").conquerable);
		france.ShowInfo();
		Assert.True(france.attackedByPlayer);
		int needed = france.cpNeeded;
		world.ActivatePolitic(21);
		france.ShowInfo();
		// Policy 21 raises cpNeeded by half, rounded: 100 would become 150.
		Assert.Equal(Mathf.RoundToInt(needed * 1.5f), france.cpNeeded);
		world.ActivatePolitic(22);
		france.ShowInfo();
		Assert.Equal(180, world.politicCosts[22]);
		// Setting cpNeeded to 1 forces the conquest on the next run, which joins France to
		// Germany's alliance.
		france.cpNeeded = 1;
		Engine.Run(0.1f);
		Assert.Equal(1, france.conquered);
		Assert.Contains(france, germany.militaryAlliance);
		Assert.Contains("Germany conquered France.", Game.News);
		Engine.Run(0.1f);
		// Parses the Your Empire count, with its thousands separators, and requires it to lie
		// within 100000 of Germany plus France.
		long empire = long.Parse(Game.Text("CountPop").Substring("Your Empire: ".Length), System.Globalization.NumberStyles.AllowThousands);
		Assert.InRange(empire - germany.people - france.people, -100000, 100000);

		// An AIAttack value of 980 makes the AI attack some country within 0.1 seconds.
		Game.SetField(world, "AIAttack", 980);
		Engine.Run(0.1f);
		Assert.Contains(world.theWorld, c => c.attackedByAI);

		Country poland = Game.Country("Poland");
		// Germany and Russia both fight Poland. After Germany's conquest, Germany is no longer
		// among Poland's attackers.
		poland.attackedByPlayer = poland.conquerable = true;
		poland.cpNeeded = 1;
		world.StartWar(germany, poland);
		world.StartWar(Game.Country("Russia"), poland);
		Engine.Run(0.1f);
		Assert.Equal(1, poland.conquered);
		Assert.DoesNotContain(germany, poland.attackingCountries);
	}

	[Fact]
	public void YourOwnCountryIsNamedGrowsAndBecomesAThreat() {
		Game.Fresh();
		Game.Play("Germany", 3);
		Assert.True(Game.World.nameEnterShown);
		Game.Find("CountryName").GetComponent<InputField>().text = "Atlantis";
		Game.Click("Countries", "CountryNameEntered");
		Country mine = Game.Country("Germany");
		Assert.Equal("Atlantis", mine.name);
		// The named country restarts with 2 people, and the [5, 0] relation reads 3.25.
		Assert.Equal(2, mine.people);
		Assert.Equal("Atlantis", Game.Find("Plate(Clone)").GetComponent<Text>().text);
		Assert.Equal(3.25f, Game.Field<float[,]>(Game.World, "relations")[5, 0]);
		Engine.Run(1f);
		// Jumping 91 years past the current year triggers the threat message and drops that
		// relation below 0.5.
		Game.World.currentYear = System.DateTime.Now.Year + 91;
		Engine.Run(0.1f);
		Assert.Contains("The world starts to see the new Empire of Atlantis as a threat.", Game.News);
		Assert.True(Game.Field<float[,]>(Game.World, "relations")[5, 0] < 0.5f);
	}

	[Fact]
	public void TheSandboxHasNoCooldownsNoEndAndChangesCountry() {
		Game.Fresh();
		Game.Play("Germany", 4);
		// In the sandbox a war leaves warCooldown at 0.
		Game.World.ActivatePolitic(6);
		Game.Country("France").ShowInfo();
		Engine.Run(0.1f);
		Assert.Equal(0, Game.Field<int>(Game.World, "warCooldown"));
		// With every aggro zeroed, policy 9 and one second of play leave no Peace object.
		foreach (Country c in Game.World.theWorld) c.aggro = 0;
		Game.World.ActivatePolitic(9);
		Engine.Run(1f);
		Assert.Null(Game.Find("Peace"));
		// Policy 24 moves the player to Poland, so policy 1 then changes Poland's powerPolitics.
		Game.World.ActivatePolitic(24);
		Game.Country("Poland").ShowInfo();
		Assert.True(Game.Country("Poland").isPlayerCountry);
		Assert.False(Game.Country("Germany").isPlayerCountry);
		Game.World.ActivatePolitic(1);
		Assert.Equal(300, Game.Country("Poland").powerPolitics);
	}
}
