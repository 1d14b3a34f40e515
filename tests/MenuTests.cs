/*
 * Exercises the pause, quit, level-button, message, main-menu and badge components by building
 * small scenes, pressing keys or buttons, advancing time and checking panels, time scale, loaded
 * level names and the draw state of sprites. The static helpers compose: panels makes a panel
 * manager, gameGUI hands one to SubMenuGameGUI, button aims a UIButton at a named method, and menu
 * registers and loads a scene named "Menu". Several tests set shared static state such as
 * PlayerPrefs, Application.platform, Time.timeScale or CrystalUnityBasic.Instance. Each test ends
 * by asserting that Engine.Errors is empty, so any error logged during the run fails it.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests {

	/// <summary>
	/// Makes one UIPanel child per name under a manager, then brings in names[0] so CurrentPanel
	/// starts on the first name; an empty names array throws IndexOutOfRangeException at that line.
	/// </summary>
	static UIPanelManager panels(Transform parent, params string[] names) {
		UIPanelManager manager = LevelScene.Make("Panels", 0, 0, parent).AddComponent<UIPanelManager>();
		foreach (string name in names) {
			LevelScene.Make(name, 0, 0, manager.transform).AddComponent<UIPanel>();
		}
		manager.BringIn(names[0]);
		return manager;
	}

	/// <summary>
	/// The method is given only as a string, so a misspelt name shows up only when the test calls
	/// Press and checks that method's effects on target.
	/// </summary>
	static UIButton button(MonoBehaviour target, string method) {
		UIButton button = LevelScene.Make(method, 0, 0).AddComponent<UIButton>();
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = method;
		return button;
	}

	/// <summary>
	/// Holds the key for exactly one frame so it reads as a single press, then runs a second so
	/// transitions settle; the pause test relies on the cover alpha reaching exactly 1 or 0 within
	/// that second.
	/// </summary>
	static void press(KeyCode key) {
		Input.SetKey(key, true);
		Engine.Frame();
		Input.SetKey(key, false);
		Engine.Run(1f);
	}

	/// <summary>
	/// Alpha of the background cover: the pause test expects 1 while paused and 0 once play
	/// resumes.
	/// </summary>
	static float cover() {
		return SceneHelper.Find<BackgroundController>().Cover.renderer.material.color.a;
	}

	/// <summary>
	/// GameUI is listed first, so the game starts on it; PauseUI and AreYouSureUI are the panels
	/// the Menu and Escape keys move between.
	/// </summary>
	static UIPanelManager gameGUI() {
		SubMenuGameGUI menu = LevelScene.Make("GameGUI", 0, 0).AddComponent<SubMenuGameGUI>();
		return menu.GameGUIPanelManager = panels(menu.transform, "GameUI", "PauseUI", "AreYouSureUI");
	}

	/// <summary>
	/// Runs one frame after loading so the built components have updated before the caller's first
	/// assertion.
	/// </summary>
	static void menu(Action build) {
		SceneHelper.Fresh();
		Engine.RegisterScene("Menu", build);
		Application.LoadLevel("Menu");
		Engine.Frame();
	}

	[Fact]
	public void TheMenuKeyPausesAndResumesAndTheMenuButtonLoadsTheMenu() {
		UIPanelManager manager = null;
		UIButton menuButton = null;
		SceneHelper.Spawned(p => {
			manager = gameGUI();
			menuButton = button(SceneHelper.Find<GuiController>(), "BtnMenuPressed");
		});
		// The first Menu press pauses (timeScale 0, cover alpha 1) and the second undoes all three
		// changes.
		press(KeyCode.Menu);
		Assert.Equal("PauseUI", manager.CurrentPanel.name);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, cover());
		press(KeyCode.Menu);
		Assert.Equal("GameUI", manager.CurrentPanel.name);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, cover());
		// Lands on "MenuFree", the scene the level-button test links to the full-version flag
		// being 0.
		menuButton.Press();
		Assert.Equal("MenuFree", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EscapeAsksBeforeLeavingAndResumesFromThePausePanel() {
		UIPanelManager manager = null;
		SceneHelper.Spawned(p => manager = gameGUI());
		press(KeyCode.Escape);
		Assert.Equal("AreYouSureUI", manager.CurrentPanel.name);
		Assert.Equal(0, Time.timeScale);
		// A second Escape leaves AreYouSureUI in place; Escape resumes the game only from PauseUI,
		// which is why PauseUI is brought in by hand first.
		press(KeyCode.Escape);
		Assert.Equal("AreYouSureUI", manager.CurrentPanel.name);
		manager.BringIn("PauseUI");
		press(KeyCode.Escape);
		Assert.Equal("GameUI", manager.CurrentPanel.name);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Engine.Errors);
	}

	[Theory, InlineData(false), InlineData(true)]
	public void LevelButtonsLoadTheirLevelTheCurrentOneOrTheVersionsMenu(bool full) {
		SceneHelper.Fresh();
		// Must be set before the level loads, since it decides whether quitting to "Menu" ends on
		// Menu or MenuFree.
		PlayerPrefs.SetInt(GameEnums.PlayerPrefEnum.FullGameVersion.ToString(), full ? 1 : 0);
		UIBtnLoadSceneInherited again = null, next = null;
		UIBtnLoadScene quit = null;
		UIButton resume = null;
		SceneHelper.Level("Level_s01e03", p => {
			// Again gets no LevelEnumToLoad, so its scene becomes the current level,
			// "Level_s01e03"; Next takes the name of its enum, "Level_s01e04".
			again = LevelScene.Make("Again", 0, 0).AddComponent<UIBtnLoadSceneInherited>();
			next = LevelScene.Make("Next", 0, 0).AddComponent<UIBtnLoadSceneInherited>();
			next.LevelEnumToLoad = GameEnums.LevelEnum.Level_s01e04;
			quit = LevelScene.Make("Quit", 0, 0).AddComponent<UIBtnLoadScene>();
			quit.scene = "Menu";
			LevelScene.Make("QuitToMenu", 0, 0).AddComponent<SubMenuQuitToMenu>().QuitBtn = quit;
			resume = button(LevelScene.Make("RestartResume", 0, 0).AddComponent<SubMenuRestartResume>(), "BtnPressed");
		});
		Engine.Run(3f);
		GuiController gui = SceneHelper.Find<GuiController>();
		// Opens the achievement panel so the resume press can be seen closing it, which leaves
		// CurrentPanel null.
		gui.AchievementPanelManager.BringIn(gui.AchievementPanel);
		resume.Press();
		Assert.Null(gui.AchievementPanelManager.CurrentPanel);
		Assert.Equal("Level_s01e03", again.scene);
		Assert.Equal("Level_s01e04", next.scene);
		quit.Press();
		Assert.Equal(full ? "Menu" : "MenuFree", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AGameMessageShowsFadesAndGoes() {
		GameMessage message = null;
		SceneHelper.Spawned(p => {
			message = LevelScene.Make("Message", 0, 0).AddComponent<GameMessage>();
			message.Headline = "Watch out";
			message.MessageTextLines = new[] { "Spikes", "ahead" };
			message.dangerbox = true;
			message.MyBackground = LevelScene.Sprite(LevelScene.Make("Back", 0, 0, message.transform));
			message.MyBackground02 = LevelScene.Sprite(LevelScene.Make("Back2", 0, 0, message.transform));
			message.HeadlineSprite = LevelScene.Text("Headline", message.transform);
			message.TextSprite = LevelScene.Text("Text", message.transform);
		});
		Renderer back2 = message.MyBackground02.renderer;
		Assert.False(message.HeadlineSprite.renderer.enabled || back2.enabled);
		message.RevealMessage();
		Engine.Frame();
		Assert.True(message.TextSprite.renderer.enabled && back2.enabled);
		// Each text line is followed by Environment.NewLine, so the joined text ends with a
		// trailing newline.
		Assert.Equal("Spikes" + Environment.NewLine + "ahead" + Environment.NewLine, message.TextSprite.Text);
		// Timeline after reveal: fully opaque at 2 s, fading by 5.5 s and destroyed by 6.5 s.
		Engine.Run(2f);
		Assert.Equal(1, back2.material.color.a);
		Engine.Run(3.5f);
		Assert.True(back2.material.color.a < 1);
		Engine.Run(1f);
		// Uses == rather than Assert.Null because Unity's overloaded equality reports a destroyed
		// object as null while the C# reference itself is still set.
		Assert.True(message == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MainMenuButtonsOpenTheirAddressesQuitAndReview() {
		UIButton[] buttons = null;
		UIPanelManager manager = null;
		GameObject shop = null;
		BoxCollider play = null;
		// Made before the menu so both Storekitloaders share this one prefab; the test later
		// expects exactly one IABAndroidManager in the scene despite the two loaders.
		GameObject billing = Engine.Prefab("StoreKitAndroid");
		billing.AddComponent<IABAndroidManager>();
		menu(() => {
			GameObject main = LevelScene.Make("MainMenu", 0, 0);
			manager = panels(main.transform, "Main", "Review");
			buttons = new UIButton[] {
				button(main.AddComponent<SubMenuWebsite>(), "GotoWebsite"),
				button(main.AddComponent<SubMenuVideo>(), "PlayYoutubeVideo"),
				button(main.AddComponent<SubMenuGetFullVersion>(), "GotoStore"),
				button(main.AddComponent<SubMenuQuitGame>(), "QuitGame"),
				button(main.AddComponent<SubMenuReview>(), "ReviewYes"),
				button(main.GetComponent<SubMenuReview>(), "ReviewNo")
			};
			shop = LevelScene.Make("Shop", 0, 0);
			GameObject onOff = LevelScene.Make("ShopOnOff", 0, 0);
			onOff.AddComponent<SubMenuShopOnOff>().ShopContainer = shop;
			SubMenuPlayButton playButton = LevelScene.Make("Play", 0, 0).AddComponent<SubMenuPlayButton>();
			playButton.MyCam = LevelScene.Make("Camera", 0, 0).AddComponent<Camera>();
			// The same collider is the play button's hit box and its ScreenPPIModifier, which
			// resizes it for the screen's pixel density.
			play = playButton.ScreenPPIModifier = playButton.gameObject.AddComponent<BoxCollider>();
			play.size = new Vector3(4, 2, 1);
			for (int a = 0; a < 2; a++) {
				LevelScene.Make("Storekitloader", 0, 0).AddComponent<Storekitloader>().StoreKitAndroid = billing;
			}
		});
		Assert.False(shop.active);
		// Requires size.y = 7.5 × dpi / Screen.height; with dpi 300 and height 1000 that is 2.25,
		// and the next line checks the 4:2 aspect is kept, giving x = 4.5.
		Assert.Equal(0.75f, play.size.y / 10 * Screen.height / Screen.dpi, 3);
		Assert.Equal(2, play.size.x / play.size.y, 3);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(IABAndroidManager)));
		// Review is brought in before every press; the first four buttons leave it showing and
		// both review answers return to Main.
		for (int a = 0; a < buttons.Length; a++) {
			manager.BringIn("Review");
			buttons[a].Press();
			Assert.Equal(a < 4 ? "Review" : "Main", manager.CurrentPanel.name);
		}
		// Three of the six presses open a URL, and the second one opened is the video's.
		Assert.Equal(3, Application.OpenedURLs.Count);
		Assert.Contains("youtube", Application.OpenedURLs[1]);
		Assert.True(Application.QuitRequested);
		Assert.Equal(1, Social.LeaderboardUIShown);
		Assert.Empty(Engine.Errors);
	}

	static SubMenuCrystalNotifier crystalMenu(RuntimePlatform platform, int badges) {
		SubMenuCrystalNotifier badge = null;
		menu(() => {
			// Platform and badge count are set inside the scene builder so they hold before the
			// components' first frame.
			Application.platform = platform;
			CrystalUnityBasic.Instance.SetPlayer(new CrystalPlayer { badgeNumber = badges });
			LevelScene.Make("MainMenu", 0, 0).AddComponent<CrystalTabController>();
			badge = LevelScene.Make("Badge", 0, 0).AddComponent<SubMenuCrystalNotifier>();
			badge.NotificationIcon = LevelScene.Sprite(LevelScene.Make("Icon", 0, 0, badge.transform));
			badge.NotificationText = LevelScene.Text("Count", badge.transform);
			// Icon and text start hidden so the tests can see the notifier switch them on.
			badge.NotificationIcon.renderer.enabled = badge.NotificationText.renderer.enabled = false;
		});
		return badge;
	}

	[Fact]
	public void CrystalTabsShowAndComeBackUnlessPlayWasPressedAndTheBadgeShowsTheCount() {
		SubMenuCrystalNotifier badge = crystalMenu(RuntimePlatform.IPhonePlayer, 3);
		CrystalUnityBasic crystal = CrystalUnityBasic.Instance;
		Assert.Equal(new[] { "gifting", "challenges", "leaderboards", "achievements" }, crystal.PullTabs);
		Assert.Equal("right", crystal.PullTabSide);
		// Without a play press, DeactivateUI keeps all four tabs.
		crystal.DeactivateUI();
		Assert.Equal(4, crystal.PullTabs.Count);
		// After DisableTabsOnPlay, only the next DeactivateUI clears the tabs to null; the one
		// after restores all four.
		button(SceneHelper.Find<CrystalTabController>(), "DisableTabsOnPlay").Press();
		crystal.DeactivateUI();
		Assert.Null(crystal.PullTabs);
		crystal.DeactivateUI();
		Assert.Equal(4, crystal.PullTabs.Count);
		// Gives the notifier time to show the badge count of 3.
		Engine.Run(1.2f);
		Assert.True(badge.NotificationIcon.renderer.enabled && badge.NotificationText.renderer.enabled);
		Assert.Equal("3", badge.NotificationText.Text);
		// Only the live menu's controller answers once the menu is loaded again.
		Application.LoadLevel("Menu");
		Engine.Frame();
		crystal.DeactivateUI();
		button(SceneHelper.Find<CrystalTabController>(), "DisableTabsOnPlay").Press();
		crystal.DeactivateUI();
		Assert.Null(crystal.PullTabs);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WithoutCrystalNoTabsAndTheBadgeHidesWhenTheCountDropsToZero() {
		// On Android no pull tabs are set, and a badge count of 0 leaves both the icon and the
		// text hidden.
		SubMenuCrystalNotifier badge = crystalMenu(RuntimePlatform.Android, 0);
		Engine.Run(1.2f);
		Assert.Null(CrystalUnityBasic.Instance.PullTabs);
		Assert.False(badge.NotificationIcon.renderer.enabled || badge.NotificationText.renderer.enabled);
		CrystalUnityBasic.Instance.SetPlayer(new CrystalPlayer { badgeNumber = 2 });
		Engine.Run(1.2f);
		Assert.True(badge.NotificationText.renderer.enabled);
		Assert.Equal("2", badge.NotificationText.Text);
		// A fresh CrystalPlayer with no badge number set hides the badge again.
		CrystalUnityBasic.Instance.SetPlayer(new CrystalPlayer());
		Engine.Run(1.2f);
		Assert.False(badge.NotificationIcon.renderer.enabled || badge.NotificationText.renderer.enabled);
		Assert.Empty(Engine.Errors);
	}
}
