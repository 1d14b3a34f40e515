/*
 * On the first collider to enter this trigger, reports the configured achievement as complete,
 * then ignores every later entry.
 */
using UnityEngine;

public class AchievementTrigger : MonoBehaviour {
	public Achievement.AchievementNameEnum AchievementToComplete;
	private bool hasBeenTriggered;
	
	void OnTriggerEnter(Collider collider) {
		if (!hasBeenTriggered) {
			hasBeenTriggered = true;
			GameCenterController.CompleteAchievement(AchievementToComplete);
		}
	}
}
