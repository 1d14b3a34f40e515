/*
 * Handles the answer to the review prompt. Both answers return to the Main panel. A yes also signs
 * the player in to the platform social service and, on success, opens its leaderboard.
 */
using UnityEngine;

public class SubMenuReview : MonoBehaviour {

	public void ReviewYes(){
		Debug.Log("YAY, lets review");
		// Authentication reports back later through gcAuthenticated, so the Main panel is brought
		// in before the result is known.
		Social.localUser.Authenticate(gcAuthenticated);
		//And we bring back the others
		UIPanelManager MyUIpanelManager = FindObjectOfType(typeof(UIPanelManager)) as UIPanelManager;
		MyUIpanelManager.BringIn("Main", UIPanelManager.MENU_DIRECTION.Backwards);
	}

	public void ReviewNo(){
		UIPanelManager MyUIpanelManager = FindObjectOfType(typeof(UIPanelManager)) as UIPanelManager;
		MyUIpanelManager.BringIn("Main", UIPanelManager.MENU_DIRECTION.Backwards);
	}

	private void gcAuthenticated(bool success) {
		  if (success) {
		    Debug.Log("We authenticated");
		    Social.ShowLeaderboardUI();
		  } else {
		    Debug.Log("We couldnt authenticate");
		  }
	}
}
