// The main menu: the menu, the lodge, the scenario screen, donations; and the helpers on both scenes.
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

	/// <summary>
	/// Opens the menu past the intro with the given Level, then plays 10 frames.
	/// </summary>
	static void Menu(int level = 0) {
		Game.Fresh();
		PlayerPrefs.SetInt("intro", 1);
		PlayerPrefs.SetInt("Level", level);
		Game.Load("MainMenu");
		Engine.Run(0.2f);
	}

	[Fact]
	public void TheFirstLaunchGoesStraightToTheMapAndSignInIsRefused() {
		Game.Fresh();
		Game.Load("MainMenu");
		Engine.Run(0.2f);
		// With no prefs at all, the first launch ends on the map; sign-in fails here, leaving
		// gplay at 2, and no scenario or master scenario is set.
		Assert.NotNull(Game.Find("Countries"));
		Assert.Equal(2, PlayerPrefs.GetInt("gplay"));
		Assert.Equal(-1, PlayerPrefs.GetInt("scenario"));
		Assert.Equal(0, PlayerPrefs.GetInt("masterSc"));
	}

	[Fact]
	public void TheMenuShowsThisPlatformsButtonsAsksBeforeExitAndStartsANewGame() {
		Menu();
		// Loading the menu while a Local platform is active must leave that platform in place;
		// this build shows Download but neither GPlay nor Donate.
		Social.Active = new UnityEngine.SocialPlatforms.Local();
		Game.Load("MainMenu");
		Assert.IsType<UnityEngine.SocialPlatforms.Local>(Social.Active);
		Assert.Null(Game.Find("Countries"));
		Assert.Null(Game.Find("GPlay"));
		Assert.Null(Game.Find("Donate"));
		Assert.NotNull(Game.Find("Download"));
		Assert.Contains("OpenURL: http://www.facebook.com/worldpeacesimulator/", Game.Stderr(() => Game.Click("MainMenu", "VisitFacebook")));
		// SendMessage runs no frame, unlike Click: Loading shows first, and the next frame opens
		// the map.
		Game.Find("MainMenu").SendMessage("StartGame");
		Assert.NotNull(Game.Find("Loading"));
		Engine.Frame();
		Assert.NotNull(Game.Find("Countries"));

		Game.Play("Germany");
		// ExitGame asks first; DontExit closes the question, ReallyExit ends the game, and 10
		// frames later the menu is back.
		Game.Click("Exit", "ExitGame");
		Assert.NotNull(Game.Find("ExitQuestion"));
		Game.Click("Exit", "DontExit");
		Assert.Null(Game.Find("ExitQuestion"));
		Game.Click("Exit", "ExitGame");
		Game.Click("Exit", "ReallyExit");
		Assert.Equal(0, PlayerPrefs.GetInt("gamerunning"));
		Engine.Run(0.2f);
		Assert.NotNull(Game.Find("Menu"));
	}

	[Fact]
	public void TheLodgeShowsTheLevelAndSpendsSkillPointsThatWorkInTheGame() {
		// Level 3 shows as Level: 4. With 2 points, the first Skill6 click spends one, the second
		// is refused because skill 6 is yes or no, the first Skill1 click spends the last point
		// and the second finds none: skill6 1, skill1 1, points 0.
		Menu(3);
		PlayerPrefs.SetInt("points", 2);
		Game.Click("MainMenu", "OpenLodge");
		Assert.Equal("Level: 4", Game.Text("LevelText"));
		Assert.Null(Game.Find("Menu"));
		Game.Click("Skill6", "SendMyID");
		Game.Click("Skill6", "SendMyID");
		Assert.Equal(1, PlayerPrefs.GetInt("skill6"));
		Game.Click("Skill1", "SendMyID");
		Game.Click("Skill1", "SendMyID");
		Assert.Equal(1, PlayerPrefs.GetInt("skill1"));
		Assert.Equal(0, PlayerPrefs.GetInt("points"));
		Game.Click("MainMenu", "CloseLodge");
		// Within 1.1 s (55 frames) of closing, Lodge is gone and Menu is back.
		Engine.Run(1.1f);
		Assert.Null(Game.Find("Lodge"));
		Assert.NotNull(Game.Find("Menu"));

		Game.Play("Germany");
		// skill1 lifts the picked Germany from its 83,000,000 start to above 85 million.
		Assert.True(Game.Country("Germany").people > 85000000);
	}

	[Fact]
	public void TheScenarioScreenLocksUnpaidScenariosUntilAPurchaseOrAMasterPoint() {
		Menu();
		Game.Click("ScenarioScreen", "ShowWindow");
		Assert.Null(Game.Find("NewGame"));
		Assert.NotNull(Game.Find("Scenario4"));
		// Scenario1 is unpaid: BuyButton carries id 1, which BuyScenario turns into sc1, and the
		// master button is off without master points.
		Game.Click("Scenario1", "Clicked");
		Assert.Equal("Kim Jong's Nuclear Mayhem", Game.Text("ScenarioTitle"));
		Assert.Equal("Price: 1.99", Game.Text("Price"));
		Assert.Equal(1, Game.Find("BuyButton").GetComponent<BuyScenario>().id);
		Assert.False(Game.Find("MasterButton").GetComponent<Button>().interactable);
		// BuyItem completes no purchase here, so no StartButton appears, and neither start path
		// opens the map.
		Game.Click("BuyButton", "Buy");
		Assert.Null(Game.Find("StartButton"));
		Game.Click("ScenarioScreen", "StartScenario");
		Assert.Null(Game.Find("Countries"));
		Game.Click("MasterPoints", "StartMaster");
		Assert.Null(Game.Find("Countries"));
		// One bonus point enables the master button once the window is opened again.
		PlayerPrefs.SetInt("bonuspoints", 1);
		Game.Click("ScenarioScreen", "ShowWindow");
		Assert.True(Game.Find("MasterButton").GetComponent<Button>().interactable);
		// Completing the purchase of sc1 swaps BuyButton for StartButton at once, with no frame
		// run.
		SoomlaStore.CompletePurchase("sc1");
		Assert.NotNull(Game.Find("StartButton"));
		Assert.Null(Game.Find("BuyButton"));
		Game.Click("ScenarioScreen", "HideWindow");
		Assert.NotNull(Game.Find("NewGame"));
		Assert.Null(Game.Find("Donate"));
	}

	[Fact]
	public void StartingAScenarioOpensTheMapByItsRules() {
		Menu();
		Game.Click("ScenarioScreen", "ShowWindow");
		Game.Click("Scenario0", "Clicked");
		// Scenario 0 starts without a purchase; Click's frame ends by loading the map, and the
		// extra frame runs its Start, which fills Intro.
		Game.Click("ScenarioScreen", "StartScenario");
		Engine.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("scenario"));
		Assert.StartsWith("Spread the zombie plague", Game.Text("Intro"));

		// Level 10 yields one master point; StartMaster spends it on scenario 2 and sets masterSc.
		Menu(10);
		Game.Click("ScenarioScreen", "ShowWindow");
		Game.Click("Scenario2", "Clicked");
		Assert.Equal("1", Game.Text("MasterPointsText"));
		Assert.True(Game.Find("MasterButton").GetComponent<Button>().interactable);
		Game.Click("MasterPoints", "StartMaster");
		Engine.Frame();
		Assert.Equal(2, PlayerPrefs.GetInt("scenario"));
		Assert.Equal(1, PlayerPrefs.GetInt("pointsspent"));
		Assert.Equal(1, PlayerPrefs.GetInt("masterSc"));
		Assert.StartsWith("To conquer a country", Game.Text("Intro"));
	}

	[Fact]
	public void TheDonationPanelShowsPricesAndDonatingBuysNothing() {
		Menu();
		// Donation is an inactive root, which Find misses; after OpenDonation one frame shows the
		// prices, and BuySmall thanks the player but leaves the small balance at 0.
		DonationPanel donation = Game.Inactive("Donation").GetComponent<DonationPanel>();
		donation.OpenDonation();
		Engine.Frame();
		Assert.Equal("Donate 0.99", donation.btnTexts[0].text);
		Assert.Equal("Donate 2.99", donation.btnTexts[1].text);
		donation.BuySmall();
		Assert.NotNull(Game.Find("ThankYou"));
		Assert.Equal(0, StoreInventory.GetItemBalance("small"));
		donation.CloseDonation();
		Assert.Null(Game.Find("Donation"));
		Assert.Null(Game.Find("Donate"));
	}

	[Fact]
	public void TheMapCameraPansByDragAndZoomsByPinch() {
		Game.Fresh();
		Game.OpenMap();
		Transform camera = Game.Find("Main Camera").transform;
		// ZoomMap ignores the frame in which the button goes down and only records the mouse; the
		// next frame's move of (20, 10) pans the camera by the opposite, to (-20, -10).
		UnityEngine.Input.SetMouse(new Vector3(500, 500, 0), true);
		Engine.Frame();
		UnityEngine.Input.SetMouse(new Vector3(520, 510, 0), true);
		Engine.Frame();
		Assert.Equal(new Vector3(-20, -10, 0), camera.position);
		// After StopPanning, a further drag leaves the camera where it is.
		Game.World.bottomPanel.GetComponent<DontPan>().StopPanning();
		UnityEngine.Input.SetMouse(new Vector3(560, 510, 0), true);
		Engine.Frame();
		Assert.Equal(new Vector3(-20, -10, 0), camera.position);
		UnityEngine.Input.SetMouse(new Vector3(560, 510, 0), false);
		Engine.Frame();

		// A frame earlier the fingers were 80 apart (position minus delta), now they are 100
		// apart; this spread leaves orthographicSize at 290.
		UnityEngine.Input.SetTouches(
			new Touch { position = new Vector2(100, 100), deltaPosition = new Vector2(-10, 0) },
			new Touch { position = new Vector2(200, 100), deltaPosition = new Vector2(10, 0) });
		Engine.Frame();
		Assert.Equal(290f, camera.GetComponent<Camera>().orthographicSize);
	}

	[Fact]
	public void SmallHelpersCloseWindowsRemoveEffectsFitWindowsAndOpenLinks() {
		Game.Fresh();
		Game.OpenMap();
		Game.Click("Countries", "StartGame");
		Game.Click("Germany", "ShowInfo");
		Game.Click("Cancel", "CloseMe");
		Assert.Null(Game.Find("InfoPanel"));
		Game.World.NukeCountry(Game.Country("France"), Game.Country("Russia"));
		// The nuke effect still exists at 1.9 s (95 frames) and is gone by 2.1 s.
		Engine.Run(1.9f);
		Assert.NotNull(Game.Find("Nuke(Clone)"));
		Engine.Run(0.2f);
		Assert.Null(Game.Find("Nuke(Clone)"));

		Menu();
		Game.Click("ScenarioScreen", "ShowWindow");
		RectTransform window = Game.Find("ScScreen").GetComponent<RectTransform>();
		// The window fits a height of 460 / 1.1, about 418.18, and lowers its anchored y by half
		// the cut: 327 - 20.91 = 306.09, checked to two places.
		Assert.Equal(460f / 1.1f, window.sizeDelta.y, 2);
		Assert.Equal(327f - (460f - 460f / 1.1f) / 2f, window.anchoredPosition.y, 2);
		bool full = Screen.fullScreen;
		Game.Click("FullScreen", "ToggleFullscreen");
		Assert.NotEqual(full, Screen.fullScreen);
		// OpenUrl writes the link to standard error, which Stderr captures.
		Assert.Contains("play.google.com/store/apps/details?id=com.torteren.worldpeace", Game.Stderr(() => Game.Click("Download", "OpenUrl")));
	}
}
