/*
 * At Start, hands a camera and a box collider to GameStateController.SetScreenPPIModifier.
 */
using UnityEngine;

public class SubMenuPlayButton : MonoBehaviour {

	public Camera MyCam;
	public BoxCollider ScreenPPIModifier;

	// Use this for initialization
	void Start () {
		GameStateController.SetScreenPPIModifier(MyCam, ScreenPPIModifier);
	}
}
