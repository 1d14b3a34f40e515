/*
 * Completes and checks achievements against the saved game state, shows the ones just completed
 * on the GuiController (when a level has one), and after a level posts the overall and part
 * leaderboard scores to Crystal when Crystal is on.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameCenterController {

	// Completes the achievement once; later calls find it completed and do nothing.
	public static void CompleteAchievement (Achievement.AchievementNameEnum achievementEnum) {
		AchievementState achievementState = GameStateController.myGameState.GetAchievementState(achievementEnum);
		if(achievementState.IsCompleted){
			return;
		}
		achievementState.IsCompleted = true;
		GameStateController.SetAchievementState(achievementState);
		Achievement achievement = SpawnController.ThisSpawnController.LevelContainerObject.GetAchievement(achievementEnum);
		achievement.CompleteAchievement();
		showAchievement(achievement);
	}

	public static void CheckSpecificAchievement (Achievement.AchievementNameEnum achievementEnum, LevelContainer levelContainer, GameState gameState, LevelState levelState) {
		Achievement achievement = levelContainer.GetAchievement(achievementEnum);
		bool wasCompleted = gameState.GetAchievementState(achievementEnum).IsCompleted;
		achievement.CheckAchievement(gameState, levelState);
		if(!wasCompleted && gameState.GetAchievementState(achievementEnum).IsCompleted){
			showAchievement(achievement);
		}
	}

	public static void LevelComplete (GameState gameState, LevelState levelState) {
		LevelContainer levelContainer = SpawnController.ThisSpawnController.LevelContainerObject;
		foreach(Achievement achievement in levelContainer.Achievements){
			CheckSpecificAchievement(achievement.AchievementEnum, levelContainer, gameState, levelState);
		}
		if(GameStateController.GetCrystal()){
			CrystalUnityBasic.Instance.PostLeaderboardScore(levelContainer.GetLeaderboardString(GameEnums.LeaderBoardEnum.Overall), gameState.GetCombinedScore());
			GameEnums.LeaderBoardEnum part = levelContainer.GetLevelInfo(levelState.levelEnum).Leaderboard;
			try {
				CrystalUnityBasic.Instance.PostLeaderboardScore(levelContainer.GetLeaderboardString(part), gameState.GetCombinedScoreForPart(part));
			}
			catch(KeyNotFoundException) {
				Debug.Log("No leaderboard for " + part);
			}
		}
	}

	private static void showAchievement (Achievement achievement) {
		GuiController guiController = SpawnController.ThisSpawnController.GuiControllerObject;
		if(guiController != null){
			guiController.ShowAchievement(achievement);
		}
	}
}
