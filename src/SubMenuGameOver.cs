/*
 * Registers with the SpawnController singleton in Start. When SetGameOverGUI is called, it hands
 * the finished run's state and the saved state of the same level to the stars, time and score
 * panels.
 */
using UnityEngine;

public class SubMenuGameOver : MonoBehaviour {
	
	public LevelCompletePanel StarsPanel;
	public LevelCompletePanel TimePanel; 
	public LevelCompletePanelScore ScorePanel;
	public UIBtnLoadScene NextScene;

	private SpawnController mySpawnController;

	private void Awake(){
	}

	private void Start() {
		mySpawnController = SpawnController.ThisSpawnController;
		mySpawnController.Register(this);
	}
	
	public void SetGameOverGUI(GameState myGameState, LevelState myLevelState) {
		// The saved entry is looked up by the finished level's enum, so each panel gets both this
		// run and the stored record.
		LevelState GameStateLevelState = GameStateController.myGameState.GetLevelState(myLevelState.levelEnum); 
		StarsPanel.SetValues(myGameState, myLevelState, GameStateLevelState);
		TimePanel.SetValues(myGameState, myLevelState, GameStateLevelState);
		ScorePanel.SetValues(myGameState, myLevelState, GameStateLevelState);
	}
}
