/*
 * The on-screen stick. Its rect (screen pixels, y up) comes from SizePercent and PosPercent of
 * the screen height. While active, a touch inside the rect moves the player towards the touch
 * from the rect's centre; half the rect's width away is full strength.
 */
using UnityEngine;

public class Joystick : MonoBehaviour {

	public float SizePercent;
	public float PosPercent;

	private Rect touchRect;
	private bool isActive = false;
	private Player myPlayer;

	void Start() {
		touchRect = InputMetaController.getJoystickValuesLeft(SizePercent, PosPercent);
		myPlayer = FindObjectOfType(typeof(Player)) as Player;
	}

	public void Activate() {
		isActive = true;
	}

	public void Deactivate() {
		isActive = false;
	}

	public void SetNewPos(Rect newRect) {
		touchRect = newRect;
	}

	void FixedUpdate() {
		if (isActive) {
			for (int a = 0; a < Input.touchCount; a++) {
				Vector2 touchPos = Input.GetTouch(a).position;
				if (touchRect.Contains(touchPos)) {
					Vector2 direction = (touchPos - touchRect.center) / (touchRect.width / 2);
					if (direction.magnitude > 1) {
						direction.Normalize();
					}
					myPlayer.Move(direction);
					break;
				}
			}
		}
	}
}
