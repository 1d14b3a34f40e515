/*
 * Labels the music button with the action a press will take, so when music is on it reads TURN
 * MUSIC OFF. SetMusicOnOff passes this object to GameStateController.
 */
using UnityEngine;

public class SubMenuMusic : MonoBehaviour {

	public SpriteText MyText;

	private void Start () {
		SetTextValue(GameStateController.isMusicOn());
	}
	
	public void SetMusicOnOff(){
		GameStateController.ChangeMusicOnOff(this);
	}

	internal void SetTextValue(bool isMusicOn){
		if(isMusicOn){
			MyText.Text = "TURN MUSIC OFF";
		}
		else{
			MyText.Text = "TURN MUSIC ON";
		}
	}
}
