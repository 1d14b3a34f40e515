/*
 * The level-complete score panel. SetValues shows the parts of the run's score and notes whether
 * it beats the saved record (checked then, before the run is merged into that record); Initiate
 * counts the shown score up to the run's score over the given time, then says NEW RECORD if so.
 */
using UnityEngine;
using System.Collections;

public class LevelCompletePanelScore : MonoBehaviour {

	public SpriteText ScoreText;
	public SpriteText TimeBonusText;
	public SpriteText TimeText;
	public SpriteText PickupsText;
	public SpriteText RecordText;

	private int runScore;
	private bool isNewRecord;

	public void SetValues (GameState gameState, LevelState runState, LevelState savedState) {
		runScore = runState.Score;
		isNewRecord = runState.Score > savedState.Score;
		ScoreStruct levelScores = SpawnController.ThisSpawnController.ScoreControllerObject.GetLevelScores();
		TimeBonusText.Text = levelScores.TimeBonusScore.ToString();
		TimeText.Text = levelScores.TimeScore.ToString();
		PickupsText.Text = levelScores.PickupsScore.ToString();
		ScoreText.Text = "0";
		RecordText.Text = "";
	}

	public void Initiate (float time) {
		StartCoroutine(countScore(time));
	}

	private IEnumerator countScore (float time) {
		float elapsed = 0;
		while(elapsed < time){
			elapsed += Time.deltaTime;
			ScoreText.Text = ((int)(runScore * Mathf.Clamp01(elapsed / time))).ToString();
			yield return null;
		}
		if(isNewRecord){
			RecordText.Text = "NEW RECORD";
		}
	}
}
