/*
 * Builds a small level through the scene helpers, places AchievementTrigger boxes or edits the
 * saved level states, runs the engine, and checks three places a completed achievement shows up.
 * These are the game state's completion flag, the GUI's achievement panel and its text, and the
 * ids the CrystalUnityBasic instance records as posted. The trigger and completed helpers wrap the
 * set-up and the game-state lookup shared by each test. Every test ends by asserting that the
 * engine logged no errors, so an error inside game code fails the test even when the other checks
 * pass.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AchievementTests {

	/// <summary>
	/// Makes an object named AchievementTrigger at (x, 0), gives it a box of size 1 with the
	/// AchievementTrigger component, and sets the achievement it is to complete.
	/// </summary>
	static void trigger(float x, Achievement.AchievementNameEnum achievement) {
		LevelScene.Box<AchievementTrigger>(LevelScene.Make("AchievementTrigger", x, 0), 1f, true).AchievementToComplete = achievement;
	}

	/// <summary>
	/// Reads the completion flag straight from the global game state, so it sees completions made
	/// during any earlier frame of the test.
	/// </summary>
	static bool completed(Achievement.AchievementNameEnum achievement) {
		return GameStateController.myGameState.GetAchievementState(achievement).IsCompleted;
	}

	[Fact]
	public void AnAchievementTriggerCompletesPostsAndShowsIt() {
		// The callback adds the trigger 4 units right of the origin while the level is set up;
		// holding RightArrow is then expected to carry the player into it.
		SceneHelper.Spawned(p => trigger(4, Achievement.AchievementNameEnum.OpenSesame));
		// The platform is switched to the iPhone player after set-up, so the GUI code that runs
		// during the frames below sees that platform.
		Application.platform = RuntimePlatform.IPhonePlayer;
		GuiController gui = SceneHelper.Find<GuiController>();
		Input.SetKey(KeyCode.RightArrow, true);
		// RunUntil's result is asserted, so the test fails if the achievement panel has not become
		// the current panel within 5 s.
		Assert.True(SceneHelper.RunUntil(() => gui.AchievementPanelManager.CurrentPanel == gui.AchievementPanel, 5f));
		Assert.Equal("OPEN SESAME", gui.AchievementText.Text);
		Assert.True(completed(Achievement.AchievementNameEnum.OpenSesame));
		// Exactly one id is expected, so the completion is posted once and only for this
		// achievement.
		Assert.Equal(new[] { "2520457806" }, CrystalUnityBasic.Instance.PostedAchievements);
		// A little over 3 s later the panel is expected to be gone, matching the 3 s display time
		// the next test measures.
		Engine.Run(3.1f);
		Assert.Null(gui.AchievementPanelManager.CurrentPanel);
		Assert.Empty(Engine.Errors);
	}

	// Each completes once; those completed together show one after the other, 3 s each.
	[Fact]
	public void AchievementsCompleteOnceAndShowOneAtATime() {
		// Spawning with no callback returns the player, whose x is then used to place all three
		// triggers on top of it.
		Player player = SceneHelper.Spawned();
		trigger(player.transform.position.x, Achievement.AchievementNameEnum.OpenSesame);
		trigger(player.transform.position.x, Achievement.AchievementNameEnum.GettingChilly);
		// OpenSesame gets a second trigger to check that meeting it again neither shows nor posts
		// it a second time.
		trigger(player.transform.position.x, Achievement.AchievementNameEnum.OpenSesame);
		Application.platform = RuntimePlatform.IPhonePlayer;
		GuiController gui = SceneHelper.Find<GuiController>();
		List<string> shown = new List<string>();
		List<float> at = new List<float>();
		// The condition records the panel text and Time.time each time a new text becomes current,
		// and always returns false so RunUntil runs the full 12 s.
		SceneHelper.RunUntil(() => {
			if (gui.AchievementPanelManager.CurrentPanel == gui.AchievementPanel && (shown.Count == 0 || shown[shown.Count - 1] != gui.AchievementText.Text)) {
				shown.Add(gui.AchievementText.Text);
				at.Add(Time.time);
			}
			return false;
		}, 12f);
		Assert.Equal(new[] { "OPEN SESAME", "GETTING CHILLY" }, shown);
		// The second panel must appear 3.4 to 3.6 s after the first, a little more than the 3 s
		// each one stays up.
		Assert.InRange(at[1] - at[0], 3.4f, 3.6f);
		// Posts come in the same order as the panels, one per distinct achievement.
		Assert.Equal(new[] { "2520457806", "2520516406" }, CrystalUnityBasic.Instance.PostedAchievements);
		Assert.Empty(Engine.Errors);
	}

	// Finishing the seventh level of season 1 completes the progress achievements; all gold
	// medals also complete SolidGold, which grants SuperHarry. A star total already past 50 and
	// 400 completes the star achievements.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FinishingSeasonOneCompletesTheProgressAchievements(bool allGold) {
		SceneHelper.Spawned();
		GameStateController.myGameState.StarsCollectedCombined = 401;
		// Every level but the first of season 1 is marked completed with a gold pickups medal;
		// only the time medal depends on allGold, so SolidGold hinges on that one value.
		foreach (LevelState level in GameStateController.myGameState.levelStates) {
			if (level.levelEnum != GameEnums.LevelEnum.Level_s01e01) {
				level.IsCompleted = true;
				level.medalInfo.Pickups = MedalInfo.medalEnum.GOLD;
				level.medalInfo.Time = allGold ? MedalInfo.medalEnum.GOLD : MedalInfo.medalEnum.SILVER;
			}
		}
		// The run is then flown to its end with the helper from LevelCompleteTests, and the
		// achievements below are read from the state it leaves.
		LevelCompleteTests.FlyToTheEnd(SceneHelper.Find<GuiController>());
		Assert.True(completed(Achievement.AchievementNameEnum.BabySteps));
		Assert.True(completed(Achievement.AchievementNameEnum.FairySavior));
		// WorkWork is expected to stay incomplete after this run.
		Assert.False(completed(Achievement.AchievementNameEnum.WorkWork));
		Assert.True(completed(Achievement.AchievementNameEnum.YouAreWhatYouEat) && completed(Achievement.AchievementNameEnum.StarBound));
		Assert.Equal(allGold, completed(Achievement.AchievementNameEnum.SolidGold));
		// The SuperHarry grant is checked through its PlayerPrefs key: 1 when every time medal is
		// gold, 0 otherwise.
		Assert.Equal(allGold ? 1 : 0, PlayerPrefs.GetInt(GameEnums.PlayerPrefEnum.SuperHarry.ToString()));
		Assert.Empty(Engine.Errors);
	}
}
