/*
 * Handles the hardware Menu and Escape (Android back) keys during play. It swaps UIPanelManager
 * panels and tells the GuiController to pause or resume. Both keys switch from the pause panel
 * back to the game panel. From the game panel, Menu opens the pause panel and Escape opens the
 * confirmation panel instead.
 */
using UnityEngine;

public class SubMenuGameGUI : MonoBehaviour {

	/// <summary>
	/// Each value's name must match a panel object's name, because panels are compared and brought
	/// in by ToString().
	/// </summary>
	public enum PanelEnum {
		GameUI,
		EndScreen,
		PauseUI,
		ChooseInput,
		ChooseJoystick,
		ChooseOrientation,
		AreYouSureUI
	};
	public UIPanelManager GameGUIPanelManager;
	// Update is called once per frame
	void Update () {
		//check if the menu key was pressed
		if(Input.GetKeyDown(KeyCode.Menu)) {
			//check if pause menu is not shown
			if(GameGUIPanelManager.CurrentPanel.name == PanelEnum.GameUI.ToString()) {				
				// pause game
				GameGUIPanelManager.BringIn(PanelEnum.PauseUI.ToString());
				// The GuiController is found by searching the scene at press time. If none exists,
				// the cast gives null and this call throws.
				GuiController guiController = FindObjectOfType(typeof(GuiController)) as GuiController;
      			guiController.BtnPausePressed();
			}
			//check if pause menu is shown
			else if(GameGUIPanelManager.CurrentPanel.name == PanelEnum.PauseUI.ToString()) {
				// resume game				
				GameGUIPanelManager.BringIn(PanelEnum.GameUI.ToString());
				GuiController guiController = FindObjectOfType(typeof(GuiController)) as GuiController;
      			guiController.BtnResumePressed();
			}
		}	
		
		//check if escape was pressed
		if(Input.GetKeyDown(KeyCode.Escape)) {
			//check if pause menu is not shown
			if(GameGUIPanelManager.CurrentPanel.name == PanelEnum.GameUI.ToString()) {	
				// pause game
				//ANDROID BACK BUTTON
				GameGUIPanelManager.BringIn(PanelEnum.AreYouSureUI.ToString());

				// The back key still pauses the game behind the confirmation panel. From any other
				// panel, including that confirmation panel, Escape does nothing here.
				GuiController guiController = FindObjectOfType(typeof(GuiController)) as GuiController;
      			guiController.BtnPausePressed();
			}
			
			//check if pause menu is shown
			else if(GameGUIPanelManager.CurrentPanel.name == PanelEnum.PauseUI.ToString()) {
				// resume game				
				GameGUIPanelManager.BringIn(PanelEnum.GameUI.ToString());
				GuiController guiController = FindObjectOfType(typeof(GuiController)) as GuiController;
      			guiController.BtnResumePressed();
			}
		}	
	}
}
