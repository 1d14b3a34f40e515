/*
 * Drives a level to its end cage with the right arrow and checks what completion does. This covers
 * the order of result panels, the saved level state and medals, the menu texts, the unlocking of
 * the next level, and the scores and achievements posted through CrystalUnityBasic.Instance.
 * FlyToTheEnd is shared by every test and leaves the arrow held. The platform is switched to
 * iPhone where posting is expected, while the editor platform posts nothing. Tests on later levels
 * set the FullGameVersion preference before loading them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelCompleteTests {

	// Flies right until the pop-up comes; returns the level-complete panels in the order shown.
	internal static List<UIPanelBase> FlyToTheEnd(GuiController gui) {
		List<UIPanelBase> shown = new List<UIPanelBase>();
		Input.SetKey(KeyCode.RightArrow, true);
		// Polls for up to 40 seconds of simulated time and fails the test if the pop-up never
		// appears.
		Assert.True(SceneHelper.RunUntil(() => {
			UIPanelBase panel = gui.GameOverPanelManager.CurrentPanel;
			// Each panel is recorded once, on first sight, even though it stays current over many
			// frames.
			if (panel != null && !shown.Contains(panel)) {
				shown.Add(panel);
			}
			// The end condition is the achievement manager showing the level-complete pop-up, not
			// any of the game-over manager's panels.
			return gui.AchievementPanelManager.CurrentPanel == gui.LevelCompletePopUpPanel;
		}, 40f));
		return shown;
	}

	[Fact]
	public void FlyingIntoTheCageCompletesTheLevel() {
		Player player = SceneHelper.Spawned();
		// Switched after spawning but before the flight, so the completion runs with posting on.
		Application.platform = RuntimePlatform.IPhonePlayer;
		GuiController gui = SceneHelper.Find<GuiController>();
		LevelComplete cage = SceneHelper.Find<LevelComplete>();
		SubMenuGameOver menu = SceneHelper.Find<SubMenuGameOver>();
		List<UIPanelBase> shown = FlyToTheEnd(gui);
		// One more second passes after the pop-up before the state and texts are checked.
		Engine.Run(1f);
		Assert.Equal(new UIPanelBase[] { gui.GameUIPanel, gui.LevelCompleteStarPanel, gui.LevelCompleteTimePanel, gui.LevelCompleteScorePanel }, shown);
		// The player is pulled within 0.1 of the cage's LevelCompleteGoTo point, and the cage
		// object is destroyed.
		Assert.True(Vector3.Distance(player.transform.position, cage.LevelCompleteGoTo.position) < 0.1f);
		Assert.True(cage.Cage == null);
		LevelState saved = GameStateController.myGameState.GetLevelState(GameEnums.LevelEnum.Level_s01e01);
		Assert.True(saved.IsCompleted && saved.Score > 0);
		Assert.Equal(MedalInfo.medalEnum.GOLD, saved.medalInfo.Pickups);
		Assert.Equal("GOLD", menu.StarsPanel.Medal.CurrentAnim);
		Assert.Equal("3", menu.StarsPanel.RunText.Text);
		Assert.Equal(saved.Score.ToString(), menu.ScorePanel.ScoreText.Text);
		// A first completion of the level counts as a new record.
		Assert.Equal("NEW RECORD", menu.ScorePanel.RecordText.Text);
		Assert.True(GameStateController.myGameState.GetLevelState(GameEnums.LevelEnum.Level_s01e02).IsEnabled);
		// On a fresh save both posted scores equal this level's score, since it is the only
		// completed level. One board is the overall one and the other is this level's part, as the
		// theory below spells out.
		Assert.Equal(new[] { ("1686207425", (long)saved.Score), ("2866894457", (long)saved.Score) }, CrystalUnityBasic.Instance.PostedScores);
		Assert.Contains("1686212292", CrystalUnityBasic.Instance.PostedAchievements);
		// Something else entering the cage afterwards starts nothing again.
		LevelScene.Box<Rigidbody>(LevelScene.Make("Rock", 60, 0), 1f, false);
		// Eight more seconds with the rock inside: the score panel stays current and no third
		// score is posted.
		Engine.Run(8f);
		Assert.Equal(gui.LevelCompleteScorePanel, gui.GameOverPanelManager.CurrentPanel);
		Assert.Equal(2, CrystalUnityBasic.Instance.PostedScores.Count);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASlowerSecondRunKeepsTheBestRecord() {
		SceneHelper.Spawned();
		FlyToTheEnd(SceneHelper.Find<GuiController>());
		LevelState first = GameStateController.myGameState.GetLevelState(GameEnums.LevelEnum.Level_s01e01);
		int score = first.Score;
		float time = first.CompleteTime;
		// FlyToTheEnd left the arrow held; releasing it before reloading keeps the new player
		// still during the wait.
		Input.SetKey(KeyCode.RightArrow, false);
		SceneHelper.Level("Level_s01e01");
		// Waiting 45 seconds makes the second run slower than the first, so its time cannot
		// replace the saved best.
		Engine.Run(45f);
		SubMenuGameOver menu = SceneHelper.Find<SubMenuGameOver>();
		FlyToTheEnd(SceneHelper.Find<GuiController>());
		Engine.Run(1f);
		LevelState saved = GameStateController.myGameState.GetLevelState(GameEnums.LevelEnum.Level_s01e01);
		Assert.Equal(score, saved.Score);
		Assert.Equal(time, saved.CompleteTime);
		Assert.Equal(MedalInfo.medalEnum.GOLD, saved.medalInfo.Time);
		// The saved time medal stays GOLD while the menu's time medal shows something else, so the
		// menu reflects this run rather than the saved best.
		Assert.NotEqual("GOLD", menu.TimePanel.Medal.CurrentAnim);
		// BestText shows the kept best time rounded to a whole number by the "0" format.
		Assert.Equal(time.ToString("0"), menu.TimePanel.BestText.Text);
		Assert.Equal("", menu.ScorePanel.RecordText.Text);
		// Crystal is off on the editor platform: nothing is posted.
		Assert.Empty(CrystalUnityBasic.Instance.PostedScores);
		Assert.Empty(CrystalUnityBasic.Instance.PostedAchievements);
		Assert.Empty(Engine.Errors);
	}

	// The overall board sums every level, a part board only its own; a part with no board id
	// posts only the overall score.
	[Theory]
	[InlineData("Level_s01e08", "2866916810")]
	[InlineData("Level_s02e01", null)]
	public void ALevelPostsTheOverallAndItsPartScore(string level, string partBoard) {
		SceneHelper.Fresh();
		PlayerPrefs.SetInt(GameEnums.PlayerPrefEnum.FullGameVersion.ToString(), 1);
		SceneHelper.Level(level);
		Engine.Run(3f);
		Application.platform = RuntimePlatform.IPhonePlayer;
		// Seeding the first level's score with 1000 makes the overall board a sum. For example, a
		// level score of 250 is posted as 1250 overall and 250 on the part board.
		GameStateController.myGameState.GetLevelState(GameEnums.LevelEnum.Level_s01e01).Score = 1000;
		FlyToTheEnd(SceneHelper.Find<GuiController>());
		// Parses the scene name into its LevelEnum member to read that level's saved score.
		int score = GameStateController.myGameState.GetLevelState((GameEnums.LevelEnum)System.Enum.Parse(typeof(GameEnums.LevelEnum), level)).Score;
		var posted = new List<(string, long)> { ("1686207425", 1000 + score) };
		if (partBoard != null) {
			posted.Add((partBoard, score));
		}
		Assert.Equal(posted, CrystalUnityBasic.Instance.PostedScores);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheFinalCageCompletesTheSeason() {
		SceneHelper.Fresh();
		PlayerPrefs.SetInt(GameEnums.PlayerPrefEnum.FullGameVersion.ToString(), 1);
		LevelCompleteFinal final = null;
		SceneHelper.Level("Level_s01e28", p => {
			// The normal cage is deactivated so only the final cage can end the level.
			SceneHelper.Find<LevelComplete>().gameObject.active = false;
			GameObject cage = LevelScene.Make("LevelCompleteFinal", 60, 0);
			// A 4-unit trigger box at x 60 with its arrival point on itself; both particle fields
			// share one emitter.
			final = LevelScene.Box<LevelCompleteFinal>(cage, 4f, true);
			final.LevelCompleteGoTo = cage.transform;
			final.PrisonerSprites = new[] { LevelScene.Sprite(LevelScene.Make("Prisoner1", 60, 0)), LevelScene.Sprite(LevelScene.Make("Prisoner2", 61, 0)) };
			final.Particles = final.Particles2 = cage.AddComponent<ParticleEmitter>();
			final.MyGameAudio = LevelScene.Audio(cage);
		});
		Engine.Run(3f);
		FlyToTheEnd(SceneHelper.Find<GuiController>());
		Assert.Equal("S01Complete", SceneHelper.Find<SubMenuGameOver>().NextScene.scene);
		Assert.True(GameStateController.myGameState.GetLevelState(GameEnums.LevelEnum.Level_s01e28).IsCompleted);
		// Every prisoner sprite ends on its Free animation.
		Assert.All(final.PrisonerSprites, s => Assert.Equal("Free", s.CurrentAnim));
		Assert.Empty(Engine.Errors);
	}
}
