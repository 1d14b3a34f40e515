/*
 * Switches play to joystick control: ChooseJoystick tells the input meta controller to use the
 * joystick and calls GameStateController.ChangeTime(true). The private helper activates the
 * on-screen joystick only when the scene has no CrystalTabController. It marks the chosen button
 * disabled, re-enables the other two and sets the gyro up vector when a gyro controller exists.
 */
using UnityEngine;

public class SubMenuJoystick : MonoBehaviour {

	private void setChosenOrientation(UIActionBtn chosenButton, UIActionBtn notChosenButton1, UIActionBtn notChosenButton2, GameEnums.PlayerPrefInputEnum chosenOrientation){
		CrystalTabController tabController = FindObjectOfType(typeof(CrystalTabController)) as CrystalTabController;
		if(tabController){
			//nothing
		}
		else{
	        Joystick JoyStickObject = FindObjectOfType(typeof(Joystick)) as Joystick;
			if(JoyStickObject){
				JoyStickObject.Activate();
			}
			//Chose the chosenbutton
		}

		chosenButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		notChosenButton1.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		notChosenButton2.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		
		InputGyroController inputGyroController = SpawnController.ThisSpawnController.InputGyroControllerObject;
		if(inputGyroController != null){
			inputGyroController.SetDeviceUpVector(chosenOrientation);
		}
		Debug.Log("I WANT TO CHANGE TIME");
	}	
	
	private void SetInitialOrientation(){
	}

	public void ChooseJoystick(){
		SpawnController.ThisSpawnController.InputMetaControllerObject.ChooseJoystick();
		GameStateController.ChangeTime(true);
	}

}
