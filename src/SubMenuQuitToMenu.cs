/*
 * In the free version, points the quit button at the MenuFree scene; otherwise the button keeps
 * its configured scene.
 */
using UnityEngine;

public class SubMenuQuitToMenu : MonoBehaviour {

	public UIBtnLoadScene QuitBtn;

	void Start () {
		if(GameStateController.GetFreeVersion()){
			QuitBtn.scene = GameEnums.LevelEnum.MenuFree.ToString();
		}
	}
	
}
