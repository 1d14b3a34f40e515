/*
 * Lets the player pick one of three tilt orientations from three buttons. Each choose method
 * applies the choice through setChosenOrientation, then stores it with
 * GameStateController.SetChosenOrientation. SetInitialOrientation reapplies the stored choice
 * without saving it again. Applying a choice also switches input to tilt and calls
 * ChangeTime(true).
 */
using UnityEngine;

public class SubMenuOrientation : MonoBehaviour {

	public UIBtnChangePanel NormalPosButton;
	public UIBtnChangePanel TopDownPosButton;
	public UIBtnChangePanel VerticalPosButton;
	
	private void setChosenOrientation(UIBtnChangePanel chosenButton, UIBtnChangePanel notChosenButton1, UIBtnChangePanel notChosenButton2, GameEnums.PlayerPrefInputEnum chosenOrientation){

		// The joystick is activated only when the scene has no CrystalTabController; when one is
		// present, this step is skipped.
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

		// The chosen button is set DISABLED so it cannot be picked again, and the other two become
		// ACTIVE. After each call, exactly one button stays disabled.
		chosenButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		notChosenButton1.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		notChosenButton2.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		
		InputGyroController inputGyroController = SpawnController.ThisSpawnController.InputGyroControllerObject;
		// The spawn controller may hold no gyro controller; then only the input style and time
		// change.
		if(inputGyroController != null){
			inputGyroController.SetDeviceUpVector(chosenOrientation);
		}

		SpawnController.ThisSpawnController.InputMetaControllerObject.ChooseTilt(chosenOrientation);

		GameStateController.ChangeTime(true);
	}

	private void SetInitialOrientation(){
		// A stored style other than these three leaves the buttons and input untouched.
		GameEnums.PlayerPrefInputEnum chosenInput = GameStateController.GetChosenInputStyle();
		if(chosenInput == GameEnums.PlayerPrefInputEnum.TopDown){
			setChosenOrientation(TopDownPosButton, NormalPosButton, VerticalPosButton, GameEnums.PlayerPrefInputEnum.TopDown);
		}
		else if(chosenInput == GameEnums.PlayerPrefInputEnum.Normal){
			setChosenOrientation(NormalPosButton, TopDownPosButton, VerticalPosButton, GameEnums.PlayerPrefInputEnum.Normal);
		}
		else if(chosenInput == GameEnums.PlayerPrefInputEnum.Vertical){
			setChosenOrientation(VerticalPosButton, TopDownPosButton, NormalPosButton, GameEnums.PlayerPrefInputEnum.Vertical);
		}
	}
	
	private void chooseOrientationNormal(){
		setChosenOrientation(NormalPosButton, TopDownPosButton, VerticalPosButton, GameEnums.PlayerPrefInputEnum.Normal);
		GameStateController.SetChosenOrientation(GameEnums.PlayerPrefInputEnum.Normal);
	}

	private void chooseOrientationTopDown(){
		setChosenOrientation(TopDownPosButton, NormalPosButton, VerticalPosButton, GameEnums.PlayerPrefInputEnum.TopDown);
		GameStateController.SetChosenOrientation(GameEnums.PlayerPrefInputEnum.TopDown);
	}

	private void chooseOrientationVertical(){
		setChosenOrientation(VerticalPosButton, TopDownPosButton, NormalPosButton, GameEnums.PlayerPrefInputEnum.Vertical);
		GameStateController.SetChosenOrientation(GameEnums.PlayerPrefInputEnum.Vertical);
	}
}
