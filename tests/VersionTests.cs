/*
 * Checks how the free game differs from the bought game and what happens on buying it. The free
 * game has seven levels, its quit button leads to MenuFree and the game-complete screen is hidden.
 * After the FullGameVersion preference is set, RestartAsFullGame goes to the Preloader. There are
 * then 35 levels, the quit button leads to Menu and the game-complete screen shows. The second
 * test finishes the last free level, buys the game and checks that the free progress is kept.
 */
using UnityEngine;
using Xunit;

public class VersionTests {

	// Loads the game-complete screen; returns it.
	static GameObject gameComplete() {
		GameObject screen = null;
		// The scene callback runs during LoadLevel, so screen is set before it is returned.
		Engine.RegisterScene("S01Complete", () => screen = LevelScene.Make("GameComplete", 0, 0).AddComponent<SubmenuGameComplete>().gameObject);
		Application.LoadLevel("S01Complete");
		return screen;
	}

	static SubMenuQuitToMenu quitMenu() {
		SubMenuQuitToMenu menu = LevelScene.Make("QuitMenu", 0, 0).AddComponent<SubMenuQuitToMenu>();
		menu.QuitBtn = menu.gameObject.AddComponent<UIBtnLoadScene>();
		menu.QuitBtn.scene = "Menu";
		return menu;
	}

	[Fact]
	public void TheFreeVersionHasSevenLevelsAndRestartingAsTheBoughtGameHasAll() {
		SubMenuQuitToMenu quit = null;
		SceneHelper.Spawned(p => quit = quitMenu());
		Assert.Equal(7, SpawnController.ThisSpawnController.LevelContainerObject.Levels.Count);
		// The quit button was set to "Menu" but reads MenuFree, so the free game changes the
		// target.
		Assert.Equal("MenuFree", quit.QuitBtn.scene);
		SceneHelper.Find<GuiController>().BtnMenuPressed();
		Assert.Equal("MenuFree", Application.loadedLevelName);
		Assert.False(gameComplete().active);

		// Bought: the store's restart keeps only the sprite animators and loads the Preloader.
		PlayerPrefs.SetInt(GameEnums.PlayerPrefEnum.FullGameVersion.ToString(), 1);
		SpawnController oldSpawn = SpawnController.ThisSpawnController;
		GameObject animator = new GameObject("EZAnimator");
		// The animator survives scene loads. The restart must keep it while other objects go.
		UnityEngine.Object.DontDestroyOnLoad(animator);
		Engine.RegisterScene("Restart", () => new GameObject("Restart").AddComponent<RestartAsFullGame>());
		Application.LoadLevel("Restart");
		Engine.Frame();
		Assert.Equal("Preloader", Application.loadedLevelName);
		// A destroyed Unity object compares equal to null, so this shows the old spawn controller
		// was removed.
		Assert.True(oldSpawn == null && animator != null);
		SceneHelper.Level("Level_s01e01", p => quit = quitMenu());
		Engine.Frame();
		Assert.Equal(35, SpawnController.ThisSpawnController.LevelContainerObject.Levels.Count);
		Assert.Equal("Menu", quit.QuitBtn.scene);
		SceneHelper.Find<GuiController>().BtnMenuPressed();
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(gameComplete().active);
		Assert.Equal(1, PlayerPrefs.GetInt(GameEnums.PlayerPrefEnum.SuperHarry.ToString()));
		// A challenge coming in after the restart loads its level once.
		int loads = 0;
		// The callback counts how many times s01e02 loads. Here that is the level the challenge
		// opens.
		Engine.RegisterScene("Level_s01e02", () => loads++);
		CrystalUnityBasic.Instance.ReceiveChallenge("1823770564");
		Assert.Equal(1, loads);
		Assert.Empty(Engine.Errors);
	}

	// The last free level leads to DemoComplete and leaves the game free; once bought, the free
	// progress is kept and the full game's levels follow it.
	[Fact]
	public void TheLastFreeLevelLeadsToDemoCompleteAndBuyingKeepsTheProgress() {
		SceneHelper.Fresh();
		SceneHelper.Level("Level_s01e07");
		Engine.Run(3f);
		LevelCompleteTests.FlyToTheEnd(SceneHelper.Find<GuiController>());
		Assert.Equal("DemoComplete", SceneHelper.Find<SubMenuGameOver>().NextScene.scene);
		Assert.True(GameStateController.GetFreeVersion());
		// The free game still tracks only the seven free levels.
		Assert.Equal(7, GameStateController.myGameState.levelStates.Count);

		SceneHelper.Fresh(keepPlayerPrefs: true);
		// The preference is set after the reset and before the load, so the load sees the bought
		// game.
		PlayerPrefs.SetInt(GameEnums.PlayerPrefEnum.FullGameVersion.ToString(), 1);
		SceneHelper.Level();
		GameState state = GameStateController.myGameState;
		Assert.Equal(35, state.levelStates.Count);
		Assert.True(state.GetLevelState(GameEnums.LevelEnum.Level_s01e07).IsCompleted);
		// The eighth level stays disabled, although the seventh was completed in the free game.
		Assert.False(state.GetLevelState(GameEnums.LevelEnum.Level_s01e08).IsEnabled);
		Assert.Equal(GameEnums.LevelEnum.Level_s02e07, state.GetLevelState(GameEnums.LevelEnum.Level_s02e07).levelEnum);
		Assert.Empty(Engine.Errors);
	}
}
