// The world map: open, look, pick and start, the world running, downfall, peace, save and resume.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test begins with Game.Fresh, which reseeds Random, so the simulation's random turns repeat
/// from run to run; Engine.Run(s) plays s / 0.02 frames, so 0.2 s is 10 frames.
/// </summary>
public class MapTests {

	[Fact]
	public void OpenTheMapColoursCountriesByDifficultyAndFlagsWonOnes() {
		Game.Fresh();
		PlayerPrefs.SetInt("intro", 1);
		// Character i stands for country i; the 1 at index 2 marks that country as won, so Flag2
		// appears and Flag0 does not.
		PlayerPrefs.SetString("countries", "00100000000000000000000000000000000000000000000000000");
		Game.Load("WorldMap");
		Engine.Run(0.2f);
		CheckWars world = Game.World;
		Assert.Equal(24, world.theWorld.Length);
		Assert.Equal("North Korea", world.theWorld[8].name);
		// Difficulty shows in the button's normal colour: Germany, easy, is green 0.6 with no red,
		// and Iraq has red 0.6.
		Color easy = Game.Country("Germany").GetComponentInChildren<Button>().colors.normalColor;
		Assert.Equal(0.6f, easy.g);
		Assert.Equal(0.0f, easy.r);
		Assert.Equal(0.6f, Game.Country("Iraq").GetComponentInChildren<Button>().colors.normalColor.r);
		Assert.NotNull(Game.Find("Flag2"));
		Assert.Null(Game.Find("Flag0"));

		// Reloading under de-DE, whose decimal separator is a comma, must still read Germany's
		// modifier as 0.2; the finally puts the culture back for the tests that follow.
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try {
			Game.Load("WorldMap");
			Assert.Equal(0.2f, Game.Country("Germany").politicModifier);
		} finally {
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void LookingAtACountryShowsItsFiguresAndAgainClosesIt() {
		Game.Fresh();
		Game.OpenMap();
		Game.Click("Countries", "StartGame");
		Game.Click("Germany", "ShowInfo");
		// The population is shown with comma group separators, and the influence line matches
		// Germany's modifier of 0.2.
		Assert.Contains("Name: Germany\nPopulation: 83,000,000\n", Game.Text("Figures"));
		Assert.Equal("EASY", Game.Text("DifficultyText"));
		Assert.Equal("0.2 / round", Game.Text("InfluenceText"));
		// A second ShowInfo on the same country closes the panel.
		Game.Click("Germany", "ShowInfo");
		Assert.Null(Game.Find("InfoPanel"));
	}

	[Fact]
	public void PickingACountryOnAFirstGameShowsHelpThenStartsTheSimulation() {
		Game.Fresh();
		// skill1 at 1 is what puts France 2.9 to 3.1 million above its start people; the downfall
		// test finds the same gain right after the pick.
		PlayerPrefs.SetInt("skill1", 1);
		Game.OpenMap();
		Assert.NotNull(Game.Find("Intro"));
		Game.Click("Countries", "StartGame");
		Assert.Null(Game.Find("Intro"));
		Assert.NotNull(Game.Find("SelectTitle"));
		Game.Click("France", "ShowInfo");
		Game.Click("Countries", "CountrySelected");
		// Without the tutorial pref, picking opens Help first, and the year only moves after
		// HelpShown.
		Assert.NotNull(Game.Find("Help"));
		Assert.True(Game.Country("France").isPlayerCountry);
		string before = Game.Text("Year");
		Game.Click("Countries", "HelpShown");
		Engine.Run(2f);
		Assert.NotEqual(before, Game.Text("Year"));
		Assert.StartsWith("Country Population: ", Game.Text("CountPop"));
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
		Assert.Equal(1, PlayerPrefs.GetInt("gamerunning"));
		Country france = Game.Country("France");
		Assert.InRange(france.people - france.startPeople, 2900000, 3100000);

		// Fresh again points HOME at a new folder and reseeds Random before scenario 2, where AIID
		// must come out as 1 or 7.
		Game.Fresh();
		Game.OpenMap(2);
		Game.Click("Countries", "StartGame");
		Game.Click("Germany", "ShowInfo");
		Game.Click("Countries", "CountrySelected");
		Game.Click("Countries", "HelpShown");
		Engine.Run(0.6f);
		Assert.Contains(Game.Field<int>(Game.World, "AIID"), new[] {1, 7});
	}

	[Fact]
	public void TheWorldRunsByItselfWithWarsThatStartAndEnd() {
		// Seed 3, then up to 240 steps of 0.5 s (25 frames each, 120 s in all) until a war has
		// been seen to start and one to end.
		Game.Fresh(3);
		Game.Play("Germany");
		string date = Game.Text("Year");
		long people = Game.World.theWorld.Sum(c => c.people);
		bool started = false, ended = false;
		int before = 0;
		for (int i = 0; i < 240 && !(started && ended); i++) {
			Engine.Run(0.5f);
			// Wars are counted as the sum of attackedCountries sizes; a rise between steps means a
			// war began, a drop means one ended.
			int wars = Game.World.theWorld.Sum(c => c.attackedCountries.Count);
			started |= wars > before;
			ended |= wars < before;
			before = wars;
		}
		Assert.True(started && ended);
		Assert.NotEqual(date, Game.Text("Year"));
		Assert.NotEqual(people, Game.World.theWorld.Sum(c => c.people));
		Assert.StartsWith("World Population: ", Game.Text("Population"));
		Assert.True(int.Parse(Game.Text("Influence")) > 200);
	}

	[Fact]
	public void AWarKillsOnBothSidesByPowerAndTerrainAndEndsWithItsLength() {
		Game.Fresh();
		Game.Play("Germany");
		CheckWars world = Game.World;
		Country russia = Game.Country("Russia"), poland = Game.Country("Poland");
		world.StartWar(russia, poland);
		AttackLine line = Game.Find("Line").GetComponent<AttackLine>();
		Assert.Same(russia, line.attacker);
		Assert.Equal(poland.transform.position, line.GetComponent<LineRenderer>().positions[1]);
		long polish = poland.people;
		// 0.1 s is 5 frames; Poland loses at least 1000 / terrainDef, rounded, for example 500
		// with a terrainDef of 2.
		Engine.Run(0.1f);
		Assert.True(polish - poland.people >= Mathf.RoundToInt(1000f / poland.terrainDef));
		// A war length of 1 ends the war at its next round, which removes the line and empties
		// both lists.
		line.warLength = 1;
		Engine.Run(0.1f);
		Assert.Null(Game.Find("Line"));
		Assert.Empty(poland.attackingCountries);
		Assert.Empty(russia.attackedCountries);

		// A war also ends when the attacked side has no people left.
		world.StartWar(russia, poland);
		poland.people = 0;
		Engine.Run(0.2f);
		Assert.Null(Game.Find("Line"));
	}

	[Fact]
	public void CivilWarTerrorNukesAndHelpHappenWhenTheirConditionsHold() {
		// Each round re-forces the conditions the simulation keeps changing: Nigeria weak,
		// aggressive and hostile to all; USA strong, aggressive and hostile to all but Egypt;
		// every other country rich and neutral to a poor Iraq; Egypt with no stability.
		Game.Fresh(5);
		Game.Play("Germany");
		Country terrorist = Game.Country("Nigeria"), nuker = Game.Country("USA"), poor = Game.Country("Iraq"), unstable = Game.Country("Egypt");
		float[,] relations = Game.Field<float[,]>(Game.World, "relations");
		string[] events = { " descends into Civil War.", " launched a Terrorist Attack on ", " launched a Nuclear Attack on ", " send humanitary support to " };
		var seen = new System.Collections.Generic.HashSet<int>();
		// Up to 6000 rounds of 5 frames, until all four headlines have appeared; seen holds
		// indices into events.
		for (int round = 0; round < 6000 && seen.Count < 4; round++) {
			terrorist.power = 1;
			terrorist.aggro = 10;
			nuker.power = 200;
			nuker.aggro = 12;
			foreach (Country c in Game.World.theWorld) {
				relations[terrorist.ID, c.ID] = -2;
				relations[nuker.ID, c.ID] = c == unstable ? 0 : -2;
				relations[c.ID, poor.ID] = 0;
				if (c != poor && c != terrorist) c.wealth = 200;
			}
			poor.wealth = 1;
			poor.infrastruct = 1;
			unstable.stability = 0;
			Engine.Run(0.1f);
			foreach (string news in Game.News) {
				for (int e = 0; e < 4; e++) {
					if (news.Contains(events[e])) seen.Add(e);
				}
			}
		}
		Assert.Equal(4, seen.Count);
		// Once the terror headline has run, at least one country carries terror above 0.
		Assert.Contains(Game.World.theWorld, c => c.terror > 0);
	}

	[Fact]
	public void FriendsSignAPeaceTreatyAndDefeatedCountriesLeaveTheNews() {
		Game.Fresh();
		Game.Play("Germany");
		Country russia = Game.Country("Russia"), poland = Game.Country("Poland");
		// Aggro 10 and a relation of 4 from Russia to Poland lead to the treaty headline within 10
		// frames.
		russia.aggro = 10;
		Game.Field<float[,]>(Game.World, "relations")[russia.ID, poland.ID] = 4f;
		Game.Click("Countries", "ShowNewsLog");
		Engine.Run(0.2f);
		Assert.Contains("Russia and Poland sign a preace treaty.", Game.News);
		poland.people = 0;
		Engine.Run(0.2f);
		// News[0] is the newest entry, and a defeated country's button turns to red 0.25.
		Assert.Equal("Poland was defeated.", Game.News[0]);
		Assert.Equal(0.25f, poland.GetComponentInChildren<Button>().colors.normalColor.r);
	}

	[Fact]
	public void YourDownfallEndsTheGameWithARankAndRestartStartsAgain() {
		Game.Fresh();
		PlayerPrefs.SetInt("skill1", 1);
		Game.Play("Germany");
		// Poland falls first, so Germany, falling next among 24 countries, ranks 23; the game then
		// stops and the politics panel goes.
		Game.Country("Poland").people = 0;
		Engine.Run(0.2f);
		Game.Country("Germany").people = 0;
		Engine.Run(0.2f);
		Assert.Equal("Rank: 23", Game.Text("Rank"));
		Assert.Equal(0, PlayerPrefs.GetInt("gamerunning"));
		Assert.Null(Game.Find("Politics"));
		// RestartGame returns to picking with the figures reset, Germany back at 83,000,000, and
		// skill1 again adds its gain to the new pick at once.
		Game.Click("Countries", "RestartGame");
		Assert.Null(Game.Find("GameOver"));
		Assert.NotNull(Game.Find("SelectTitle"));
		Assert.Equal(83000000, Game.Country("Germany").people);
		Country france = Game.Country("France");
		Game.Click("France", "ShowInfo");
		Game.Click("Countries", "CountrySelected");
		Assert.InRange(france.people - france.startPeople, 2900000, 3100000);
	}

	[Fact]
	public void WorldPeaceScoresAndLevelsUp() {
		Game.Fresh();
		Game.Play("Germany");
		// With no aggro and no civil war anywhere, peace comes within 10 frames; after 8 s more
		// (400 frames) the results are shown.
		foreach (Country c in Game.World.theWorld) {
			c.aggro = 0;
			c.civilWar = false;
		}
		Engine.Run(0.2f);
		Assert.NotNull(Game.Find("Peace"));
		Assert.Equal(0, PlayerPrefs.GetInt("gamerunning"));
		Engine.Run(8f);
		Assert.Equal("Difficulty: EASY", Game.Text("Display0"));
		// An easy peace gives 200 XP, raises Level from 0 to 1 (shown as Level: 2), grants one
		// skill point and sets Germany's character in countries to 1; the competitors are the
		// other 23 countries.
		Assert.Equal("XP: 200", Game.Text("Display1"));
		Assert.StartsWith("Survivors: ", Game.Text("Display2"));
		Assert.Equal("Competitors: 23", Game.Text("Display4"));
		Assert.True(int.Parse(Game.Text("Display6")) >= 50);
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal(1, PlayerPrefs.GetInt("points"));
		Assert.Equal('1', PlayerPrefs.GetString("countries")[0]);
		Assert.Equal("Level: 2", Game.Text("Level"));
		Game.Click("Peace", "HideResults");
		Assert.Null(Game.Find("Result0"));
		Game.Click("Countries", "RestartGame");
		Game.Click("Germany", "ShowInfo");
		Game.Click("Countries", "CountrySelected");
		Engine.Run(0.6f);
		foreach (Country c in Game.World.theWorld) {
			c.aggro = 0;
			c.civilWar = false;
		}
		Engine.Run(0.2f);
		Assert.NotNull(Game.Find("Peace"));
		// On a second peace, Continue hides the panel and the game runs on, with gamerunning at 1
		// a second later.
		Game.Click("Countries", "Continue");
		Assert.Null(Game.Find("Peace"));
		Engine.Run(1f);
		Assert.Equal(1, PlayerPrefs.GetInt("gamerunning"));
	}

	[Fact]
	public void QuittingSavesAndTheNextStartResumesTheGame() {
		Game.Fresh();
		Game.Play("Germany");
		// Three seconds of play and one bought politic give a state to compare after quitting.
		Engine.Run(3f);
		Game.Click("Countries", "ActivatePolitic", 1);
		float influence = Game.Field<float>(Game.World, "precisePolitics");
		int year = Game.World.currentYear;
		string date = Game.Text("Year");
		// OnApplicationQuit writes the save file under persistentDataPath, which Fresh placed in a
		// new temp HOME.
		Engine.Broadcast("OnApplicationQuit");
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "save")));

		// With a save, the menu opens the map by itself within 0.3 s; 0.15 s later Germany,
		// influence and year are restored and no intro shows, and a second later the clock has
		// moved again.
		Game.Load("MainMenu");
		Engine.Run(0.3f);
		Assert.NotNull(Game.Find("Countries"));
		Engine.Run(0.15f);
		Country germany = Game.Country("Germany");
		Assert.True(germany.isPlayerCountry);
		Assert.Equal(influence, Game.Field<float>(Game.World, "precisePolitics"));
		Assert.Equal(year, Game.World.currentYear);
		Assert.Null(Game.Find("Intro"));
		Engine.Run(1f);
		Assert.NotEqual(date, Game.Text("Year"));
	}

	[Fact]
	public void PausingSavesEveryFieldAndLoadRestoresIt() {
		Game.Fresh();
		Game.Play("Germany");
		Game.Click("Countries", "ActivatePolitic", 15);
		// Pausing with true saves; a new Data reading the file must match it field by field,
		// arrays element by element, and for the first country every CountryData field.
		Engine.Broadcast("OnApplicationPause", true);
		Data saved = Game.Field<Data>(Game.World, "saveFile");
		Data loaded = new Data();
		loaded.Load();
		foreach (var f in typeof(Data).GetFields()) {
			if (f.FieldType.IsArray && f.FieldType != typeof(CountryData[])) Assert.Equal((System.Collections.IEnumerable)f.GetValue(saved), (System.Collections.IEnumerable)f.GetValue(loaded));
			else if (f.FieldType != typeof(CountryData[])) Assert.Equal(f.GetValue(saved), f.GetValue(loaded));
		}
		foreach (var f in typeof(CountryData).GetFields()) Assert.Equal(f.GetValue(saved.allCountries[0]), f.GetValue(loaded.allCountries[0]));
		Assert.Equal(1000, loaded.allCountries[0].neutrality);
		// Neutrality reads back as 1000 and politic 15's cost as 400.
		Assert.Equal(400, loaded.politicCosts[15]);
	}
}
