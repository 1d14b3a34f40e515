/*
 * Shows the notification badge count from GameStateController.NotificationBadges on a sprite and a
 * text. The count is checked only once every 60 frames, and setRender switches both renderers
 * together.
 */
using UnityEngine;

public class SubMenuCrystalNotifier : MonoBehaviour {

	//Get the PackedSprite in the Notification Badge
	public PackedSprite NotificationIcon;
	//Get the SpriteText in the Notification Badge
	public SpriteText NotificationText;
	private int frameCount;

	// Update is called once per frame
	void Update () {
	    // The remainder is zero on frames 0, 60, 120 and so on, so at 60 fps the badge refreshes
	    // about once a second.
	    frameCount = Time.frameCount % 60;
		// A count of one or more shows the badge and updates its number; zero hides it.
		if(frameCount == 0){
			SetNotification(GameStateController.NotificationBadges >= 1, GameStateController.NotificationBadges);
		}
	}

	private void SetNotification(bool _shouldShow, int _num){
		//Enable or disable the Badge background image and SpriteText
		setRender(_shouldShow);

		//Enable the SpriteText
		if(_shouldShow){

			//Set the number in the Badge to be the same as number of notifications
			NotificationText.Text = _num.ToString();	
		}
	}
	
	private void setRender(bool _shouldShow){
		//Enable or disable the Badge background
		if(NotificationIcon != null){
			NotificationIcon.renderer.enabled = _shouldShow;
		}
		else{
			Debug.Log("No NotificationIcon found");
		}
		//Enable or disable the Badge SpriteText
		if(NotificationText != null){
			NotificationText.renderer.enabled = _shouldShow;
		}
		else{
			Debug.Log("No NotificationText found");
		}
	}
}
