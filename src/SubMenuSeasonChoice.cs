/*
 * Points this object's change-panel button at the level page that holds the last completed level
 * of its season. Pages are named after the season plus LevelChoice1 to LevelChoice4.
 */
using UnityEngine;

public class SubMenuSeasonChoice : MonoBehaviour {
	public enum panelEnum{LevelChoice1 = 1, LevelChoice2 = 2, LevelChoice3 = 3, LevelChoice4 = 4};

	private UIBtnChangePanel myPanel;
	public GameEnums.SeasonEnum Season;
	
	private void Start(){
		myPanel = gameObject.GetComponent<UIBtnChangePanel>();
		setPanelGoto();
	}
	
	private void setPanelGoto(){
		
		LevelState lastUnlockedLevel = null;
		// The last completed level in list order wins, even if earlier ones are unfinished. If
		// none is completed, the value stays null.
		foreach(LevelState _levelState in GameStateController.myGameState.levelStates){
			
			if(_levelState.IsCompleted && _levelState.Season == (int)Season){
				lastUnlockedLevel = _levelState;
			}

		}

		myPanel.panel = getPanelName(lastUnlockedLevel);
	}

	private string getPanelName(LevelState lastUnlockedLevel){
	
		// IndexOf counts within this season's levels, and each page spans seven indices. For
		// example, index 9 gives LevelChoice2. A null level gives -1 and so page 1, and index 28
		// or more also falls back to page 1.
		int levelIndex = GameStateController.myGameState.levelStates.FindAll(ls => ls.Season == (int)Season).IndexOf(lastUnlockedLevel);

		if(levelIndex < 7){
			return this.Season.ToString() + panelEnum.LevelChoice1.ToString();
		}
		if(levelIndex < 14){
			return this.Season.ToString() + panelEnum.LevelChoice2.ToString();
		}		
		if(levelIndex < 21){
			return this.Season.ToString() + panelEnum.LevelChoice3.ToString();
		}
		if(levelIndex < 28){
			return this.Season.ToString() + panelEnum.LevelChoice4.ToString();
		}
		return this.Season.ToString() + panelEnum.LevelChoice1.ToString();


	}
}
