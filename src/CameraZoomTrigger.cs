/*
 * Finds the scene's Player at start. While something is inside this zone, tells the player to zoom
 * by ZoomValue, and resets the zoom on exit.
 */
using UnityEngine;

public class CameraZoomTrigger : MonoBehaviour {
	
	private Player myPlayer;
	public int ZoomValue;
	
	void Start () {
		myPlayer = FindObjectOfType(typeof(Player)) as Player;
	}
	
	void OnTriggerEnter() {
		myPlayer.EnterCameraZone(ZoomValue);
	}
	
	void OnTriggerExit() {
		myPlayer.ResetCameraZone();
	}
}
