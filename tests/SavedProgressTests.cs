/*
 * Checks that a finished level and the music setting survive a restart that keeps the saved
 * preferences, and which page the season button opens. Each test builds its menu objects inside a
 * scene callback, so they are created when that scene loads. The first test plays level s01e01 to
 * the end, copies its results, resets the engine and loads the level again. The results it reads
 * back must equal the copies.
 */
using UnityEngine;
using Xunit;

public class SavedProgressTests {

	/// <summary>
	/// Builds a music button and its label, which the tests read to learn the music state.
	/// </summary>
	static SubMenuMusic musicMenu() {
		GameObject go = LevelScene.Make("MusicButton", 0, 0);
		SubMenuMusic menu = go.AddComponent<SubMenuMusic>();
		menu.MyText = LevelScene.Text("Label", go.transform);
		return menu;
	}

	static UIBtnChangePanel seasonChoice() {
		GameObject go = LevelScene.Make("Season1Button", 0, 0);
		// Season1 is set on the same object as the panel button, whose panel field gives the page
		// the button opens.
		go.AddComponent<SubMenuSeasonChoice>().Season = GameEnums.SeasonEnum.Season1;
		return go.AddComponent<UIBtnChangePanel>();
	}

	[Fact]
	public void ProgressAndSettingsAreKeptOverARestart() {
		SubMenuMusic music = null;
		SceneHelper.Spawned(p => music = musicMenu());
		// Music starts on, so the label offers to turn it off.
		Assert.Equal("TURN MUSIC OFF", music.MyText.Text);
		music.SetMusicOnOff();
		Assert.Equal("TURN MUSIC ON", music.MyText.Text);
		LevelCompleteTests.FlyToTheEnd(SceneHelper.Find<GuiController>());
		GameState before = GameStateController.myGameState;
		// The run's results are kept from the old state object so they can be compared after the
		// reload.
		LevelState run = before.GetLevelState(GameEnums.LevelEnum.Level_s01e01);

		// The game state in memory is reset, but the preferences stay, as after closing and
		// reopening the game.
		SceneHelper.Fresh(keepPlayerPrefs: true);
		UIBtnChangePanel season = null;
		SceneHelper.Level("Level_s01e01", p => { music = musicMenu(); season = seasonChoice(); });
		Engine.Run(2f);
		GameState after = GameStateController.myGameState;
		// A different object shows the state was loaded again, not carried over in memory.
		Assert.NotSame(before, after);
		LevelState saved = after.GetLevelState(GameEnums.LevelEnum.Level_s01e01);
		Assert.True(saved.IsCompleted && after.GetLevelState(GameEnums.LevelEnum.Level_s01e02).IsEnabled);
		Assert.Equal((run.Score, run.CompleteTime, run.medalInfo.Time, run.medalInfo.Pickups), (saved.Score, saved.CompleteTime, saved.medalInfo.Time, saved.medalInfo.Pickups));
		Assert.Equal((1, 3), (after.HitsTaken, after.StarsCollectedCombined));
		Assert.True(after.GetAchievementState(Achievement.AchievementNameEnum.GoneGold).IsCompleted);
		// Only s01e01, on page 1, is completed.
		Assert.Equal("Season1LevelChoice1", season.panel);
		AudioSource source = SceneHelper.Find<AudioController>().GetComponent<AudioSource>();
		Assert.Equal("TURN MUSIC ON", music.MyText.Text);
		// The saved music-off setting is applied to the audio source when the scene loads.
		Assert.Equal(0f, source.volume);
		music.SetMusicOnOff();
		Assert.Equal("TURN MUSIC OFF", music.MyText.Text);
		Assert.Equal(1f, source.volume);
		Assert.Empty(Engine.Errors);
	}

	// The season button points at the page (seven levels each) of the last completed level in the
	// order of the levels, the first page when none is completed.
	[Theory]
	[InlineData("Season1LevelChoice1")]
	[InlineData("Season1LevelChoice3", "Level_s01e15", "Level_s01e02")]
	public void TheSeasonButtonPointsAtThePageOfTheLastCompletedLevel(string page, params string[] completed) {
		SceneHelper.Fresh();
		// This is the bought version, so levels past the seventh exist. With seven levels per
		// page, s01e15 is on page 3 (levels 15 to 21). It is after s01e02, so it sets the page.
		PlayerPrefs.SetInt(GameEnums.PlayerPrefEnum.FullGameVersion.ToString(), 1);
		SceneHelper.Level();
		foreach (string level in completed) {
			GameStateController.myGameState.GetLevelState((GameEnums.LevelEnum)System.Enum.Parse(typeof(GameEnums.LevelEnum), level)).IsCompleted = true;
		}
		UIBtnChangePanel season = null;
		// The menu is loaded after the levels are marked, so the button is built from the updated
		// state.
		Engine.RegisterScene("Menu", () => season = seasonChoice());
		Application.LoadLevel("Menu");
		Engine.Frame();
		Assert.Equal(page, season.panel);
		Assert.Empty(Engine.Errors);
	}
}
