// The player's tools: policies, actions on a target, the politics panel, relations, news and hints.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests the player's policies through the shared Game fixture. Each test resets it with
/// Game.Fresh, picks Germany with Game.Play, then runs CheckWars.ActivatePolitic by index, either
/// directly or through UI clicks. It then checks country fields, the influence total, policy costs,
/// cooldowns and the news list. A policy that needs a target waits until the next ShowInfo on a
/// country, or until CancelTarget clears it. Behaviour that unfolds over frames, such as tooltips,
/// explosions, the ticker and dead countries leaving panels, is advanced with Engine.Run and
/// Engine.Frame.
/// </summary>
public class PoliticsTests {

	/// <summary>
	/// Reads the world's precisePolitics float by field name through Game.Field, so the influence
	/// balance can be compared before and after a policy.
	/// </summary>
	static float Influence { get { return Game.Field<float>(Game.World, "precisePolitics"); } }

	[Fact]
	public void PoliciesOnYourOwnCountryChangeItsFiguresAndCostInfluence() {
		Game.Fresh();
		Game.Play("Germany");
		Country germany = Game.Country("Germany");
		float power = germany.power, infra = germany.infrastruct, stability = germany.stability;
		// Policy 25 runs before the reading is taken, so the 150 drop checked below belongs to
		// policy 1 alone.
		Game.World.ActivatePolitic(25);
		float before = Influence;
		Game.World.ActivatePolitic(1);
		Assert.Equal(power + 30f, germany.power);
		Assert.Equal(300, germany.powerPolitics);
		Assert.Equal(before - 150f, Influence);
		// News[0] holds the newest message.
		Assert.Equal("Germany increased military efforts to support armed forces.", Game.News[0]);
		Game.World.ActivatePolitic(0);
		Assert.Equal(1000, germany.birthBonus);
		Game.World.ActivatePolitic(2);
		Assert.Equal(infra + 10f, germany.infrastruct);
		Game.World.ActivatePolitic(4);
		Assert.Equal(stability + 30f, germany.stability);
		Game.World.ActivatePolitic(10);
		Assert.Equal(1000, germany.happinessBonus);
		// Known starting values make the effects exact: terror 7 becomes 2, and aggro 3 becomes 0.
		germany.terror = 7f;
		Game.World.ActivatePolitic(8);
		Assert.Equal(2f, germany.terror);
		germany.aggro = 3f;
		Game.World.ActivatePolitic(9);
		Assert.Equal(0f, germany.aggro);
		// With the politics field set to -150, a second stability policy must leave stability
		// where the first one put it, so a policy is refused when influence is short.
		Game.SetField(Game.World, "politics", -150);
		Game.World.ActivatePolitic(4);
		Assert.Equal(stability + 30f, germany.stability);
	}

	[Fact]
	public void RisingPoliciesGetDearerAndPeacefulOnesEndYourWars() {
		Game.Fresh();
		Game.Play("Germany");
		Country germany = Game.Country("Germany");
		float modifier = germany.politicModifier, dist = germany.wealthdist;
		// Costs are read after one use: policy 3 then costs 225, policy 14 costs 150, and policy
		// 15 costs 400.
		Game.World.ActivatePolitic(3);
		Assert.Equal(modifier + 0.01f, germany.politicModifier);
		Assert.Equal(225, Game.World.politicCosts[3]);
		Game.World.ActivatePolitic(14);
		Assert.Equal(dist + 0.5f, germany.wealthdist);
		Assert.Equal(150, Game.World.politicCosts[14]);

		// Wars are started in both directions, so policy 9 can be seen clearing the wars Germany
		// started and policy 15 the wars started against it.
		Game.World.StartWar(germany, Game.Country("France"));
		Game.World.ActivatePolitic(9);
		Assert.Empty(germany.attackedCountries);
		Game.World.StartWar(Game.Country("Poland"), germany);
		Game.World.ActivatePolitic(15);
		Assert.Empty(germany.attackingCountries);
		Assert.Equal(1000, germany.neutrality);
		Assert.Equal(400, Game.World.politicCosts[15]);
		// No object named Line is left once both peace policies have run.
		Assert.Null(Game.Find("Line"));
	}

	[Fact]
	public void ActionsOnATargetWaitForTheTargetOrCancel() {
		Game.Fresh();
		Game.Play("Germany");
		Country germany = Game.Country("Germany"), france = Game.Country("France");
		// Index 6 needs a target. Activating it opens SelectTarget, and the next ShowInfo on a
		// country carries the action out and closes the selection.
		Game.Click("Countries", "ActivatePolitic", 6);
		Assert.NotNull(Game.Find("SelectTarget"));
		Game.Click("France", "ShowInfo");
		Assert.Contains(france, germany.attackedCountries);
		Assert.Null(Game.Find("SelectTarget"));
		Assert.Contains("Germany declares war on France.", Game.News);
		Assert.Equal(50, Game.Field<int>(Game.World, "warCooldown"));
		Assert.Equal(75, Game.Field<int>(Game.World, "warCDBase"));

		Game.Click("Countries", "ActivatePolitic", 7);
		Game.Click("Poland", "ShowInfo");
		// The last argument is a precision of one decimal place. The entry read as [Poland,
		// Germany] must round to 2.
		Assert.Equal(2f, Game.Field<float[,]>(Game.World, "relations")[Game.Country("Poland").ID, germany.ID], 1);

		Game.Click("Countries", "ActivatePolitic", 11);
		// CancelTarget resets targetAction to 0 and closes the selection, so the second activation
		// of policy 11 starts from a clean state.
		Game.Click("Countries", "CancelTarget");
		Assert.Equal(0, Game.World.targetAction);
		Assert.Null(Game.Find("SelectTarget"));
		Game.Click("Countries", "ActivatePolitic", 11);
		Game.Click("Ukraine", "ShowInfo");
		Assert.True(Game.Country("Ukraine").aggro > 8f);
	}

	[Fact]
	public void StrikesOnATargetKillAndSourRelations() {
		Game.Fresh();
		Game.Play("Germany");
		Country target = Game.Country("Brazil");
		float[,] relations = Game.Field<float[,]>(Game.World, "relations");
		long people = target.people;
		Game.World.ActivatePolitic(5);
		target.ShowInfo();
		// The strike's toll is random but bounded: the loss must lie between 1.3 and 6.5 million
		// people.
		Assert.InRange(people - target.people, 1300000, 6500000);
		// Countries not involved react as well: the Germany–France relation drops to about -1.
		Assert.Equal(-1f, relations[Game.Country("Germany").ID, Game.Country("France").ID], 1);
		Assert.NotNull(Game.Find("Nuke(Clone)"));

		Game.World.ActivatePolitic(12);
		Game.Country("Mexico").ShowInfo();
		Assert.Equal(-1f, relations[Game.Country("Canada").ID, Game.Country("Mexico").ID], 1);

		people = target.people;
		Game.World.ActivatePolitic(13);
		target.ShowInfo();
		Assert.True(people - target.people >= 1000000);
		Assert.NotNull(Game.Find("PlanetTarget"));
		// 1.6 seconds lets the planet strike play out, replacing the PlanetTarget marker with a
		// PlanetExplosion clone; planCDBase then reads 2250.
		Engine.Run(1.6f);
		Assert.NotNull(Game.Find("PlanetExplosion(Clone)"));
		Assert.Null(Game.Find("PlanetTarget"));
		Assert.Equal(2250, Game.Field<int>(Game.World, "planCDBase"));
	}

	[Fact]
	public void ThePoliticsPanelShowsCostsCooldownsAndATooltipOnALongPress() {
		Game.Fresh();
		Game.Play("Germany");
		Game.Click("Countries", "ShowPolitics");
		Assert.Equal("Cost: 100", Game.World.costTexts[0].text);
		// Before any use, option 13 is disabled and option 1 is enabled; after the war, option 6
		// shows a cooldown instead of its cost.
		Assert.False(Game.World.politicOptions[13].interactable);
		Assert.True(Game.World.politicOptions[1].interactable);
		Game.World.ActivatePolitic(6);
		Game.Country("France").ShowInfo();
		Game.Click("Countries", "ShowPolitics");
		Assert.StartsWith("Cooldown: ", Game.World.costTexts[6].text);
		Assert.False(Game.World.politicOptions[6].interactable);

		PoliticParameters option = Game.Find("Option1").GetComponent<PoliticParameters>();
		// Holding the mouse and running 1.1 seconds counts as a long press and shows the tooltip.
		// While it shows, SendInfo does not apply the policy.
		UnityEngine.Input.SetMouse(new Vector3(300, 300, 0), true);
		option.ShowToolTip();
		Engine.Run(1.1f);
		Assert.Equal("Armed forces: costs 150 influence.", Game.Text("TooltipText"));
		float power = Game.Country("Germany").power;
		option.SendInfo();
		Assert.Equal(power, Game.Country("Germany").power);
		// Releasing the button and one frame remove the tooltip, after which SendInfo applies
		// policy 1 again, adding 30 power.
		UnityEngine.Input.SetMouse(new Vector3(300, 300, 0), false);
		Engine.Frame();
		Assert.Null(Game.Find("Tooltip"));
		option.SendInfo();
		Assert.Equal(power + 30f, Game.Country("Germany").power);
	}

	[Fact]
	public void TheRelationsPanelListsTheLivingCountries() {
		Game.Fresh();
		Game.Play("Germany");
		// The written entry is the one the panel shows for France, formatted to two decimals: 3.5
		// appears as 3.50.
		Game.Field<float[,]>(Game.World, "relations")[Game.Country("France").ID, 0] = 3.5f;
		Game.Click("Countries", "ShowRelationPanel");
		Assert.Equal("Relations for: Germany", Game.Text("RelationsFor"));
		Text[] rows = Game.Find("RelationPanel").GetComponentsInChildren<Text>();
		Assert.Equal(24, rows.Length);
		Assert.Equal("France: 3.50", rows[2].text);
		Vector3 camera = Game.Find("Main Camera").transform.position;
		// A 20-pixel drag while the panel is open must leave the camera where it was.
		UnityEngine.Input.SetMouse(new Vector3(500, 500, 0), true);
		Engine.Frame();
		UnityEngine.Input.SetMouse(new Vector3(520, 500, 0), true);
		Engine.Frame();
		UnityEngine.Input.SetMouse(new Vector3(520, 500, 0), false);
		Assert.Equal(camera, Game.Find("Main Camera").transform.position);
		Game.Click("Countries", "ShowRelationPanel");
		Assert.Null(Game.Find("Relations"));

		Game.Country("France").people = 0;
		// 0.2 seconds lets the dead country leave the list: 24 texts become 23, and the United
		// Kingdom moves into France's row.
		Engine.Run(0.2f);
		Game.Click("Countries", "ShowRelationPanel");
		rows = Game.Find("RelationPanel").GetComponentsInChildren<Text>();
		Assert.Equal(23, rows.Length);
		Assert.StartsWith("United Kingdom: ", rows[2].text);

		Game.Click("Countries", "ShowRelationPanel");
		// Poland dies with no frame between closing and reopening, so the text count stays at 23
		// and the last row is blanked rather than removed.
		Game.Country("Poland").people = 0;
		Game.Click("Countries", "ShowRelationPanel");
		Assert.Equal(string.Empty, Game.Find("RelationPanel").GetComponentsInChildren<Text>()[22].text);
	}

	[Fact]
	public void TheNewsTickerScrollsAndTheLogKeepsTheLastTen() {
		Game.Fresh();
		Game.Play("Germany");
		ScrollText news = Game.Find("ScrollerText").GetComponent<ScrollText>();
		news.AttachText("First news", true);
		Engine.Frame();
		// The ticker wraps each message in asterisks and ends it with a space.
		Assert.Equal("*** First news *** ", Game.Text("Ticker"));
		float x = news.scrollText.GetComponent<RectTransform>().anchoredPosition.x;
		Engine.Frame();
		// Each frame moves the ticker 4 units to the left.
		Assert.Equal(x - 4, news.scrollText.GetComponent<RectTransform>().anchoredPosition.x);
		// After 11 more messages the log keeps the ten newest, newest first: News 10 is at the top
		// and News 1 at the bottom, while News 0 and First news are gone.
		for (int i = 0; i < 11; i++) news.AttachText("News " + i, false);
		Game.Click("Countries", "ShowNewsLog");
		Text[] log = Game.Find("NewsLog").GetComponentsInChildren<Text>();
		Assert.Equal("News 10", log[0].text);
		Assert.Equal("News 1", log[9].text);
		Assert.Equal(Color.black, log[0].color);
		// One click anywhere closes the log.
		UnityEngine.Input.SetMouse(new Vector3(500, 600, 0), true);
		Engine.Frame();
		UnityEngine.Input.SetMouse(new Vector3(500, 600, 0), false);
		Assert.Null(Game.Find("NewsLog"));
		Game.Find("Speed").GetComponent<Slider>().value = -2;
		// A speed slider value of -2 gives the ticker a speed of 12.
		Assert.Equal(12, news.speed);
	}

	[Fact]
	public void HintsExplainTheSimulation() {
		Game.Fresh();
		Game.Play("Germany");
		// Opening shows the spoiler warning, Hint3 switches the text, and a second ShowHints
		// closes the panel.
		Game.Click("Countries", "ShowHints");
		Assert.StartsWith("Spoiler Warning!", Game.Text("HintText"));
		Game.Click("Hint3", "ShowHint");
		Assert.StartsWith("Infrastructure determines", Game.Text("HintText"));
		Game.Click("Countries", "ShowHints");
		Assert.Null(Game.Find("Hints"));
	}
}
