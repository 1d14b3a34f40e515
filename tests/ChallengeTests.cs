/*
 * Plays a level started from an incoming challenge and checks what the game reports afterwards.
 * The reported items are the score posted as the challenge result, the achievement for taking a
 * challenge, Level_s01e03 still locked and the challenge flags cleared. The challenge helper
 * starts the game, registers a builder for Level_s01e02 and receives a challenge id through the
 * CrystalUnityBasic instance, which is expected to load that level at once. Quitting is tested
 * separately and must post a result of 0 exactly once.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests {

	// Starts the game, then takes the incoming challenge for Level_s01e02.
	static GuiController challenge() {
		SceneHelper.Level();
		// The scene must be registered before the challenge is received, since the asserts below
		// expect receiving it to load Level_s01e02 within the same call.
		Engine.RegisterScene("Level_s01e02", () => LevelScene.Build());
		CrystalUnityBasic.Instance.ReceiveChallenge("1823770564");
		Assert.Equal("Level_s01e02", Application.loadedLevelName);
		Assert.True(GameStateController.WasStartedFromChallenge);
		// Three seconds of game time pass before the platform is switched and the GUI is returned
		// to the test.
		Engine.Run(3f);
		Application.platform = RuntimePlatform.IPhonePlayer;
		return SceneHelper.Find<GuiController>();
	}

	[Theory]
	[InlineData(false, "MenuFree")]
	[InlineData(true, "Menu")]
	public void AChallengeIsPlayedAndItsScorePostedAsTheResult(bool bought, string menu) {
		SceneHelper.Fresh();
		// Owning the full game is stored as a preference; the test expects it to decide whether
		// the run ends in Menu or MenuFree.
		if (bought) {
			PlayerPrefs.SetInt(GameEnums.PlayerPrefEnum.FullGameVersion.ToString(), 1);
		}
		challenge();
		Input.SetKey(KeyCode.RightArrow, true);
		// Holding RightArrow for up to 40 s should finish the level and load that menu.
		Assert.True(SceneHelper.RunUntil(() => Application.loadedLevelName == menu, 40f));
		Assert.Single(CrystalUnityBasic.Instance.ChallengeResults);
		// The single posted result is the run's score, expected to be above 0.
		Assert.True(CrystalUnityBasic.Instance.ChallengeResults[0] > 0);
		Assert.True(GameStateController.myGameState.GetAchievementState(Achievement.AchievementNameEnum.NobodyCallsMeChicken).IsCompleted);
		Assert.Contains("1829833056", CrystalUnityBasic.Instance.PostedAchievements);
		// A challenge run unlocks nothing.
		Assert.False(GameStateController.myGameState.GetLevelState(GameEnums.LevelEnum.Level_s01e03).IsEnabled);
		Assert.False(GameStateController.WasStartedFromChallenge);
		Assert.Equal("", CrystalUnityBasic.Instance.iLastIncomingChallenge);
		Assert.Empty(Engine.Errors);
	}

	// Quitting a challenge posts 0 once; quitting after that posts nothing.
	[Fact]
	public void QuittingAChallengePostsZero() {
		SceneHelper.Fresh();
		GuiController gui = challenge();
		gui.BtnQuitPressed();
		// The second press must add nothing, leaving only the one 0 in the results.
		gui.BtnQuitPressed();
		Assert.Equal(new[] { 0 }, CrystalUnityBasic.Instance.ChallengeResults);
		Assert.False(GameStateController.WasStartedFromChallenge);
		Assert.Equal("", CrystalUnityBasic.Instance.iLastIncomingChallenge);
		Assert.Empty(Engine.Errors);
	}
}
