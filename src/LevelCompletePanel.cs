/*
 * One of the level-complete panels, stars or time as set in the scene. SetValues shows this run
 * against the level's gold mark and the saved best; the medal won plays by name on the Medal
 * sprite, with the medal sound.
 */
using UnityEngine;

public class LevelCompletePanel : MonoBehaviour {

	public enum PanelType {
		Stars,
		Time
	}

	public PanelType Type;
	public SpriteText RunText;
	public SpriteText GoldText;
	public SpriteText BestText;
	public PackedSprite Medal;
	public GameAudio MyGameAudio;

	public void SetValues (GameState gameState, LevelState runState, LevelState savedState) {
		LevelInfo levelInfo = SpawnController.ThisSpawnController.LevelContainerObject.GetLevelInfo(runState.levelEnum);
		if(Type == PanelType.Stars){
			RunText.Text = SpawnController.ThisSpawnController.ScoreControllerObject.GetConsumablesCollected().ToString();
			GoldText.Text = levelInfo.GetGoldPickups().ToString();
			// The saved record keeps the stars medal, not the count.
			BestText.Text = savedState.medalInfo.Pickups.ToString();
		}
		else{
			RunText.Text = runState.CompleteTime.ToString("0");
			GoldText.Text = levelInfo.GetGoldTime().ToString("0");
			// A saved time of 0 means the level was not finished before.
			BestText.Text = savedState.CompleteTime > 0 ? savedState.CompleteTime.ToString("0") : "-";
		}
	}

	public void PlayMedalSound () {
		MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.Achievement, false, false, Vector3.zero, true);
	}

	public void PlayMedalAnim (MedalInfo.medalEnum medal) {
		Medal.PlayAnim(medal.ToString());
	}
}
