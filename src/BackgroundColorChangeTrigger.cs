/*
 * When anything enters this trigger, passes NewColor to the level initializer. If OverRideWithEnum
 * is set, it only logs a message, and NewColorEnum is not read.
 */
using UnityEngine;

public class BackgroundColorChangeTrigger : MonoBehaviour {
	public LevelInitializer MyLevelInitializer;
	public Color NewColor;
	public ColorEnum NewColorEnum;
	public bool OverRideWithEnum;
	
	public enum ColorEnum {
		Blue = 1,
		Green = 2,
		Purple = 3,
		Red = 4
	}
	
	void OnTriggerEnter() {
		if (OverRideWithEnum) {
			Debug.Log("NO SUCH COLOR IMPLEMENTED");
		} else {
			MyLevelInitializer.ChangeColor(NewColor);
		}
	}
}
