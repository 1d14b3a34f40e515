/*
 * Forwards a button press to the spawn controller's GuiController, which dismisses the restart or
 * resume panel.
 */
using UnityEngine;

public class SubMenuRestartResume : MonoBehaviour {


	public void BtnPressed() {
		SpawnController.ThisSpawnController.GuiControllerObject.DismissRestartResumePanel();
	}
}
