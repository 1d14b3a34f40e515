/*
 * The start. Unity can't run here and scenes are not written, so this does the engine's part:
 * it registers the prefabs, loads the level scene Level_s01e01 built in code, and runs frames
 * with the right arrow held until the level's end panels are in. The game's log is printed as it
 * plays, then one line with the result.
 */
using UnityEngine;

public static class Program {

	public static void Main() {
		Engine.Reset();
		LevelScene.RegisterPrefabs();
		Engine.RegisterScene("Level_s01e01", () => LevelScene.Build());
		Application.LoadLevel("Level_s01e01");
		GuiController gui = (GuiController)Object.FindObjectOfType(typeof(GuiController));
		ScoreController score = (ScoreController)Object.FindObjectOfType(typeof(ScoreController));
		int available = Object.FindObjectsOfType(typeof(ConsumableBreadcrumb)).Length;
		Input.SetKey(KeyCode.RightArrow, true);
		for (int frame = 0; frame < 5000 && gui.AchievementPanelManager.CurrentPanel != gui.LevelCompletePopUpPanel; frame++) {
			Engine.Frame();
		}
		LevelState run = GameStateController.myGameState.GetLevelState(GameEnums.LevelEnum.Level_s01e01);
		LevelState next = GameStateController.myGameState.GetLevelState(GameEnums.LevelEnum.Level_s01e02);
		System.Console.WriteLine("Result: " + score.GetConsumablesCollected() + " of " + available + " stars, "
			+ score.GetHitsTaken() + " hits, time " + run.CompleteTime + " s, time medal " + run.medalInfo.Time
			+ ", star medal " + run.medalInfo.Pickups + ", score " + run.Score
			+ ", Level_s01e02 enabled: " + next.IsEnabled);
	}
}
